/*
 * Shows the sign-in rewards. Each time the window is enabled, the grid is rebuilt with one item
 * per configured day, and each item is given the sign-in state UserInfoMgr reports for its day. A
 * click on an item's get button turns that day's diamonds, props and, on day 2, a hero into
 * GetInfo entries. It then signs in, shows them in the get panel and closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 登陆有奖: one LoginRewardItem per LoginRewardConfig day. Only the day after the last one signed
/// can be taken, once a day; its reward goes through GetPanel and the window closes.
/// </summary>
public class LoginRewardPanel : BaseWindow
{
    // The day-2 hero shown by LoginRewardItem: 彼得潘, whose hero screen says "次日登录领取".
    const int kDay2HeroID = 1005;

    public GameObject goGrid;
    public GameObject goItem;
    public UIButton btnClose;

    /// <summary>
    /// Keeps the close button's listener from being added twice, or removed when it was never
    /// added.
    /// </summary>
    bool _bInitListener = false;

    void OnEnable()
    {
        AddListener();
        CreateItem();
    }

    void OnDisable()
    {
        RemoveListener();
    }

    void AddListener()
    {
        if (_bInitListener)
            return;
        _bInitListener = true;

        UtilityFunction.AddButtonClickListener(btnClose, OnClickBtnClose, "effect_click_btn");
    }

    void RemoveListener()
    {
        if (!_bInitListener)
            return;
        _bInitListener = false;

        UtilityFunction.RemoveButtonClickListener(btnClose);
    }

    void CreateItem()
    {
        // Items from the last opening are removed first, so re-enabling does not stack a second
        // set.
        NGUITools.DestroyChildren(goGrid.transform);
        foreach (KeyValuePair<int, LoginRewardConfig> kvp in ISingleton<LoginRewardConfigMgr>.Instance().GetLoginRewardConfigDict())
        {
            LoginRewardItemInfo info = new LoginRewardItemInfo();
            info.nDay = kvp.Value.nDay;
            info.nDiamond = kvp.Value.nDiamond;
            info.propList = kvp.Value.propList;
            info.eGetType = ISingleton<UserInfoMgr>.Instance().GetSignIn(info.nDay);

            GameObject go = NGUITools.AddChild(goGrid, goItem);
            if (go != null)
            {
                go.GetComponent<LoginRewardItem>().SetData(info, OnClickBtnGet);
            }
        }
        UIGrid grid = goGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            // Asks the grid to lay the new items out again on its next update.
            grid.repositionNow = true;
        }
    }

    void OnClickBtnGet(LoginRewardItemInfo info)
    {
        List<GetInfo> list = new List<GetInfo>();
        // A day with zero diamonds adds no diamond entry.
        if (info.nDiamond > 0)
        {
            list.Add(new GetInfo { eType = GetPropType.kDiamond, nNum = info.nDiamond });
        }
        for (int i = 0; info.propList != null && i < info.propList.Count; i++)
        {
            // Prop ids 1 to 4 follow kCover, kMagnet, kRevive, kInvincible.
            list.Add(new GetInfo { eType = GetPropType.kCover + (info.propList[i].nPropID - 1), nNum = info.propList[i].nNum });
        }
        if (info.nDay == 2)
        {
            list.Add(new GetInfo { eType = GetPropType.kHero, nNum = 1, strParam = kDay2HeroID.ToString() });
        }

        // Sign-in is recorded before the get panel opens and the window closes; SignIn takes no
        // day, so the clicked day is not passed to it.
        ISingleton<UserInfoMgr>.Instance().SignIn();
        ISingleton<GetPanelMgr>.Instance().ShowGetPanel(list);
        SDKController.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickLoginReward, info.nDay.ToString());
        // Closes the window the same way the close button does, after the reward is handed out.
        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_LOGINREWARD_PANEL, true, true);
    }

    void OnClickBtnClose(GameObject go)
    {
        ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_LOGINREWARD_PANEL, true, true);
    }
}
