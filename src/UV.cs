/*
 * Runs in edit mode as well, pushing offset, tiling and _TintColor into the renderer's shared
 * material every frame, so every object that shares that material changes too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UV : MonoBehaviour
{
    public Vector2 tile = Vector2.one;
    public Vector2 offset = Vector2.zero;
    public Color color = Color.white;
    void Update()
    {
        SetMaterialColor(color);
    }
    private void SetMaterialColor(Color _color)
    {
        // 设置材质颜色属性
        Material m = GetComponent<Renderer>().sharedMaterial;
        if (m)
        {
            m.mainTextureOffset = offset;
            m.mainTextureScale = tile;
            m.SetColor("_TintColor", _color);
        }
    }
    public void Reset(Color _color)
    {
        // The field color is applied again on the next Update.
        SetMaterialColor(_color);
    }
}
