// Stand-in for NGUI's widgets and panels (UIWidget, UILabel, UISprite, UITexture, UIPanel, UIViewport, UIAtlas, UIFont, UIDrawCall): they hold their state, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public Vector2 localSize { get { return new Vector2(width, height); } }

    /// <summary>No renderer: a widget is never batched into a draw call.</summary>
    public UIDrawCall drawCall { get { return null; } }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent }

    public string text = "";
    public int fontSize = 16;
    public int spacingX;
    public Color effectColor = new Color(0f, 0f, 0f);
    public Overflow overflowMethod;
    public UIFont bitmapFont;
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIDrawCall : MonoBehaviour
{
    public int renderQueue;
}

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public int depth;
    public int sortingOrder;
}

public class UIViewport : MonoBehaviour
{
    public Component sourceCamera;
    public float fullSize = 1f;
}
