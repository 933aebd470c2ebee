/*
 * A breakable trigger: the right hit spawns an effect and a sound, broadcasts the trigger's ID so
 * a TriggerDisplayGroup can reveal matching items, and then hides the trigger.
 */
using UnityEngine;

public class TriggerDisplay : MonoBehaviour
{
    public int ID;
    public int EffectID; 

    /// <summary>
    /// 掉落效果
    /// </summary>
    public void Display()
    {
        EffectObject effect = new EffectObject(EffectID, transform.localPosition);
        ISingleton<GameObjectManager>.Instance().AddAction(effect, 0);
        ISingleton<SoundManager>.Instance().PlayAudio ("effect_smash", false, true);
        Messenger.Broadcast<int>(SystemEventType.EN_TRIGGERDISPLAY, ID);
        gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // A "Buttle" hit breaks it only if the hero has the Destruction speciality or is in body
        // state; a "Hero" hit needs body state, which also passes the inner test; a collider named
        // exactly "Bomb" always breaks it.
        if (collider.CompareTag("Buttle") || (collider.CompareTag("Hero") && ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsBodyState))
        {
            if (ISingleton <GameDataManager>.Instance().Hero.Model.Speciality == HeroSpeciality.Destruction ||ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsBodyState)
            {
                Display();
            }
        }
        else if (collider.name.Equals("Bomb"))
        {
            Display();
        }
    }
}
