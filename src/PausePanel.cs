using System.Collections;
using UnityEngine;

/// <summary>
/// The battle's pause window (the HUD's pause button): the battle stands still while it is open.
/// Continue plays on; restart plays the level again for one power, as the result window's restart;
/// exit leaves the level, and drops its battle window, for the level map, as the result window's exit.
/// </summary>
public class PausePanel : BaseWindow
{
	public UILabel labTitle;
	public UIButton btnContinue;
	public UIButton btnRestart;
	public UIButton btnExit;
	public UILabel labContinue;
	public UILabel labRestart;
	public UILabel labExit;

	private bool _bInitListener = false;
	private bool _bNeedRestart;

	void OnEnable()
	{
		labTitle.text = LocalizationMgr.Instance().GetString("PausePanel_title");
		labContinue.text = LocalizationMgr.Instance().GetString("PausePanel_text1");
		labRestart.text = LocalizationMgr.Instance().GetString("PausePanel_text2");
		labExit.text = LocalizationMgr.Instance().GetString("PausePanel_text3");
		Time.timeScale = 0;
		ISingleton<GameDataManager>.Instance().IsPauseGame = true;
		AddListener();
	}

	void OnDisable()
	{
		RemoveListener();
	}

	private void AddListener()
	{
		if (_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		UtilityFunction.AddButtonClickListener(btnContinue, OnClickBtnContinue);
		UtilityFunction.AddButtonClickListener(btnRestart, OnClickBtnRestart);
		UtilityFunction.AddButtonClickListener(btnExit, OnClickBtnExit);
		Messenger.AddListener(OnGameDestroyComplete, SystemEventType.EN_GAME_DESTROY_COMPLETE);
	}

	private void RemoveListener()
	{
		if (!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		UtilityFunction.RemoveButtonClickListener(btnContinue);
		UtilityFunction.RemoveButtonClickListener(btnRestart);
		UtilityFunction.RemoveButtonClickListener(btnExit);
		Messenger.RemoveListener(OnGameDestroyComplete, SystemEventType.EN_GAME_DESTROY_COMPLETE);
	}

	private void OnClickBtnContinue(GameObject go)
	{
		SDKController.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickPausePanelContinue);
		Time.timeScale = 1;
		ISingleton<GameDataManager>.Instance().IsPauseGame = false;
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_PAUSE_PANEL);
	}

	/// <summary>
	/// A trial level (2001 to 2003) is played again for free.
	/// </summary>
	private void OnClickBtnRestart(GameObject go)
	{
		SDKController.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickPausePanelRestart);
		UserInfoMgr uim = ISingleton<UserInfoMgr>.Instance();
		if (uim.Power <= 0)
		{
			ISingleton<BuyPowerPanelMgr>.Instance().ShowBuyPowerPanel();
			return;
		}
		Time.timeScale = 1;
		if (uim.CurrLevelID != 2001 && uim.CurrLevelID != 2002 && uim.CurrLevelID != 2003)
		{
			uim.Power--;
		}
		_bNeedRestart = true;
		ISingleton<LoadingPanelMgr>.Instance().StartLoading(SceneType.kBattle, () => {
			ISingleton<GameControl>.Instance().ClearData();
			ISingleton<GameControl>.Destroy();
		}, UIWindowID.EN_UIWID_BATTLE_PANEL, false, true);
	}

	private void OnClickBtnExit(GameObject go)
	{
		SDKController.GetSingleton().CustomEventStatDE(CustomEventStatDEType.ClickPausePanelExitLevel);
		Time.timeScale = 1;
		gameObject.SetActive(false);
		ISingleton<GameControl>.Instance().ClearData();
		ISingleton<GameControl>.Destroy();
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_BATTLE_PANEL, true);
		ISingleton<MainMenuPanelMgr>.Instance().ShowMainMenuPanel();
		ISingleton<SelectLevelPanelMgr>.Instance().ShowSelectLevelPanelNoChapter();
	}

	/// <summary>
	/// The old level is gone (ClearData): the level loads again behind the loading window.
	/// </summary>
	private void OnGameDestroyComplete()
	{
		if (_bNeedRestart)
		{
			StartCoroutine(OnComplete());
		}
	}

	IEnumerator OnComplete()
	{
		yield return new WaitForSeconds(1);
		_bNeedRestart = false;
		ISingleton<GameControl>.Instance().Restart();
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_PAUSE_PANEL, true);
	}
}
