/*
 * Moves a nature object at speed Arg1 along the direction at angle Arg2, and snaps it back to its
 * start position while the elapsed whole tenths of a second are a multiple of Arg3.
 */
using UnityEngine;
/// <summary>
/// 单次单一方向，回到原点的运动方式
/// </summary>
public class SingleLoopObject : NatureObject
{
    //单次运动的时间
    private float _Time;
    private Vector3 _Speed = Vector3.zero;
    private Vector3 _StartPosition = Vector3.zero;
    //必须实现构造函数
    public SingleLoopObject(NatureModel model, NatureData data) : base(model, data)
    {
    }
    public override void DownloadCompleteHandleEvent()
    {
        base.DownloadCompleteHandleEvent();
        _StartPosition = Obj.transform.position;
        _Speed.x = Mathf.Cos(natureModel.Arg2 * Mathf.Deg2Rad);
        _Speed.y = Mathf.Sin(natureModel.Arg2 * Mathf.Deg2Rad);
        CurNatureSpeed = natureModel.Arg1 * _Speed;
    }

    public override void Update()
    {
        //该方法调用的时机是每一帧，看看我们需要添加什么逻辑，如果类中有需要Update()中执行的操作，就添加至这个方法中
        if (!Obj.activeInHierarchy)
            return;
        _Time += Time.deltaTime;
        SingleLoopSport();
    }

    private void SingleLoopSport()
    {
        Obj.transform.Translate(CurNatureSpeed * Time.deltaTime);
        // With Arg3 5, the object is reset on every frame within 0.0 to 0.1 seconds, 0.5 to 0.6
        // seconds, and so on.
        if ((int)(_Time * 10) % natureModel.Arg3 == 0)
            Obj.transform.position = _StartPosition;
    }
}
