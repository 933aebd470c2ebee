// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, Screen): nothing is drawn and no button is ever pressed.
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
}
