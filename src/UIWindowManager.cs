/*
 * Loads, creates, stacks and hides UI windows by window ID. The constructor maps each ID to a
 * prefab name. A prefab is taken from GameResourceManager's cache or downloaded from Prefabs/UI/
 * and cached, then instantiated under uiRoot_, given a depth and layer, and recorded.
 * activeWindow_ holds the windows counted as shown, and its size sets the next depth; totalWindow_
 * keeps one instance per ID for reuse. ShowWindow closes what is open before showing one window,
 * AddShowWindow stacks a window over the open ones, and CloseWindow and CloseActiveWindow hide or
 * destroy.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UIWindowManager : ISingleton<UIWindowManager>
{
    /// <summary>
    /// Found by name once in the constructor; every window instance is parented under it.
    /// </summary>
    public GameObject uiRoot_;
    public GameObject uiLogin_;

    private Dictionary<UIWindowID, string> windowsPathDict_ = new Dictionary<UIWindowID, string>();
    public Dictionary<string, GameObject> NewbieGuideObjList = new Dictionary<string, GameObject>();
    /// <summary>
    /// Shown windows in the order they were added; Count times 10 is the depth the next window
    /// gets, so each later window sits above earlier ones.
    /// </summary>
    private List<BaseWindow> activeWindow_ = new List<BaseWindow>();

    /// <summary>
    /// One instance per window ID, kept after hiding so reopening reuses it instead of
    /// instantiating again; removed only when a close asks to clear.
    /// </summary>
    private Dictionary<UIWindowID, BaseWindow> totalWindow_ = new Dictionary<UIWindowID, BaseWindow>();

    /// <summary>
    /// Dictionary.Add throws on a repeated ID, so each window ID may be mapped only once; the
    /// lookups in ShowWindow and AddShowWindow throw for an ID missing here.
    /// </summary>
    public UIWindowManager()
    {
        uiRoot_ = GameObject.Find("UI Root");
        windowsPathDict_.Add(UIWindowID.EN_UIWID_LOGIN_PANEL, UIResourcePath.UI_LOGIN_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_LOADING_PANEL, UIResourcePath.UI_LOADING_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_BATTLE_PANEL, UIResourcePath.UI_BATTLE_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_MAINSCENE_PANEL, UIResourcePath.UI_MAINSCENE_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_SELECTHERO_PANEL, UIResourcePath.UI_SELECTHERO_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL, UIResourcePath.UI_SELECTLEVEL_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_RESULT_PANEL, UIResourcePath.UI_RESULT_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_SETTING_PANEL, UIResourcePath.UI_SETTING_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_BUYDIAMOND_PANEL, UIResourcePath.UI_BUYDIAMOND_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_BUYPOWER_PANEL, UIResourcePath.UI_BUYPOWER_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_PAUSE_PANEL, UIResourcePath.UI_PAUSE_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_LOGINREWARD_PANEL, UIResourcePath.UI_LOGINREWARD_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_ACHIEVEMENT_PANEL, UIResourcePath.UI_ACHIEVEMENT_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_NEWBIEGUIDE_PANEL, UIResourcePath.UI_NEWBIEGUIDE_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_UNLOCK_PANEL, UIResourcePath.UI_UNLOCK_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_CUTSCENES_PANEL, UIResourcePath.UI_CUTSCENES_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_ALBUM_PANEL, UIResourcePath.UI_ALBUM_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_SHOP_PANEL, UIResourcePath.UI_SHOP_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_GET_PANEL, UIResourcePath.UI_GET_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_BUYKEY_PANEL, UIResourcePath.UI_BUYKEY_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_MAINMENU_PANEL, UIResourcePath.UI_MAINMENU_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_HERODETAIL_PANEL, UIResourcePath.UI_HERODETAIL_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_GOLDFINGER_PANEL, UIResourcePath.UI_GOLDFINGER_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL, UIResourcePath.UI_NEWBIEGUIDEUI_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_TIPS_PANEL, UIResourcePath.UI_TIPS_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_TEXT_TIPS_PANEL, UIResourcePath.UI_TEXTTIPS_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_STORYANIM_PANEL, UIResourcePath.UI_STORYANIM_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_RANKING_PANEL, UIResourcePath.UI_RANKING_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_GIFT_PANEL, UIResourcePath.UI_GIFT_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_EXIT_PANEL, UIResourcePath.UI_EXIT_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_BUYCONFIRM_PANEL, UIResourcePath.UI_BUYCONFIRM_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_SPLASH_PANEL, UIResourcePath.UI_SPLASH_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_MONTHREWRAD_PANEL, UIResourcePath.UI_MONTHREWRAD_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_IDENTIFY_PANEL, UIResourcePath.UI_IDENTIFY_PANEL);
        windowsPathDict_.Add(UIWindowID.EN_UIWID_BUY_TELLFARE_PANEL, UIResourcePath.UI_BUY_TELLFARE_PANEL);
    }

    public void InitUI()
    {
        LoadAllUIResource();
    }

    /// <summary>
    /// Extracts every mapped prefab the bundle contains into GameResourceManager, then unloads the
    /// bundle with false so the extracted objects stay alive. The completion event is broadcast
    /// even when the download failed or the bundle is null.
    /// </summary>
    void AssetBundleCompleteCallBack(AssetBundle obj, DownLoadResult result)
    {
        if (obj != null && result == DownLoadResult.DRT_SUCCEED)
        {
            foreach (var winDict in windowsPathDict_)
            {
                if (obj.Contains(winDict.Value))
                {
                    UnityEngine.Object uiObj = obj.LoadAsset(winDict.Value);
                    ISingleton<GameResourceManager>.Instance().AddUIAssetBundle(winDict.Value, uiObj);
                }
            }

            obj.Unload(false);
        }
        Messenger.Broadcast(SystemEventType.EN_UI_RESCOURSE_COMPLETE);
    }

    /// <summary>
    /// Starts a download for every mapped prefab and caches each one that succeeds. The completion
    /// event is broadcast as soon as the loop has issued the requests, not from the callbacks.
    /// </summary>
    void LoadAllUIResource()
    {
        foreach (var item in windowsPathDict_)
        {
            // foreach gives each iteration a fresh item, so each callback caches under its own
            // prefab name.
            DownLoadResources.Instance().ResourcesDownload("Prefabs/UI/", item.Value, (u, r) =>
            {
                if (r == DownLoadResult.DRT_SUCCEED)
                {
                    ISingleton<GameResourceManager>.Instance().AddUIAssetBundle(item.Value, u);
                }
            });
        }
        Messenger.Broadcast(SystemEventType.EN_UI_RESCOURSE_COMPLETE);
    }

    void DownLoadCallBack(UnityEngine.Object obj, bool bUIHigh, bool bPlayTween)
    {
        // Used when the prefab is already cached; the new window gets its layer and depth as
        // ShowWindow gives a reused one, joins the active list, and that list is shown.
        GameObject wCell = UnityEngine.Object.Instantiate(obj) as GameObject;
        wCell.layer = LayerMask.NameToLayer("UI");
        UtilityFunction.SetParentAndResetSetScale(wCell, uiRoot_);
        BaseWindow bwindow = wCell.GetComponent<BaseWindow>();
        if (bUIHigh)
        {
            foreach (Transform transform in bwindow.transform.GetComponentsInChildren<Transform>())
            {
                transform.gameObject.layer = LayerMask.NameToLayer("UIHigh");
            }
        }
        // Depth is computed before AddToActiveWindow, so with two windows open the new one gets 20
        // and the list then holds three.
        bwindow.SetDepth(activeWindow_.Count * 10);
        AddToActiveWindow(bwindow);
        ShowActiveWindow(bPlayTween);
        // Recorded under the windowID_ that the prefab's BaseWindow carries, not the ID it was
        // requested with.
        AddToTaotalWindow(bwindow);
    }

    /// <summary>
    /// This is ShowWindow's download path. On success the prefab is cached under obj.name, which
    /// the next open finds only if it equals the mapped prefab name. On failure nothing is created
    /// and nothing is shown.
    /// </summary>
    void ResourceDownLoadCallBack(UnityEngine.Object obj, DownLoadResult result, bool bUIHigh, bool bPlayTween)
    {
        if (obj != null && result == DownLoadResult.DRT_SUCCEED)
        {
            ISingleton<GameResourceManager>.Instance().AddUIAssetBundle(obj.name, obj);

            GameObject wCell = UnityEngine.Object.Instantiate(obj) as GameObject;
            wCell.layer = LayerMask.NameToLayer("UI");
            UtilityFunction.SetParentAndResetSetScale(wCell, uiRoot_);
            BaseWindow bwindow = wCell.GetComponent<BaseWindow>();
            if (bUIHigh)
            {
                foreach (Transform transform in bwindow.transform.GetComponentsInChildren<Transform>())
                {
                    transform.gameObject.layer = LayerMask.NameToLayer("UIHigh");
                }
            }
            bwindow.SetDepth(activeWindow_.Count * 10);
            AddToActiveWindow(bwindow);
            ShowActiveWindow(bPlayTween);
            AddToTaotalWindow(bwindow);
        }
    }

    /// <summary>
    /// This is AddShowWindow's stacking path for a cached prefab. A nonzero count is used as the
    /// depth as given. Zero gives Count*10+10, one step above ShowWindow's formula: with one window
    /// open, the new one gets depth 20. Only this window is shown, not the whole active list.
    /// </summary>
    void ADDDownLoadCallBack(UnityEngine.Object obj, int count = 0, bool bUIHigh = false, bool bPlayTween = true)
    {
        if (obj != null)
        {
            GameObject wCell = UnityEngine.Object.Instantiate(obj) as GameObject;
            UtilityFunction.SetParentAndResetSetScale(wCell, uiRoot_);
            BaseWindow bwindow = wCell.GetComponent<BaseWindow>();
            if (count != 0)
            {
                bwindow.SetDepth(count);
            }
            else
            {
                bwindow.SetDepth(activeWindow_.Count * 10 + 10);
            }

            if (bUIHigh)
            {
                // The root gets UIHigh explicitly; GetComponentsInChildren also returns the root's
                // own Transform, so the loop covers it as well.
                bwindow.gameObject.layer = LayerMask.NameToLayer("UIHigh");
                foreach (Transform transform in bwindow.transform.GetComponentsInChildren<Transform>())
                {
                    transform.gameObject.layer = LayerMask.NameToLayer("UIHigh");
                }
            }
            AddToActiveWindow(bwindow);
            bwindow.ShowWindow(true, bPlayTween);
            AddToTaotalWindow(bwindow);
        }
    }

    /// <summary>
    /// This form runs when a download completes. param carries the count passed to
    /// ResourcesDownload and is unboxed to int, so it must be a boxed int. On success the prefab is
    /// cached under obj.name, then the same depth, layer and show steps as the cached form follow.
    /// </summary>
    void ADDDownLoadCallBack(UnityEngine.Object obj, DownLoadResult result, System.Object param, bool bUIHigh, bool bPlayTween)
    {
        int count = (int)param;
        if (obj != null && result == DownLoadResult.DRT_SUCCEED)
        {
            ISingleton<GameResourceManager>.Instance().AddUIAssetBundle(obj.name, obj);

            GameObject wCell = UnityEngine.Object.Instantiate(obj) as GameObject;
            UtilityFunction.SetParentAndResetSetScale(wCell, uiRoot_);
            BaseWindow bwindow = wCell.GetComponent<BaseWindow>();
            if (count != 0)
            {
                bwindow.SetDepth(count);
            }
            else
            {
                bwindow.SetDepth(activeWindow_.Count * 10 + 10);
            }
            if (bUIHigh)
            {
                foreach (Transform transform in bwindow.transform.GetComponentsInChildren<Transform>())
                {
                    transform.gameObject.layer = LayerMask.NameToLayer("UIHigh");
                }
            }
            AddToActiveWindow(bwindow);
            bwindow.ShowWindow(true, bPlayTween);
            AddToTaotalWindow(bwindow);
        }
    }

    /// <summary>
    /// Replaces the current screen: everything active is hidden, and destroyed if isclear, before
    /// the requested window is shown. A cached instance is reused with depth Count*10, which is 0
    /// here because CloseActiveWindow has emptied the list. Otherwise the prefab is instantiated
    /// from cache or downloaded.
    /// </summary>
    public void ShowWindow(UIWindowID windowID, bool isclear = false, bool bUIHigh = false, bool bPlayOpenTween = true, bool bPlayCloseTween = true)
    {
        CloseActiveWindow(isclear,bPlayCloseTween);
        if (totalWindow_.ContainsKey(windowID))
        {
            BaseWindow window = totalWindow_[windowID];
            if (bUIHigh)
            {
                window.gameObject.layer = LayerMask.NameToLayer("UIHigh");
                foreach (Transform transform in window.transform.GetComponentsInChildren<Transform>())
                {
                    transform.gameObject.layer = LayerMask.NameToLayer("UIHigh");
                }
            }
            window.SetDepth(activeWindow_.Count * 10);
            AddToActiveWindow(window);
            // Shows every window in the active list, which after the close holds just this one.
            ShowActiveWindow(bPlayOpenTween);
        }
        else
        {
            // A null cache entry sends the request to the downloader; depth is then set when the
            // callback runs, from the list as it is at that time.
            if (ISingleton<GameResourceManager>.Instance().GetUIAssetBundleObj(windowsPathDict_[windowID]) == null)
            {
                DownLoadResources.Instance().ResourcesDownload("Prefabs/UI/", windowsPathDict_[windowID], (u, r) => ResourceDownLoadCallBack(u, r, bUIHigh, bPlayOpenTween));
            }
            else
            {
                DownLoadCallBack(ISingleton<GameResourceManager>.Instance().GetUIAssetBundleObj(windowsPathDict_[windowID]), bUIHigh, bPlayOpenTween);
            }
        }
    }

    /// <summary>
    /// Keeps the list free of duplicates, so a window shown twice still counts once toward the
    /// depth formula.
    /// </summary>
    void AddToActiveWindow(BaseWindow window)
    {
        if (!activeWindow_.Contains(window))
        {
            activeWindow_.Add(window);
        }

    }

    /// <summary>
    /// Keyed by the window's own windowID_; if the ID already has an entry, that entry is kept and
    /// the new instance is not recorded.
    /// </summary>
    void AddToTaotalWindow(BaseWindow window)
    {
        if (!totalWindow_.ContainsKey(window.windowID_))
        {
            totalWindow_.Add(window.windowID_, window);
        }
    }
    /// <summary>
    /// Opens a window on top without closing the others; a nonzero count is an explicit depth.
    /// MonthRewardPanelMgr passes 0, so with three windows open a reused instance gets depth 30 and
    /// a newly created one 40.
    /// </summary>
    public void AddShowWindow(UIWindowID windowID, int count = 0, bool bUIHigh = false, bool bPlayTween = true)
    {
        if (totalWindow_.ContainsKey(windowID))
        {
            BaseWindow window = totalWindow_[windowID];
            if (count != 0)
            {
                window.SetDepth(count);
            }
            else
            {
                window.SetDepth(activeWindow_.Count * 10);
            }
            if (bUIHigh)
            {
                window.gameObject.layer = LayerMask.NameToLayer("UIHigh");
                foreach (Transform transform in window.transform.GetComponentsInChildren<Transform>())
                {
                    transform.gameObject.layer = LayerMask.NameToLayer("UIHigh");
                }
            }
            AddToActiveWindow(window);
            window.ShowWindow(true, bPlayTween);
            AddToTaotalWindow(window);
        }
        else
        {
            if (ISingleton<GameResourceManager>.Instance().GetUIAssetBundleObj(windowsPathDict_[windowID]) == null)
            {
                DownLoadResources.Instance().ResourcesDownload("Prefabs/UI/", windowsPathDict_[windowID], count, (u, r, p) => ADDDownLoadCallBack(u, r, p, bUIHigh, bPlayTween));
            }
            else
            {
                ADDDownLoadCallBack(ISingleton<GameResourceManager>.Instance().GetUIAssetBundleObj(windowsPathDict_[windowID]), count, bUIHigh, bPlayTween);
            }
        }
    }

    /// <summary>
    /// Calls ShowWindow(true) on every listed window, including ones already visible; null entries,
    /// such as destroyed Unity objects, are skipped.
    /// </summary>
    void ShowActiveWindow(bool bPlayTween = true)
    {
        foreach (BaseWindow window in activeWindow_)
        {
            if (window != null)
            {
                window.ShowWindow(true, bPlayTween);
            }
        }

    }
    /// <summary>
    /// Drops the first active entry with this ID, then either destroys and forgets the stored
    /// instance (isClear) or only hides it. The loop breaks right after Remove, which keeps the
    /// foreach from continuing over a modified list.
    /// </summary>
    public void CloseWindow(UIWindowID windowID, bool isClear = false, bool bPlayTween = true)
    {
        foreach (BaseWindow window in activeWindow_)
        {
            if (window.windowID_ == windowID)
            {
                activeWindow_.Remove(window);
                break;
            }
        }
        if (isClear)
        {
            if (totalWindow_.ContainsKey(windowID))
            {
                totalWindow_[windowID].DestroyWindow(bPlayTween);
                totalWindow_.Remove(windowID);
            }
        }
        else
        {
            if (totalWindow_.ContainsKey(windowID))
            {
                totalWindow_[windowID].ShowWindow(false, bPlayTween);
            }
        }
    }

    /// <summary>
    /// Reports only whether the stored instance's own GameObject is active; it ignores parent
    /// activity and whether the window is in the active list.
    /// </summary>
    public bool IsActiveWindow(UIWindowID windowID)
    {
        if (totalWindow_.ContainsKey(windowID))
        {
            if (totalWindow_[windowID].gameObject.activeSelf) return true;
            else return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Hides every active window except the main menu and the newbie-guide UI panel; with isclear
    /// the others are also destroyed and dropped from totalWindow_. The list is then cleared for
    /// all of them, so the two exempt windows stay visible but no longer count toward the next
    /// depth.
    /// </summary>
    public void CloseActiveWindow(bool isclear = false, bool bPlayTween = true)
    {
        foreach (BaseWindow window in activeWindow_)
        {
            if (window != null)
            {
                if (window.windowID_ != UIWindowID.EN_UIWID_MAINMENU_PANEL && window.windowID_ != UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL)
                {
                    window.ShowWindow(false, bPlayTween);
                }
                if (isclear)
                {
                    if (totalWindow_.ContainsKey(window.windowID_))
                    {
                        if (window.windowID_ != UIWindowID.EN_UIWID_MAINMENU_PANEL && window.windowID_ != UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL)
                        {
                            window.DestroyWindow(bPlayTween);
                            totalWindow_.Remove(window.windowID_);
                        }
                    }
                }
            }
        }
        activeWindow_.Clear();
    }
}
