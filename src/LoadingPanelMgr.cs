/*
 * Tracks progress for the cross-scene loading screen. StartLoading resets all state, shows the
 * loading window, and records the maximum, the start callback, and either a target window or a
 * completion callback. OverCurrLoading, called every frame by LoadingPanel, steps the counter by 5
 * and republishes progress. LoadCompleted jumps to full and broadcasts completion, which
 * LoadingPanel turns into the callback or window switch.
 */
using System;
using UnityEngine;

/// <summary>
/// 用于管理跨场景加载的进度条
/// </summary>
public class LoadingPanelMgr : ISingleton<LoadingPanelMgr>
{
    //加载的最大值
    int _nMaxNumber = 100;
    //当前加载的值
    int _nCurrNumber = 1;

    /// <summary>
    /// When false, automatic stepping stops just short of the maximum, and an explicit
    /// LoadCompleted call is needed to finish.
    /// </summary>
    bool _bAutoFinish = false;

    //加载进度
    float _fProgress = 0;

    //加载进度完成后要显示的界面
    UIWindowID _windowID = UIWindowID.EN_UIWID_NULL;

    Action _startCallback = null;
    //加载进度完成后要执行的回调
    Action<object> _callback = null;
    //加载进度完成后要执行回调的传入参数
    object _obj = null;

    /// <summary>
    /// 加载的最大值
    /// </summary>
    public int MaxNumber
    {
        get
        {
            return _nMaxNumber;
        }
    }

    /// <summary>
    /// 当前加载的值
    /// </summary>
    public int CurrNumber
    {
        get
        {
            return _nCurrNumber;
        }
    }

    /// <summary>
    /// 加载进度
    /// </summary>
    public float Progress
    {
        get
        {
            return _fProgress;
        }
        // A broadcast is sent only when the value changes, so repeated equal values send no
        // message.
        private set
        {
            if (_fProgress != value)
            {
                _fProgress = value;
                Messenger.Broadcast<float>(UIEventType.EN_UI_LOADING_PROGRESS_CHANGE,_fProgress);
            }
        }
    }

    /// <summary>
    /// 加载进度完成后要显示的界面
    /// </summary>
    public UIWindowID WindowID
    {
        get
        {
            return _windowID;
        }
    }

    public Action StartCallback
    {
        get
        {
            return _startCallback;
        }
    }

    /// <summary>
    /// 加载进度完成后要执行的回调
    /// </summary>
    public Action<object> Callback
    {
        get
        {
            return _callback;
        }
    }

    /// <summary>
    /// 加载进度完成后要执行回调的传入参数
    /// </summary>
    public object Obj
    {
        get
        {
            return _obj;
        }
    }

    /// <summary>
    /// Leaves _startCallback untouched; both StartLoading overloads overwrite it immediately
    /// afterwards.
    /// </summary>
    void initData()
    {
        _nMaxNumber = 100;
        _nCurrNumber = 1;
        _bAutoFinish = false;
        _fProgress = 0;
        _windowID = UIWindowID.EN_UIWID_NULL;
        _callback = null;
        _obj = null;
    }


    /// <summary>
    /// 开始进度条加载
    /// </summary>
    /// <param name="nMaxNumber"></param>
    public void StartLoading(int nMaxNumber, System.Action startCallback, UIWindowID id, bool bAutoFinish = false,bool bAddWindow=false)
    {
        // Resetting first clears the window id and callback. The WindowID overload therefore
        // leaves Callback null, and the callback overload leaves WindowID at EN_UIWID_NULL.
        initData();

		if(bAddWindow)
		{
			ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_LOADING_PANEL, 0, false, true);
		}
		else
		{
        	ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_LOADING_PANEL, true, false,true, true);
		}

        _nMaxNumber = nMaxNumber;
        _startCallback = startCallback;
        _windowID = id;
        _bAutoFinish = bAutoFinish;

        GetProgress();
    }

    /// <summary>
    /// 开始进度条加载
    /// </summary>
    /// <param name="nMaxNumber"></param>
    public void StartLoading(int nMaxNumber, System.Action startCallback, System.Action<object> callback, bool bAutoFinish = false,bool bAddWindow=false)
    {
        initData();


		if(bAddWindow)
		{
			ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_LOADING_PANEL, 0, false, true);
		}
		else
		{
			ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_LOADING_PANEL, true, false,true, true);
		}

        _nMaxNumber = nMaxNumber;
        _startCallback = startCallback;
        _callback = callback;
        _bAutoFinish = bAutoFinish;

        GetProgress();
    }

    /// <summary>
    /// Trace with max 100 and no auto-finish. The counter runs 1, 6, and so on up to 96, giving
    /// progress 0.96. It then steps to 101, after which the first check returns early, so progress
    /// holds at 0.96 until LoadCompleted is called. With auto-finish, the first frame that finds
    /// the counter above the maximum calls LoadCompleted instead.
    /// </summary>
    public void OverCurrLoading()
    {
        if (_bAutoFinish != true && _nCurrNumber > _nMaxNumber-1)
            return;

        if (_nCurrNumber > _nMaxNumber)
            LoadCompleted();
        else
            GetProgress();

        _nCurrNumber += 5;
    }

    /// <summary>
    /// 完成当前加载
    /// </summary>
    /// <param name="obj"></param>
    public void LoadCompleted(object obj=null)
    {
        // Pinning the counter to the maximum makes the following GetProgress report exactly 1.
        _nCurrNumber = _nMaxNumber;
        _obj = obj;
        GetProgress();

        Messenger.Broadcast(UIEventType.EN_UI_LOADING_PROGRESS_COMPLETED);
    }

    /// <summary>
    /// 获取当前加载进度
    /// </summary>
    /// <returns></returns>
    public float GetProgress()
    {
        // Float division, so a max of 0 yields a non-finite value instead of throwing. Assigning
        // through Progress is what triggers the change broadcast.
        return Progress = _nCurrNumber * 1f / _nMaxNumber;
    }
}
