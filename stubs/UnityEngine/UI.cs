// Stand-in for the namespace of Unity's uGUI (UnityEngine.UI), which SelectLevelPanel imports and does not use.
namespace UnityEngine.UI
{
    internal static class NamespaceAnchor { }
}
