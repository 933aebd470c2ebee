// Stand-in for NGUI's UIEventListener: turns the OnClick/OnPress/OnSelect/OnDrag* messages NGUI's camera sends into delegate calls.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    /// <summary>
    /// Only these five hooks exist in this stub, unlike NGUI's listener, which also has hover,
    /// drag, drop, scroll, key and other hooks.
    /// </summary>
    public VoidDelegate onClick;
    public VoidDelegate onDragStart;
    public VoidDelegate onDragEnd;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;

    void OnClick()
    {
        if (onClick != null && UIButton.Touchable(gameObject)) onClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null && UIButton.Touchable(gameObject)) onPress(gameObject, isPressed);
    }

    void OnSelect(bool selected)
    {
        if (onSelect != null && UIButton.Touchable(gameObject)) onSelect(gameObject, selected);
    }

    void OnDragStart()
    {
        if (onDragStart != null && UIButton.Touchable(gameObject)) onDragStart(gameObject);
    }

    void OnDragEnd()
    {
        if (onDragEnd != null && UIButton.Touchable(gameObject)) onDragEnd(gameObject);
    }

    /// <summary>The object's listener, added on first use.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}
