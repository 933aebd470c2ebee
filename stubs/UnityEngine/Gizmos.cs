// Stand-in for Unity's Gizmos: scene-view drawing for the editor, which draws nothing here.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
