/*
 * Spring pad that launches the hero after a short hold. A hero touching from at or above the pad
 * arms it and sets the animator Trigger flag. Update then marks the hero as standing on the spring
 * with force Arg1. Once the hold of Arg2 tenths of a second passes, it applies a vertical force of
 * twice Arg1. If the hero's standing flag is cleared first, the spring disarms without launching.
 */
using UnityEngine;

public class SpringObject : NatureObject
{
    protected bool _IsColliderHero;
    protected float _CurTime;
    protected bool _CurTimesConditiontriggering;
    //必须实现构造函数
    public SpringObject(NatureModel model, NatureData data) : base(model, data)
    {
    }

    protected override void CallCollisionHero(GameObject obj)
    {
        base.CallCollisionHero(obj);
        // A hero whose position is below the pad's pivot does not arm it.
        if (obj.transform.position.y < Obj.transform.position.y)
            return;
        _IsColliderHero = true;
        IsCanChangePlayer = false;
        UtilityFunction.UpdateAnimatorBool(_Animator, "Trigger", _IsColliderHero);
    }

    public override void Update()
    {
        base.Update();
        if (!Obj.activeInHierarchy)
            return;

        if (!_IsColliderHero)
            return;
        _CurTime += Time.deltaTime;
        // Arg2 5 launches the hero once more than 0.5 seconds have passed.
        if ((_CurTime * 10) > natureModel.Arg2)
        {
            _IsColliderHero = false;
            _CurTimesConditiontriggering = false;
            _CurTime = 0;

            ISingleton<GameDataManager>.Instance().Hero.Controller.SetVerticalForce(natureModel.Arg1 * 2);
            UtilityFunction.UpdateAnimatorBool(_Animator, "Trigger", _IsColliderHero);
            ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsStandingOnSpring = false;
            ISingleton<GameDataManager>.Instance().Hero.Player.SpringForce = 0;

            ISingleton<SoundManager>.Instance().PlayAudio("effect_spring");
        }
        else if (!_CurTimesConditiontriggering)
        {
            ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsStandingOnSpring = true;
            ISingleton<GameDataManager>.Instance().Hero.Player.SpringForce = natureModel.Arg1;
            _CurTimesConditiontriggering = true;
        }

        // Because the launch branch clears the arming flag, this only runs when something else
        // clears IsStandingOnSpring while the spring is armed.
        if (_CurTimesConditiontriggering && !ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsStandingOnSpring)
        {
            _IsColliderHero = false;
            _CurTime = 0;
            _CurTimesConditiontriggering = false;

            UtilityFunction.UpdateAnimatorBool(_Animator, "Trigger", _IsColliderHero);
            ISingleton<GameDataManager>.Instance().Hero.Player.SpringForce = 0;

            ISingleton<SoundManager>.Instance().PlayAudio("effect_spring");
        }
    }
}
