/*
 * Moves a platform or projectile at a constant Speed each frame once IsCanMoving is set and the
 * start delay has passed, and carries any rigidbodies resting on it. Messenger switch events whose
 * door id matches DoorId start or stop the movement. In Default mode any key does this; in Many
 * mode movement starts only once every key in MyKeyId has been reported. Starting or stopping
 * points the camera at this object, and the door-animation event hands the camera back to the hero
 * after a wait. Trigger contacts on masked layers kill the hero or enemies and then remove this
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ObjectMove : MonoBehaviour
{
    #region 属性点
    //高度以向量为准  
    public MoveType Type;                        //物体轨迹类型
    [Range(0, 100)]                                       //当前运动进度（百分比）
    public int Percent;
    public Vector2 Speed = Vector2.zero;              //运动的速度
    public float SingleTime = 0;                      //单次运动的时间（per是速度轨迹类型）
    public float LiveTime = 10f;                      //生命存在的总时间（LineMove轨迹类型）
    private float SingleTimeFinished_ = 0f;           //移动一个单位已经执行的时间
    public bool IsCanMoving = false;                  //单次可以执行
    public bool IsSingle = false;                     //是否只执行一次（针对pingpong轨迹类型）
    public LayerMask CollisionMask;                   //碰撞层
    public bool IsTrigger = false;                    //是否碰到移动物体减速
    public float WaitForStartTime = 0f;               //需要等待模板开始延迟的时间
    private bool IsStartMove = false;                 //设施延迟开启
    private float ObjectRunningTime = 0f;             //设施自开始存在到现在的时间
    private int RunTime_ = 0;

    [Header("Switch Control")]
    [Space(10)]
    public int DoorId = 0;          //控制的门或者开关生成的移动平台的ID
    public enum MoveObjOnType
    {
        Default,
        Many
    }
    public MoveObjOnType MoveObjType = MoveObjOnType.Default;               //此类关闭的类型 
    public int[] MyKeyId;                                                   //此类触发关闭的方式（默认是 0 MyKeyId[0]）
    public float CloseCameraWaitTime = 0f;                                             //镜头在物体关闭后的等待是短
    protected List<int> _ActivatedKey = new List<int>();           //控制此类关闭的已开关机列表

    public float CameraWaitTime = 2f;                                    //镜头跟随延迟散开的时间

    private Collider2D Collider_;                                       //轨迹运动的移动
    public Vector2 CurSpeed { get; set; }
    private Vector3 StartPosition_ = Vector3.zero;                      //开始的坐标
    private List<Transform> RunningObject_ = new List<Transform>();      //物体在移动上运动 

    private Transform PushingBoxTf;

    public enum MoveType
    {
        Default,
        SingleUniformLoop,         //单次单一方向，回到原点的运动方式
        PingpongUniform,           //匀速往返
        LineMove,                  //匀速直线
        ParabolaMove,              //抛物线


    }                                                                 //物体轨迹类型
    #endregion
    #region 方法区
    private void Start()
    {
        // Percent sets how far into the current leg the object starts: SingleTime 4 and Percent 25
        // give a start 1 second in.
        SingleTimeFinished_ = SingleTime * Percent / 100f;
        CurSpeed = Speed;
        StartPosition_ = transform.position;
        Collider_ = GetComponent<Collider2D>();
    }

    /// <summary>
    /// Subscriptions are tied to enable and disable, so a disabled object ignores switch and door
    /// events.
    /// </summary>
    void OnEnable()
    {
        Messenger.AddListener<int,int>(StartMoveEvent, SystemEventType.EN_ON_OR_OFF_ORGAN);
        Messenger.AddListener<int, int>(StopMoveEvent, SystemEventType.EN_OFF_ORGAN);
        Messenger.AddListener<Transform>(OpenMoveObjAnimationEvent, SystemEventType.EN_DOOR_PLAY_ANIMATION);  

    }

    void OnDisable()
    {
        Messenger.RemoveListener<int, int>(StartMoveEvent, SystemEventType.EN_ON_OR_OFF_ORGAN);
        Messenger.RemoveListener<int, int>(StopMoveEvent, SystemEventType.EN_OFF_ORGAN);
        Messenger.RemoveListener<Transform>(OpenMoveObjAnimationEvent, SystemEventType.EN_DOOR_PLAY_ANIMATION); 
    }

    private void Update()
    {
        if (!IsCanMoving || Type == MoveType.Default) return;
        ObjectRunningTime += Time.deltaTime;
        // ObjectRunningTime grows only while movement is allowed, and StartMove resets it, so
        // every start waits WaitForStartTime again.
        if (ObjectRunningTime >= WaitForStartTime) IsStartMove = true;
        if (!IsStartMove) return;
        if (CurSpeed == Vector2.zero) CurSpeed = Speed;

        //如果当前运行轨迹的速度正负方向不对，则及时纠正当前运行速度 
        if (Mathf.Abs(CurSpeed.x) != Mathf.Abs(Speed.x) || Mathf.Abs(CurSpeed.y) != Mathf.Abs(Speed.y))
        {
            // If either axis magnitude differs from Speed, CurSpeed is rebuilt as Speed or -Speed
            // depending on whether the x signs agree. This keeps the ping-pong direction: Speed
            // (2,0) with CurSpeed (-3,0) becomes (-2,0).
            CurSpeed = (Speed.x > 0 && CurSpeed.x > 0) || (Speed.x < 0 && CurSpeed.x < 0) ? Speed : -Speed;
        }
        SingleTimeFinished_ += Time.deltaTime;
        // Skipped when SingleTime is zero to avoid dividing by it.
        if (SingleTime != 0)
            Percent = (int)((SingleTimeFinished_ * 100) / SingleTime);

        // Translate works in local space by default, and every rider is shifted by the same
        // per-frame delta in its own space.
        transform.Translate(CurSpeed * Time.deltaTime);
        if (RunningObject_.Count != 0)
        {
            for (var i = 0; i < RunningObject_.Count; i++)
            {
                RunningObject_[i].Translate(CurSpeed * Time.deltaTime);
            }
        }
        // With SingleTime zero, this branch runs on every moving frame.
        if (SingleTimeFinished_ >= SingleTime)
        {
            if (this.Type == MoveType.PingpongUniform)
            {
                // Each finished leg reverses direction and carries the excess time into the next
                // leg. Every second reversal snaps back to the start and clears the counters, so
                // position error cannot build up. IsSingle halts the object after the first leg.
                RunTime_++;
                CurSpeed = -CurSpeed;
                SingleTimeFinished_ -= SingleTime;
                if (RunTime_ % 2 == 0)
                {
                    transform.position = StartPosition_;
                    SingleTimeFinished_ = 0;
                    RunTime_ = 0;
                }
                if (IsSingle)
                {
                    IsCanMoving = false;
                }
            }
            else if (this.Type == MoveType.SingleUniformLoop)
            {
                // The loop type teleports back to the start after each leg instead of reversing.
                transform.position = StartPosition_;
                SingleTimeFinished_ = 0;
            }
            else if (this.Type == MoveType.LineMove)
            {
                // For LineMove the timer is never reset, so it measures total lifetime. It is
                // checked only after SingleTime has also been reached.
                if (SingleTimeFinished_ > LiveTime)  //总共的存在时间
                {
                    DestroyProjectile();
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Layer test by bitmask: layer 8 is accepted only if bit 256 of CollisionMask is set.
        // IsTrigger must also be on.
        if ((CollisionMask.value & (1 << collider.gameObject.layer)) == 0 || !IsTrigger)
            return;
        if (collider.CompareTag("Hero"))
        {
            Messenger.Broadcast<HeroObject>(SystemEventType.EN_KILL_HERO, ISingleton<GameDataManager>.Instance().Hero);
        }
        else if (collider.CompareTag("Enemy"))
        {
            Messenger.Broadcast<EnemyObject, GameObject, GALNELOR.OperationStateCode>(SystemEventType.EN_KILL_ENEMY, ISingleton<GameObjectManager>.Instance().GetEnemyObject(collider.gameObject), ISingleton<GameDataManager>.Instance().Hero.Obj, GALNELOR.OperationStateCode.ScNormalAttackHit);
        }
        // Any accepted collider not tagged Buttle removes this object, including ones that are
        // neither hero nor enemy.
        if (!collider.CompareTag("Buttle"))
        {
            DestroyProjectile();
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (RunningObject_.Count == 0)
            return;
        // A rider leaving through a trigger is dropped from the list and its Rigidbody2D is made
        // non-kinematic.
        if (RunningObject_.Contains(collider.transform))
        {
            RunningObject_.Remove(collider.transform);
            Rigidbody2D rig = collider.GetComponent<Rigidbody2D>();
            rig.isKinematic = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only movers with IsTrigger off collect riders. Bodies with a PhysicsController are
        // excluded; other bodies have their velocity zeroed and are then moved along in Update.
        if (IsTrigger)
            return;
        Rigidbody2D rig = collision.transform.GetComponent<Rigidbody2D>();
        if (rig == null)
            return;
        PhysicsController controller = collision.transform.GetComponent<PhysicsController>();
        if (controller != null)
            return;
        rig.velocity = Vector2.zero;

        RunningObject_.Add(collision.transform);
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (RunningObject_.Count == 0) return;
        if (RunningObject_.Contains(collision.transform))
        {
            RunningObject_.Remove(collision.transform);
        }
    }

    void DestroyProjectile()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// In Default mode every matching event calls StartMove. In Many mode keys accumulate, and
    /// StartMove runs only when all MyKeyId are present: with {1,2}, key 1 returns early and key 2
    /// then starts. After that, every further matching event calls StartMove again.
    /// </summary>
    void StartMoveEvent(int doorId, int keyId) 
    {
        if (doorId != DoorId)
            return;
        if (MoveObjType == MoveObjOnType.Default)
        {
            StartMove();
        }
        else if (MoveObjType == MoveObjOnType.Many && MyKeyId.Length != 0)
        {
            if (!_ActivatedKey.Contains(keyId))
                _ActivatedKey.Add(keyId);
            for (int i = 0; i < MyKeyId.Length;i++ )
            {
                if (!_ActivatedKey.Contains(MyKeyId[i]))
                    return;
            }
            StartMove();
        }
    }

    /// <summary>
    /// In Many mode a reported key is removed and StopMove is called; StopMove does nothing if the
    /// object is already stopped.
    /// </summary>
    void StopMoveEvent(int doorId, int keyId)
    {
        if (doorId != DoorId)
            return;
        if (MoveObjType == MoveObjOnType.Default)
        {
            StopMove();
        }
        else if (MoveObjType == MoveObjOnType.Many && MyKeyId.Length!=0)
        {
            for (int i = 0; i < _ActivatedKey.Count; i++)
            {
                if (_ActivatedKey.Contains(keyId))
                {
                    _ActivatedKey.Remove(keyId);
                    StopMove();                   
                }
            }
        }
    }

    /// <summary>
    /// Flips IsCanMoving rather than setting it, so repeated start events alternate between running
    /// and halting. Either way the delay restarts. When the relevant wait time is nonzero, the
    /// camera stops following and the hero's speed is reset.
    /// </summary>
    void StartMove()
    {
        ObjectRunningTime = 0f;
        IsStartMove = false;
        IsCanMoving = !IsCanMoving;        
        if (!IsCanMoving)
        {
            if (CloseCameraWaitTime != 0)  //如果开关机关   镜头停留的时间
            {
                ISingleton<GameDataManager>.Instance().CameraControl.SetCameraPos(transform, false);                  //镜头停止跟随 
                ISingleton<GameDataManager>.Instance().Hero.Player.ResetSpeedHero();
            }
        }
        else
        {
            if (CameraWaitTime != 0)          //机关自动加载
            {
                ISingleton<GameDataManager>.Instance().CameraControl.SetCameraPos(transform, false);                          //镜头停止跟随 
                ISingleton<GameDataManager>.Instance().Hero.Player.ResetSpeedHero();
            }
        }
    }

    void StopMove()
    {
        if(!IsCanMoving)
            return;
        IsCanMoving = false;
        if (CloseCameraWaitTime != 0)  //如果开关机关   镜头停留的时间
        {
            ISingleton<GameDataManager>.Instance().CameraControl.SetCameraPos(transform, false);                  //镜头停止跟随 
            ISingleton<GameDataManager>.Instance().Hero.Player.ResetSpeedHero();
        }
    }

    void BoxPushingEvent(Transform tf)
    {
        PushingBoxTf = tf;
    }

    /// <summary>
    /// Reacts only to this object's own transform. It waits CameraWaitTime while moving or
    /// CloseCameraWaitTime when stopped, then makes the camera follow the hero again.
    /// </summary>
    public void OpenMoveObjAnimationEvent(Transform tf) 
    {
        if (tf == null || tf != transform)
            return;

        if (IsCanMoving)
        {
            StartCoroutine(SetCameraFollow(CameraWaitTime));
        }
        else
        {
            StartCoroutine(SetCameraFollow(CloseCameraWaitTime));
        } 
    }

    IEnumerator SetCameraFollow(float time)
    {
        yield return new WaitForSeconds(time);
        ISingleton<GameDataManager>.Instance().CameraControl.SetCameraPos(ISingleton<GameDataManager>.Instance().Hero.Obj.transform, true);
    }
    #endregion


}
