/*
 * Base class for level scenery built from a model and placement data. The constructor records
 * prefab, position, rotation and scale, then calls InitObj. DownloadCompleteHandleEvent later
 * parents the object under the nature root, attaches an AIBehaviour and subscribes to two
 * Messenger events. Hero contact arrives in two ways: TriggerEnter2D hands Hero-tagged colliders
 * to the overridable CallCollisionHero, and the AI collision broadcast chooses between destroying,
 * pushing and resetting the hero. Destruction either sets an animator flag that
 * AnimationOverCallBack completes, or hides the object at once; Destroy removes both listeners.
 */
using UnityEngine;

public class NatureObject : BaseObject, AnimationOverInterface, GameInterface, TriggerEnter2DInterface
{
    private Transform Root_;
    /// <summary>
    /// 当前运动速度
    /// </summary>
    public Vector3 CurNatureSpeed = Vector3.zero;

    public NatureModel natureModel;
    /// <summary>
    /// 是否能更改英雄状态（是否能重置英雄状态）
    /// </summary>
    public bool IsCanChangePlayer = true;

    protected Animator _Animator;
    public bool _IsCanBoomOut;
    public NatureObject(NatureModel model, NatureData data)
    {
        natureModel = model;
        Interface_ = this;
        Root_ = ISingleton<GameControl>.Instance().NatureRoot;
        ResourceName = model.PrefabName;
        // When the GameControl bInstance flag is set, the placement is shifted by its v3Delta;
        // otherwise data.Position is used unchanged.
        initPosition = ISingleton<GameControl>.Instance().bInstance ? data.Position + ISingleton<GameControl>.Instance().v3Delta : data.Position;
        initRotation = data.Rotation;
        initScale = data.Scale;
        InitObj();
    }

    /// <summary>
    /// 销毁对象
    /// </summary>
    public virtual void CallBackDestroy()
    {
        ISingleton<SoundManager>.Instance().PlayAudio("effect_smash", false, true);
        // With a controller-equipped animator, only the isDestroy flag is set, and the effect and
        // hiding happen later in AnimationOverCallBack. Without one, the effect is spawned from
        // the local position and the object is hidden immediately.
        if (_Animator && _Animator.runtimeAnimatorController != null)
        {
            UtilityFunction.UpdateAnimatorBool(_Animator, "isDestroy", true);
        }
        else
        {
            Logger.Info("Destroy");
            if (natureModel.EffectID != 0)
            {
                EffectObject obj = new EffectObject(natureModel.EffectID, Obj.transform.localPosition);
                ISingleton<GameObjectManager>.Instance().AddAction(obj);
            }
            hasChanged = true;
            Obj.SetActive(false);
        }
    }
    /// <summary>
    /// 把对象push出去 
    /// </summary>
    public virtual void CallBackPush()
    {
        if (_Animator)
        {
            UtilityFunction.UpdateAnimatorBool(_Animator, "isPush", true);
        }
    }

    public virtual void TriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Hero"))
        {
            CallCollisionHero(collider.gameObject);
        }
    }
    public virtual void TriggerStay2D(Collider2D collider)
    {
    }
    public virtual void TriggerExit2D(Collider2D collider)
    {
    }
    public virtual void DownloadCompleteHandleEvent()
    {
        Obj.transform.parent = Root_;
        Obj.transform.localPosition = initPosition;
        // 增加组件
        AIBehaviour aib = Obj.GetComponent<AIBehaviour>();
        Collider2D col = Obj.GetComponent<Collider2D>();
        // Lookup order: an AIBehaviour on the root comes first. Children are searched only when
        // the root has neither an AIBehaviour nor a Collider2D. If nothing is found, one is added
        // to the root.
        if (aib == null)
        {
            if (col == null)
            {
                aib = Obj.GetComponentInChildren<AIBehaviour>();
            }
            if (aib == null)
            {
                aib = Obj.AddComponent<AIBehaviour>();
            }
        }
        // Registers this object as both callback targets of the AIBehaviour, so AI events and
        // animation-over events come back here.
        aib._Interface = this;
        aib._AniInterface = this;
        // These broadcasts reach every subscribed NatureObject, so both handlers compare the
        // sender argument with this and ignore the rest. The listeners are added on each call and
        // removed in Destroy.
        Messenger.AddListener<NatureObject, HeroObject>(CollisionHeroCallBack, SystemEventType.EN_SEND_AI_COLLISIONEVENT_TO_NATUREOBJECT);
        Messenger.AddListener<NatureObject, float, bool>(BoomOutMyself, SystemEventType.EN_BOOM_NATURE);
        _Animator = Obj.GetComponent<Animator>();
        // Falls back to the child's Animator only when the root has none and has exactly one
        // child.
        if (!_Animator && Obj.transform.childCount == 1)
        {
            _Animator = Obj.transform.GetChild(0).GetComponent<Animator>();
        }
        hasChanged = false;
        Obj.SetActive(true);
    }


    /// <summary>
    /// The object is destroyed when its model is destructible and the hero has the Destruction
    /// speciality, is dashing, is in body state or is dash-attacking. Otherwise a pushable model is
    /// pushed. Otherwise the hero is reset to grounded data, and if it stands on nothing a dash-out
    /// event is broadcast.
    /// </summary>
    private void CollisionHeroCallBack(NatureObject arg1, HeroObject arg2)
    {
        //this :NatrueObject
        //arg1 ：引发碰撞回调的自然对象（该对象可能是自己也可能是其它对象）
        //arg2 ：引发碰撞的英雄对象
        if (arg1 != this)
            return;
        Logger.Info("heroCallBack:" + arg1);
        //英雄是否能破坏这个障碍物（只有能破坏的障碍物才有这个属性）
        if (arg1.natureModel.IsDestroy && (arg2.Model.Speciality == HeroSpeciality.Destruction || arg2.Player.BehaviorState.Dashing || arg2.Player.BehaviorState.IsBodyState || arg2.IsHeroDashAttack))
        {
            CallBackDestroy();
        }
        //能否被推动 （障碍物上面有能掉落的东西 障碍物就会不能被推）
        else if (arg1.natureModel.IsPush)
        {
            CallBackPush();
        }
        else
        {
            arg2.Player.ToGroundingResetCharacterData(false);
            if (arg2.Controller.StandingOn == null)
            {
                Messenger.Broadcast(SystemEventType.EN_HERO_DASH_OUT);
            }
        }
    }

    /// <summary>
    /// Acts only when boom-out is allowed, the object is not deleted and it is the named target. A
    /// non-continuing boom pushes a pushable model and stops there. A continuing boom first spawns
    /// a delayed bomb trigger; in every other case the object is then destroyed.
    /// </summary>
    protected void BoomOutMyself(NatureObject obj, float time, bool isContinue)
    {
        if (!_IsCanBoomOut || IsDelete || obj != this)
            return;
        if (!isContinue && obj.natureModel.IsPush)
        {
            CallBackPush();
            return;
        }
        if (isContinue)
            BoomOutEnd(time);
        CallBackDestroy();
    }

    protected virtual void BoomOutEnd(float time)
    {
        // The bomb is a sibling on the Projectile layer. The kinematic Rigidbody2D added below
        // lets its trigger collider raise contacts without physics moving it.
        GameObject go = new GameObject("Bomb");
        go.transform.parent = Obj.transform.parent;
        go.transform.position = Obj.transform.position;
        go.transform.localScale = Vector3.one;
        go.layer = LayerMask.NameToLayer("Projectile");

        BoxCollider2D boxC = go.AddComponent<BoxCollider2D>();
        BoxCollider2D objBoxC = Obj.GetComponent<BoxCollider2D>();
        BombTrigger bombTrigger = go.AddComponent<BombTrigger>();

        bombTrigger.WaitBoomTime = time;
        bombTrigger.isContinue = true;

        if (objBoxC != null)
        {
            boxC.offset = objBoxC.offset;
            // Scales this object's box and pads it by 10 units: size 2x3 at scale 4 gives 18x22.
            // Without a BoxCollider2D on this object, the new box keeps its default size and
            // trigger setting.
            boxC.size = new Vector2(objBoxC.size.x * Obj.transform.localScale.x + 10, objBoxC.size.y * Obj.transform.localScale.y + 10);
            boxC.isTrigger = true;
        }
        go.AddComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// The base only marks the object changed; subclasses add their own reaction to hero contact.
    /// </summary>
    protected virtual void CallCollisionHero(GameObject obj)
    {
        hasChanged = true;
    }

    public override void Destroy()
    {
        base.Destroy();
        Messenger.RemoveListener<NatureObject, HeroObject>(CollisionHeroCallBack, SystemEventType.EN_SEND_AI_COLLISIONEVENT_TO_NATUREOBJECT);
        Messenger.RemoveListener<NatureObject, float, bool>(BoomOutMyself, SystemEventType.EN_BOOM_NATURE);
    }


    public virtual void AnimationOverCallBack(string type)
    {
        // Acts only when layer 0 is in the IsDestroy state. It spawns the effect at the world
        // position and hides the object.
        if (_Animator.GetCurrentAnimatorStateInfo(0).IsName("IsDestroy"))
        {
            Logger.Info("Animator End, Destroy");
            if (natureModel.EffectID != 0)
            {
                EffectObject obj = new EffectObject(natureModel.EffectID, Obj.transform.position);
                ISingleton<GameObjectManager>.Instance().AddAction(obj);
            }
            hasChanged = true;
            Obj.SetActive(false);
        }
    }
}
