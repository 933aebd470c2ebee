/*
 * Nature object with no behaviour beyond its NatureObject base.
 */
using UnityEngine;

public class StoneObject : NatureObject
{
    //必须实现构造函数
    public StoneObject(NatureModel model, NatureData data) : base(model, data)
    {
    }
}
