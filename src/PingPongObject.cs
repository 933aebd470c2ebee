/*
 * Moves a nature object back and forth in a straight line. Arg1 is the speed, Arg2 the direction
 * angle in degrees, and Arg3 the leg time in tenths of a second. DownloadCompleteHandleEvent and
 * SetChildProp both compute the velocity, and Update translates the object each active frame.
 */
using UnityEngine;

public class PingPongObject : NatureObject
{
    private float _Time;
    private Vector3 _Speed = Vector3.zero;
    //自然障碍物的方位坐标
    private Vector3 _StartPosition = Vector3.zero;
    //必须实现构造函数
    public PingPongObject(NatureModel model, NatureData data) : base(model, data)
    {
    }
    public override void DownloadCompleteHandleEvent()
    {
        base.DownloadCompleteHandleEvent();
        _StartPosition = Obj.transform.position;
        // Unit direction from the angle, scaled by Arg1: Arg2 90 with Arg1 3 gives a velocity of
        // (0,3).
        _Speed.x = Mathf.Cos(natureModel.Arg2 * Mathf.Deg2Rad);
        _Speed.y = Mathf.Sin(natureModel.Arg2 * Mathf.Deg2Rad);
        CurNatureSpeed = _Speed * natureModel.Arg1;
    }

    public override void Update()
    {
        //该方法调用的时机是每一帧，看看我们需要添加什么逻辑，如果类中有需要Update()中执行的操作，就添加至这个方法中
        if (!Obj.activeInHierarchy)
            return;
        hasChanged = true;
        _Time += Time.deltaTime;
        PingPongSport();



    }

    /// <summary>
    /// 往返运动(往返的单位时间)
    /// </summary>
    private void PingPongSport()
    {
        Obj.transform.Translate(CurNatureSpeed * Time.deltaTime);
        if (_Time >= natureModel.Arg3 / 10f)
        {
            CurNatureSpeed = -CurNatureSpeed;
            // Subtracting rather than zeroing carries over the excess time: Arg3 20 reverses
            // direction every 2 seconds.
            _Time -= natureModel.Arg3 / 10f;
        }

    }

    public override void SetChildProp()
    {
        _Time = 0;
        _StartPosition = Obj.transform.position;
        _Speed.x = Mathf.Cos(natureModel.Arg2 * Mathf.Deg2Rad);
        _Speed.y = Mathf.Sin(natureModel.Arg2 * Mathf.Deg2Rad);
        CurNatureSpeed = _Speed * natureModel.Arg1;
        base.SetChildProp();
    }
}
