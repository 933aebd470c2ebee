// Stand-in for NGUI's UIGrid, UITable and NGUITools: lay out active children, add and remove children.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>Children per row; 0 puts them all in one row.</summary>
    public int maxPerLine;
    /// <summary>Set to lay the children out again in the next Update.</summary>
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    /// <summary>Places the active children in child order, left to right, then row below row.</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int col = maxPerLine > 0 ? i % maxPerLine : i, row = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(col * cellWidth, -row * cellHeight, child.localPosition.z);
            i++;
        }
    }
}

public class UITable : MonoBehaviour
{
    /// <summary>Children per row; 0 puts them all in one row.</summary>
    public int columns;
    /// <summary>Set to lay the children out again in the next Update.</summary>
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    /// <summary>Places the active children in child order, each by its widget's size, row below row.</summary>
    public void Reposition()
    {
        float x = 0f, y = 0f, rowHeight = 0f;
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            if (columns > 0 && i > 0 && i % columns == 0)
            {
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
            UIWidget w = child.GetComponent<UIWidget>();
            child.localPosition = new Vector3(x, y, child.localPosition.z);
            x += w != null ? w.width : 0f;
            rowHeight = Mathf.Max(rowHeight, w != null ? w.height : 0f);
            i++;
        }
    }
}

public static class NGUITools
{
    /// <summary>Instantiates the prefab under the parent at its origin, with the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>Detaches every child at once and destroys it at the end of the frame.</summary>
    public static void DestroyChildren(Transform t)
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in t) children.Add(child);
        foreach (Transform child in children)
        {
            child.SetParent(null);
            Object.Destroy(child.gameObject);
        }
    }
}
