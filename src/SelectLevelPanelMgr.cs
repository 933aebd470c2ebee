/*
 * Singleton that opens the level-select window in one of three modes, first setting the bAlphaAnim
 * and bNoChapter flags it holds.
 */
using UnityEngine;

public class SelectLevelPanelMgr : ISingleton<SelectLevelPanelMgr>
{
    public bool bNoChapter;                     //是否是缺少星星回退过来的 
    public bool bAlphaAnim;                     //是否关闭alpha动画
    public System.Action animCompleteCallback;  //是否有动画回调

    public void ShowSelectLevelPanel()
    {
        bAlphaAnim = false;
        bNoChapter = false;
        ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL);
    }

    public void ShowSelectLevelPanelWithAlphaAnim(System.Action callback)
    {
        bAlphaAnim = true;
        bNoChapter = false;
        animCompleteCallback = callback;
        // Only this variant stores a callback and uses AddShowWindow rather than ShowWindow; the
        // panel fades in and clears bAlphaAnim when the book animation ends.
        ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL);
    }

    public void ShowSelectLevelPanelNoChapter()
    {
        bAlphaAnim = false;
        bNoChapter = true;
        ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL);
    }
}
