/*
 * Tags a map object for MapInfo export by id and Type, plus a box type stored separately through
 * its get and set methods.
 */
using UnityEngine;

[AddComponentMenu("MapEdit/MapItem")]
public class ItemType : MonoBehaviour
{
    public int id;
    public AIType Type;
    private int Type_;
    public int GetBoxType()
    {
        return Type_;
    }

    public void SetBoxType(int type)
    {
        Type_ = type;
    }
}
