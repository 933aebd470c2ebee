/*
 * Defines one path: its ID keys the export and its direct children are the path's points.
 */
using UnityEngine;

[AddComponentMenu("MapEdit/PathType")]
public class PathType : MonoBehaviour
{
    public int ID;

    /// <summary>
    /// Returns a new list of the children's local positions in sibling order, which is empty when
    /// there are no children.
    /// </summary>
    public System.Collections.Generic.List<PathItemInfo> GetPathItemList()
    {
        System.Collections.Generic.List<PathItemInfo> list = new System.Collections.Generic.List<PathItemInfo>();
        int nCount = transform.childCount;
        for (int i = 0; i < nCount; ++i)
        {
            Transform item = transform.GetChild(i);
            PathItemInfo pii = new PathItemInfo();
            pii.px = item.localPosition.x;
            pii.py = item.localPosition.y;
            pii.pz = item.localPosition.z;
            list.Add(pii);
        }
        return list;
    }
}
