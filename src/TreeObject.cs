/*
 * A tree that the hero can push over or smash. A push from a hero to its left starts a rotation.
 * Update then turns the tree 90 degrees about z in the negative direction, with a step that grows
 * 10 percent per frame. When the turn completes, it plays the fall effect and sound and marks the
 * tree as pushed. A push from the right, or after the fall, only resets the hero to grounded data.
 */
using UnityEngine;

public class TreeObject : NatureObject
{
    //每次旋转的角度
    private float CurRotateAngle_ = 0.0f;
    //已经旋转的角度
    private float RotatedAngle_ = 0.0f;
    //旋转速度
    private float RotateSpeed_ = 30f;
    //旋转加速度
    private float RotateAcc_ = 0.1f;
    //树需要旋转的方向
    public float RotateDirection { get; set; }
    //树要去的角度
    private float RotateAngle_ = -90f;
    //树是否正在执行旋转操作
    private bool IsRotate_ = false;
    protected bool _IsPushed;
    private int effectID;
    private const int kDestroyID = 7022;
    public TreeObject(NatureModel model, NatureData data) : base(model, data)
    {
        RotateDirection = -1f;
        _IsCanBoomOut = true;
        effectID = model.EffectID;
    }

    public override void CallBackPush()
    {
        if (!_IsPushed)
        {
            // Only a hero with a smaller x than the tree starts the fall and broadcasts dash-out.
            if (ISingleton<GameDataManager>.Instance().Hero.Obj.transform.position.x < Obj_.transform.position.x)
            {
                IsRotate_ = true;
                hasChanged = true;
                Messenger.Broadcast(SystemEventType.EN_HERO_DASH_OUT);
                return;
            }
        }
        ISingleton<GameDataManager>.Instance().Hero.Player.ToGroundingResetCharacterData(false);
    }


    public override void Update()
    {
        base.Update();
        if (!Obj.activeInHierarchy)
            return;
        if (!IsRotate_)
            return;
        // Seeds the step at the start of a fall: at 0.02 seconds per frame it begins at 0.6
        // degrees, then becomes 0.66, 0.726, and so on.
        if (CurRotateAngle_ <= 0.1f)
            CurRotateAngle_ = RotateSpeed_ * Time.deltaTime;


        CurRotateAngle_ *= (1 + RotateAcc_);
        RotatedAngle_ += CurRotateAngle_;
        if (RotatedAngle_ <= RotateAngle_ * RotateDirection)
        {
            Obj.transform.Rotate(new Vector3(0, 0, CurRotateAngle_ * RotateDirection));
        }
        else//当树的旋转动画已经做完
        {
            // Trims the last step so the total rotation is exactly 90 degrees: if the accumulated
            // angle reaches 91.5, the step is reduced by 1.5.
            CurRotateAngle_ -= RotatedAngle_ - RotateAngle_ * RotateDirection;
            Obj.transform.Rotate(new Vector3(0, 0, CurRotateAngle_ * RotateDirection));
            RotatedAngle_ = 0;
            IsRotate_ = false;
            _IsPushed = true;
            CurRotateAngle_ = 0;

            GALNELOR.MonoSingleton< GALNELOR.EffectManager>.Instance.PlayEffect(effectID, Obj);
            ISingleton<SoundManager>.Instance().PlayAudio("effect_wall_fall");
        }
    }

    public override void SetChildProp()
    {
        // Clearing the pushed flag lets the tree be pushed over again.
        _IsPushed = false;
        IsRotate_ = false;
        base.SetChildProp();
    }

    public override void CallBackDestroy()
    {
        // Without an animator, a fixed effect kDestroyID is spawned at depth -400 instead of the
        // model's effect.
        if (_Animator && _Animator.runtimeAnimatorController != null)
        {
            UtilityFunction.UpdateAnimatorBool(_Animator, "isDestroy", true);
        }
        else
        {
            Logger.Info("DestroyTree");
            EffectObject obj = new EffectObject(kDestroyID, new Vector3(Obj.transform.localPosition.x, Obj.transform.localPosition.y, -400));
            ISingleton<GameObjectManager>.Instance().AddAction(obj);
            hasChanged = true;
            Obj.SetActive(false);
        }
    }
}
