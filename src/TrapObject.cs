/*
 * Kills the hero on contact. A Hero-tagged collider entering broadcasts a hero-kill event. While
 * the hero stays inside, each stay callback broadcasts the kill again whenever the hero's IsCanHit
 * state is set.
 */
using UnityEngine;

public class TrapObject : NatureObject
{
    //必须实现构造函数
    public TrapObject(NatureModel model, NatureData data)
        : base(model, data)
    {
    }

    protected override void CallCollisionHero(GameObject obj)
    {
        base.CallCollisionHero(obj);
        Messenger.Broadcast<HeroObject>(SystemEventType.EN_KILL_HERO, ISingleton<GameObjectManager>.Instance().GetHeroObject(obj));
    }

    public override void TriggerStay2D(Collider2D collider)
    {
        if (collider.CompareTag("Hero") && ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsCanHit)
        {
            Messenger.Broadcast<HeroObject>(SystemEventType.EN_KILL_HERO, ISingleton<GameObjectManager>.Instance().GetHeroObject(collider.gameObject));
        }

    }
}
