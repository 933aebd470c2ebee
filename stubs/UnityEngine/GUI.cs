// Stand-in for Unity's screen and input (GUI, GUIStyle, Screen, Input): nothing is drawn, no GUI button is ever pressed, the touch stays where it was put.
namespace UnityEngine
{
    public enum TextAnchor { MiddleLeft = 3 }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }

        public static bool Button(Rect position, string text) { return false; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Input
    {
        /// <summary>Where the last touch is, in pixels.</summary>
        public static Vector3 mousePosition;
    }
}
