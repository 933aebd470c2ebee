/*
 * Keeps battle state shared across the game as a singleton: whether the change-hero button is
 * enabled, and a cached list of hero objects. Changing the flag broadcasts a Messenger event. The
 * hero list is filled from GameObjectManager only when it is empty, and ClearHeroList empties it
 * again.
 */
using System.Collections.Generic;

public class SystemBattleDataManager : ISingleton<SystemBattleDataManager>
{
    bool _bEnableChangeBtn = true; //是否可以换装的类委托

    public List<HeroObject> HeroList = new List<HeroObject>();

    /// <summary>
    /// Setting the current value again is ignored, so the broadcast happens only on a real change.
    /// </summary>
    public bool EnableChangeBtn
    {
        get
        {
            return _bEnableChangeBtn;
        }
        set
        {
            if (_bEnableChangeBtn != value)
            {
                _bEnableChangeBtn = value;
                Messenger.Broadcast<bool>(UIEventType.EN_UI_ENABLE_CHANGE_HERO, _bEnableChangeBtn);
            }

        }
    }

    /// <summary>
    /// While the list has entries, this call keeps them. Calling ClearHeroList first forces a new
    /// fetch.
    /// </summary>
    public void InitHeroListObj()
    {
        if (HeroList.Count == 0)
        {
            HeroList = ISingleton<GameObjectManager>.Instance().GetHeroObjectList();
        }
    }

    public void ClearHeroList()
    {
        HeroList.Clear();
    }
}
