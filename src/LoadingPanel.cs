/*
 * Loading-screen window driven by LoadingPanelMgr. While it is enabled, it hides the level and
 * hero roots and subscribes to progress and completion messages. Each frame it calls
 * OverCurrLoading to advance the manager. On completion it waits half a second, then either runs
 * the manager's callback or opens the target window, unpauses the game and broadcasts
 * loading-complete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingPanel : BaseWindow
{
	public UISlider sliderProgressBar;
	bool _bInitListener=false;
	public UISprite sprLogo;

	private void Awake()
	{
		sliderProgressBar.value = ISingleton<LoadingPanelMgr>.Instance().CurrNumber;

		initUI();
	}

	void initUI()
	{
		sprLogo.spriteName = ISingleton<LocalizationMgr>.Instance().GetString("LoadingPanel_sprLogo");
	}

	void OnEnable () 
	{
		// The roots are hidden while the panel is enabled and shown again in OnDisable; either
		// root may be null and is then skipped.
		if(ISingleton<GameControl>.Instance().LevelRoot!=null)
		{
			ISingleton<GameControl>.Instance().LevelRoot.gameObject.SetActive(false);
		}

		if(ISingleton<GameControl>.Instance().HeroRoot!=null)
		{
			ISingleton<GameControl>.Instance().HeroRoot.gameObject.SetActive(false);
		}

			
		// The _bInitListener flag prevents a second subscription if OnEnable runs again without an
		// OnDisable in between.
		addListener();

		StartLoadingCallback();
	}

	void OnDisable()
	{
		if(ISingleton<GameControl>.Instance().LevelRoot!=null)
		{
			ISingleton<GameControl>.Instance().LevelRoot.gameObject.SetActive(true);
		}
		if(ISingleton<GameControl>.Instance().HeroRoot!=null)
		{
			ISingleton<GameControl>.Instance().HeroRoot.gameObject.SetActive(true);
		}
		removeListener();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This per-frame call is what advances the manager's counter, so progress only moves while
		// this panel is active.
		ISingleton<LoadingPanelMgr>.Instance().OverCurrLoading();
	}

	void addListener()
	{
		if(_bInitListener)
			return;

		_bInitListener=true;

		Messenger.AddListener<float>(UpdateProgressBarValue, UIEventType.EN_UI_LOADING_PROGRESS_CHANGE);
		Messenger.AddListener(LoadCompletedCallback, UIEventType.EN_UI_LOADING_PROGRESS_COMPLETED);

	}

	void removeListener()
	{
		if(!_bInitListener)
			return;

		_bInitListener = false;

		Messenger.RemoveListener<float>(UpdateProgressBarValue, UIEventType.EN_UI_LOADING_PROGRESS_CHANGE);
		Messenger.RemoveListener(LoadCompletedCallback, UIEventType.EN_UI_LOADING_PROGRESS_COMPLETED);

	}

	void UpdateProgressBarValue(float fValue)
	{
		if(sliderProgressBar != null)
		{
			sliderProgressBar.value = fValue;
		}
	}

	void LoadCompletedCallback()
	{
		// The coroutine is started by its name string, so renaming WaitMoment would break it
		// without a compile error.
		StartCoroutine("WaitMoment");
    }

    IEnumerator WaitMoment()
    {
		Logger.Info("WaitMoment");
		   yield return new WaitForSeconds(0.5f);
	
		// A callback takes precedence over WindowID. Only when no callback is set and the id is
		// not EN_UIWID_NULL does the panel close and show that window.
		if(ISingleton<LoadingPanelMgr>.Instance().Callback != null)
		{
			ISingleton<LoadingPanelMgr>.Instance().Callback(ISingleton<LoadingPanelMgr>.Instance().Obj);
			ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_LOADING_PANEL, true, true);
		}

		else if(ISingleton<LoadingPanelMgr>.Instance().WindowID != UIWindowID.EN_UIWID_NULL)
		{
			ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_LOADING_PANEL, true, true);
			ISingleton<UIWindowManager>.Instance().ShowWindow(ISingleton<LoadingPanelMgr>.Instance().WindowID, true , false,true, true);
		}

		ISingleton<GameDataManager>.Instance().IsPauseGame = false;

        Messenger.Broadcast(SystemEventType.EN_ON_LOADING_COMPLETE);
	}

    void StartLoadingCallback()
    {
        StartCoroutine("WaitStart");
    }

    IEnumerator WaitStart()
    {
        // The half-second delay gives StartLoading time to assign StartCallback after it has shown
        // this window.
        yield return new WaitForSeconds(0.5f);

        if (ISingleton<LoadingPanelMgr>.Instance().StartCallback != null)
        {
            ISingleton<LoadingPanelMgr>.Instance().StartCallback();
        }
    }
}
