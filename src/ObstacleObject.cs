/*
 * Nature object that accepts boom events aimed at it; otherwise it behaves as the base.
 */
using UnityEngine;

public class ObstacleObject : NatureObject
{
    //必须实现构造函数
    public ObstacleObject(NatureModel model, NatureData data) : base(model, data)
    {
        _IsCanBoomOut = true;
    }
}
