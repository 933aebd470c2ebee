/*
 * Every fifth Update in which the object is active in the hierarchy, asks the game's hero player
 * to start pendulum motion around this object.
 */
using UnityEngine;

public class LassoBoltObject : NatureObject
{
    protected int _Number = 0;
    public LassoBoltObject(NatureModel model, NatureData data) : base(model, data)
    {
    }

    public override void Update()
    {
        base.Update();
        if (!Obj.activeInHierarchy)
            return;
        _Number++;
        if(_Number % 5 == 0)
            ISingleton<GameDataManager>.Instance().Hero.Player.StartPendulumSport(Obj);
    }
}
