/*
 * Drives the main scene panel, a BaseWindow. Awake builds the event delegates once and sets the
 * sound toggles from SoundManager. Each OnEnable attaches listeners, guarded by a flag, and reruns
 * InitUI, and OnDisable detaches them. InitUI reads the animation type stored in MainScenePanelMgr
 * to choose a fade-in. The start button plays the book opening and opens the level and menu
 * panels. Messenger events then close this panel when the book has opened, or, when the book has
 * closed, close the other panels and bring back the start button.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using GALNELOR;

/// <summary>
/// 主场景面板
/// </summary>
public class MainScenePanel : BaseWindow
{
	#region variable
	//UI
	public UIButton btnStart;
	public UIButton btnGoldFinger;
	public UIButton btnGameCenter;
	public UIButton btnShare;

	/// <summary>
	/// Start assigns its sourceCamera from a "UI_Camera" child of this panel's parent.
	/// </summary>
	public UIViewport bookViewport;
	public GameObject goBook;
	public BookController bookController;
	public GameObject goMask;

	public UIToggle togMusic;
	public UIToggle togEffect;

	/// <summary>
	/// Built once in Awake so the very same instances can be removed in RemvoveListener.
	/// </summary>
	private EventDelegate _edBtnStart;
	private EventDelegate _edBtnGameCenter;
	private EventDelegate _edBtnShare;
	private EventDelegate _edClickMusic;
	private EventDelegate _edClickEffect;

	/// <summary>
	/// Keeps AddListener and RemvoveListener paired, so repeated enables never attach handlers
	/// twice.
	/// </summary>
	private bool _bInitListener = false;
	public UILabel labVersion;
	public GameObject goCompany;
	#endregion

	#region Mono methord
	void Awake()
	{
		InitData();
	}

	// Use this for initialization
	void Start()
	{
		SoundManager.Instance().PlayBackgroundAudio("music_mainscene");
		bookViewport.sourceCamera = transform.parent.FindChild("UI_Camera").GetComponent<Camera>();
		// Clearing CanRewardPower after adding 10 Power means the next Start adds nothing while
		// the flag stays false.
		if (UserInfoMgr.Instance().bIsBuyPowerReward == 1 && UserInfoMgr.Instance().CanRewardPower)
		{
			UserInfoMgr.Instance().Power += 10;
			UserInfoMgr.Instance().CanRewardPower = false;
		}
		// A bought month card offers its diamonds here too, once a day.
		MonthRewardPanelMgr.Instance().ShowMonthRewardPanel();
	}

	void OnEnable()
	{
		AddListener();
		// Runs on every enable, so the fade and the sign-in check repeat each time the panel is
		// reactivated.
		InitUI();
	}

	void OnDisable()
	{
		RemvoveListener();
	}
	#endregion

	#region Init

	private void InitData()
	{
		_edBtnStart = new EventDelegate(OnClickBtnStart);
		_edBtnGameCenter = new EventDelegate(OnClickBtnGameCenter);
		_edClickMusic = new EventDelegate(OnClickMusic);
		_edClickEffect = new EventDelegate(OnClickEffect);
		_edBtnShare = new EventDelegate(OnClickShare);
		// The toggles are inverted, so a checked toggle means the sound is off; if
		// IsOpenBackground_ is true, togMusic.value starts false.
		togMusic.value = !SoundManager.Instance().IsOpenBackground_;
		togEffect.value = !SoundManager.Instance().IsOpenEffect_;
	}

	private void AddListener()
	{
		if (_bInitListener)
		{
			return;
		}
		_bInitListener = true;

		EventDelegate.Add(btnStart.onClick, _edBtnStart);
		EventDelegate.Add(btnGameCenter.onClick, _edBtnGameCenter);
		EventDelegate.Add(btnShare.onClick, _edBtnShare);
		EventDelegate.Add(togMusic.onChange, _edClickMusic);
		EventDelegate.Add(togEffect.onChange, _edClickEffect);
		UtilityFunction.AddToggleClickListener(togMusic, null, "effect_click_btn");
		UtilityFunction.AddToggleClickListener(togEffect, null, "effect_click_btn");
		// The gold finger button uses UIEventListener instead of onClick, and RemvoveListener
		// detaches it with -=.
		UIEventListener.Get(btnGoldFinger.gameObject).onClick += OnClickBtnGoldFinger;
		Messenger.AddListener(OnBookAnimComplete, UIEventType.EN_UI_BOOK_ANIM_END);
		Messenger.AddListener(OnBookCloseAnimComplete, UIEventType.EN_UI_BOOK_CLOSE_ANIM_END);
	}

	private void RemvoveListener()
	{
		if (!_bInitListener)
		{
			return;
		}
		_bInitListener = false;

		EventDelegate.Remove(btnStart.onClick, _edBtnStart);
		EventDelegate.Remove(btnGameCenter.onClick, _edBtnGameCenter);
		EventDelegate.Remove(btnShare.onClick, _edBtnShare);
		EventDelegate.Remove(togMusic.onChange, _edClickMusic);
		EventDelegate.Remove(togEffect.onChange, _edClickEffect);
		UtilityFunction.RemoveToggleClickListener(togMusic);
		UtilityFunction.RemoveToggleClickListener(togEffect);
		UIEventListener.Get(btnGoldFinger.gameObject).onClick -= OnClickBtnGoldFinger;
		Messenger.RemoveListener(OnBookAnimComplete, UIEventType.EN_UI_BOOK_ANIM_END);
		Messenger.RemoveListener(OnBookCloseAnimComplete, UIEventType.EN_UI_BOOK_CLOSE_ANIM_END);
	}

	private void InitUI()
	{
		UIPanel panel = transform.GetComponent<UIPanel>();
		// kAlphaWithBook fades from 0 to 1 over 1 s after a 1 s delay, with no callback, and hides
		// the start button; kAlpha fades at once and, on completion, runs the manager's callback
		// and then OnAplhaAnimComplete.
		if (panel != null && MainScenePanelMgr.Instance().type == MainScenePanelAnimType.kAlphaWithBook)
		{
			panel.alpha = 0;
			DOTween.To((float x) =>
				{
					panel.alpha = x;
				}, 0, 1, 1).SetDelay(1);
			UIParticleSystemControl particleControl = transform.GetComponent<UIParticleSystemControl>();
			if (particleControl != null)
				particleControl.CloseAllUIParticle();
			btnStart.gameObject.SetActive(false);
		}
		if (panel != null && MainScenePanelMgr.Instance().type == MainScenePanelAnimType.kAlpha)
		{
			panel.alpha = 0;
			DOTween.To((float x) =>
				{
					panel.alpha = x;
				}, 0, 1, 1).OnComplete(() =>
					{
						if (MainScenePanelMgr.Instance().animCompleteCallback != null)
						{
							MainScenePanelMgr.Instance().animCompleteCallback();
						}
						OnAplhaAnimComplete();
					});
			UIParticleSystemControl particleControl = transform.GetComponent<UIParticleSystemControl>();
			if (particleControl != null)
				particleControl.CloseAllUIParticle();
		}

		// Only the kNone path queues the login reward here; the faded paths check sign-in after
		// their animations finish.
		if (MainScenePanelMgr.Instance().type == MainScenePanelAnimType.kNone && UserInfoMgr.Instance().CanSignIn())
		{
			UIWindowManager.Instance().AddShowWindow(UIWindowID.EN_UIWID_LOGINREWARD_PANEL);
		}

		if (labVersion != null)
		{
			// Shows "v" followed by strIOSVersion, or blank text when that version is empty.
			if (!string.IsNullOrEmpty(SDKController.GetSingleton().strIOSVersion))
			{
				labVersion.text = "v" + SDKController.GetSingleton().strIOSVersion;
			}
			else
			{
				labVersion.text = string.Empty;
			}
		}

		if (btnGoldFinger != null)
		{
			btnGoldFinger.gameObject.SetActive(UserInfoMgr.Instance().bGoldFinger);
		}

		if (goCompany != null)
		{
			// Shown when either SDK flag is set.
			if (SDKController.GetSingleton().bEnable4399 || SDKController.GetSingleton().bEnableDorsaVik)
			{
				goCompany.SetActive(true);
			}
			else
			{
				goCompany.SetActive(false);
			}
		}
	}
	#endregion

	#region UIButton methord
	void OnClickBtnStart()
	{
		SoundManager.Instance().PlayAudio("effect_open_book");
		// The book animation starts before the level and menu panels are asked to fade in.
		BookOpenAnimStart();
		SelectLevelPanelMgr.Instance().ShowSelectLevelPanelWithAlphaAnim(null);
		MainMenuPanelMgr.Instance().ShowMainMenuPanelWithAlpha();
		SDKController.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickOpenBook);
	}

	void OnClickBtnGameCenter()
	{
		GameCenterMgr.Instance().ShowLeaderboardUI();
	}

	void OnClickShare()
	{
		SDKController.GetSingleton().OnIosShareInGame(LocalizationMgr.Instance().GetString("UI_ShareInGame"));
	}
	#endregion

	#region Event methord
	/// <summary>
	/// 点击书本动画播放完毕的回调
	/// </summary>
	private void OnBookAnimComplete()
	{
		// Sent when the book opening finishes, so this panel closes only after the animation
		// completes.
		UIWindowManager.Instance().CloseWindow(UIWindowID.EN_UIWID_MAINSCENE_PANEL);
	}
	#endregion

	#region other
	private void BookOpenAnimStart()
	{
		goMask.SetActive(true);
		btnStart.gameObject.SetActive(false);
		goBook.gameObject.SetActive(true);
		bookController.BookOpenAnimStart();
		// After 0.5 s the book moves to local (355, 3095) and scales to 1.05 × 0.75 over 1 s.
		goBook.transform.DOLocalMoveX(355, 1f).SetDelay(0.5f);
		goBook.transform.DOLocalMoveY(3095, 1f).SetDelay(0.5f);
		goBook.transform.DOScaleX(1.05f, 1f).SetDelay(0.5f);
		goBook.transform.DOScaleY(0.75f, 1f).SetDelay(0.5f);
		UIPanel panel = transform.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.depth = 1;
		}
		UIParticleSystemControl particleControl = transform.GetComponent<UIParticleSystemControl>();
		if (particleControl != null)
			particleControl.SetOrder();
	}

	/// <summary>
	/// 关闭书本动画完成
	/// </summary>
	private void OnBookCloseAnimComplete()
	{
		// Closes every panel that may be open over the book before the start button returns.
		UIWindowManager.Instance().CloseWindow(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL);
		UIWindowManager.Instance().CloseWindow(UIWindowID.EN_UIWID_MAINMENU_PANEL);
		UIWindowManager.Instance().CloseWindow(UIWindowID.EN_UIWID_SELECTHERO_PANEL);
		UIWindowManager.Instance().CloseWindow(UIWindowID.EN_UIWID_ACHIEVEMENT_PANEL);
		UIWindowManager.Instance().CloseWindow(UIWindowID.EN_UIWID_SHOP_PANEL);
		UIWindowManager.Instance().CloseWindow(UIWindowID.EN_UIWID_ALBUM_PANEL);

		btnStart.gameObject.SetActive(true);

		UIPanel panel = transform.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.depth = 1;
		}

		UIParticleSystemControl particleControl = transform.GetComponent<UIParticleSystemControl>();
		if (particleControl != null)
		{
			particleControl.SetOrder();
			particleControl.OpenAllUIParticle();
		}

		if (UserInfoMgr.Instance().CanSignIn())
		{
			UIWindowManager.Instance().AddShowWindow(UIWindowID.EN_UIWID_LOGINREWARD_PANEL);
		}
	}

	/// <summary>
	/// 闪光动画完成
	/// </summary>
	private void OnAplhaAnimComplete()
	{
		UIPanel panel = transform.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.depth = 1;
		}

		UIParticleSystemControl particleControl = transform.GetComponent<UIParticleSystemControl>();
		if (particleControl != null)
		{
			particleControl.SetOrder();
			particleControl.OpenAllUIParticle();
		}

		if (UserInfoMgr.Instance().CanSignIn())
		{
			UIWindowManager.Instance().AddShowWindow(UIWindowID.EN_UIWID_LOGINREWARD_PANEL);
		}
	}
	#endregion


	private void OnClickMusic()
	{
		// Passes the inverse of the toggle, matching how InitData set it.
		SoundManager.Instance().SetBackgroundOnOrOff(!togMusic.value);
	}

	private void OnClickEffect()
	{
		SoundManager.Instance().SetEffieOnOrOff(!togEffect.value);
	}

	void OnClickBtnGoldFinger(GameObject go)
	{
		UIWindowManager.Instance().AddShowWindow(UIWindowID.EN_UIWID_GOLDFINGER_PANEL);
	}
}
