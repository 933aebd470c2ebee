/*
 * Maps mount-point kinds to the node names an effect attaches to, and finds such a node by name
 * anywhere in a target's hierarchy, starting with the target itself.
 */
using UnityEngine;
using GALNELOR;

public class MountPoint
{
    public static readonly string Transform = "EffectPoint";  // 不设置挂接点, 使用Entity节点进行挂载
    public static readonly string Head = "Head";              // 头顶
    public static readonly string Center = "Center";          // 中心
    public static readonly string Positive = "Positive";      // 正向 (受缩放影响)
    public static readonly string Opposite = "Opposite";      // 反向 (受缩放影响)
    public static readonly string NoFlip = "NoFlip";          // 跟随目标方向

    /// <summary>
    /// A type without a case returns an empty string, which GetMountPoint then turns into null.
    /// </summary>
    public static string GetMountPointName(MountPointType type)
    {
        string res = string.Empty;
        switch (type) {
            case MountPointType.Center:
                res = Center;
                break;
            case MountPointType.Head:
                res = Head;
                break;
            case MountPointType.Opposite:
                res = Opposite;
                break;
            case MountPointType.Positive:
                res = Positive;
                break;
            case MountPointType.Transform:
                res = Transform;
                break;
            case MountPointType.NoFlip:
                res = NoFlip;
                break;
        }
        return res;
    }

    public static UnityEngine.Transform GetMountPoint(GameObject target, string mountPoint)
    {
        // An empty name short-circuits to null and no search is made.
        if (string.IsNullOrEmpty(mountPoint))
            return null;

        // Depth-first search that also tests target itself. Returns null when no node has the
        // name.
        var bindNode = TransformExtension.FindNode(target.transform, mountPoint);
        return bindNode;
    }
}
