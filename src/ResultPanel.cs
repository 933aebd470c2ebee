/*
 * Shows the end-of-level result window. On a win it plays up to three chained star tweens, records
 * the best score and level stars, turns score into diamonds and unlocks album entries, chapters
 * and boss levels. On a loss it offers a paid revive, an ad revive, a restart or an exit. Each
 * OnEnable runs InitUI, then AddListener, then SetData, which reads the round's outcome from the
 * ResultPanelMgr and UserInfoMgr singletons. Restart and next level set a flag and start loading,
 * and the EN_GAME_DESTROY_COMPLETE message finishes the step in OnComplete after a one-second
 * wait.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ResultPanel : BaseWindow {
	public GameObject goWin;
	public GameObject goLose;

	public UILabel labScore;
	public UILabel labReward;

	public GameObject goNewResult;
	public UIButton btnNextLevel;
	public UIButton btnNextChapter;
	public UIButton btnBack;
	public UIButton btnShare;
	public UIButton btnResurgence;
	public UIButton btnRestart;
	public UIButton btnExit;
	public UIButton btnContinue;

	public TweenScale twStar_1;
	public TweenScale twStar_2;
	public TweenScale twStar_3;
	private int nStarTotalNum;       //该关卡的总星级数

	public GameObject goTable;
	public GameObject goFragmentItem;
	public UISprite sprFragmentIcon;
	public UILabel labFragmentName;
	public UILabel labFragmentNum;

	public GameObject goAlbum;
	public UISprite sprAlbum;
	public UILabel labAlbumNum;
	/// <summary>
	/// Indexed by chapter id minus one in CreateChestThing, so chapter 1 uses element 0 and every
	/// album chapter needs an atlas at that index.
	/// </summary>
	public List<UIAtlas> listAtlas;

	public GameObject goKey;
	public UISprite sprKey;
	public UILabel labKeyNum;
	public GameObject goDiamond;
	public UISprite sprDiamond;
	public UILabel labDiamondNum;
	public GameObject goPower;
	public UISprite sprPower;
	public UILabel labPowerNum;

	public UILabel labFragmentTips;
	public UILabel labAlbumTips;

	private EventDelegate _edClickBtnClose;
	/// <summary>
	/// Diamond totals from fragments and albums the player already has. CreateChestThing adds them
	/// to Diamond once after its loop and then sets them back to zero.
	/// </summary>
	private int _nFragmentToDiamondNum;
	private int _nAlbumToDiamondNum;

	/// <summary>
	/// Holds the spawned reward items. It stays null until CreateChestThing runs, so every reader
	/// checks for null first.
	/// </summary>
	private List<Transform> _listChestThing;
	/// <summary>
	/// Makes AddListener and RemoveListener run only once per enable/disable pair, so nothing is
	/// registered twice.
	/// </summary>
	private bool _bInitListener = false;
	/// <summary>
	/// Created once in Awake so that the same delegate instances can later be passed to
	/// EventDelegate.Remove.
	/// </summary>
	private EventDelegate _edTWStarFinish_1;
	private EventDelegate _edTWStarFinish_2;
	private EventDelegate _edTWStarFinish_3;

    /// <summary>
    /// Set by a button just before loading and read when the destroy-complete message arrives. If
    /// both are set, restart wins in OnComplete.
    /// </summary>
    private bool _bNeedRestart;
    private bool _bNeedNextLevel;

	private bool _bClickBtnContinue;    //是否點擊過了继续按钮
    public UILabel labScoreT;
    public UILabel labRewardT;
    public UILabel labNextLevel;
    public UILabel labNextChapter;
    public UILabel labBtnBack;
    public UILabel labBtnRevive;
    public UILabel labBtnRestart;
    public UILabel labBtnExit;

    public UISprite sprTitleVictory;
    public UISprite sprTitleFailed;
    public UISprite sprNewRecord;
    public UIButton btnAd;
    
    /// <summary>
    /// Awake runs before the first OnEnable, so the star delegates exist by the time AddListener
    /// subscribes them.
    /// </summary>
    private void Awake() {
		InitData();
	}

	/// <summary>
	/// AddListener must come before SetData: SetData calls PlayStar, and the star chain only
	/// continues through the onFinished callbacks wired in AddListener.
	/// </summary>
	private void OnEnable() {
		InitUI();
		AddListener();
		SetData();
	}

	/// <summary>
	/// Unsubscribing on every hide stops a hidden panel from reacting to buttons, tweens or
	/// messenger events.
	/// </summary>
	private void OnDisable() {
		RemoveListener();
        if (SDKController.GetSingleton().bEnableYomobAd)
        {
            TGSDKManager.Instance().ReportAdRejected("YOUR_AD_SCENE_ID");
        }
    }

    private void InitUI() {
        // Each opening starts with the continue button not yet tapped.
        _bClickBtnContinue = false;
        // Enabled vs. visible are separate. The button is disabled once bShowResultPanelAd is
        // true, which OnAdShowComplete sets after an ad revive.
        btnAd.isEnabled = true;
        if (UserInfoMgr.Instance().bShowResultPanelAd)
        {
            btnAd.isEnabled = false;
        }
        // The button is only visible when the SDK reports that an ad can be shown for this scene.
        if (Together.TGSDK.CouldShowAd("YOUR_AD_SCENE_ID"))
        {
            btnAd.gameObject.SetActive(true);
        }
        else
        {
            btnAd.gameObject.SetActive(false);
        }
        labScoreT.text = LocalizationMgr.Instance().GetString("ResultPanel_ScoreT");
        labRewardT.text = LocalizationMgr.Instance().GetString("ResultPanel_RewardT");
        // Only English gets the smaller reward title font.
        if (LocalizationMgr.Instance().GetLanguageType()==LanguageType.English)
        {
            labRewardT.fontSize = 25;
        }
        labNextLevel.text= LocalizationMgr.Instance().GetString("ResultPanel_NextLevel");
        labNextChapter.text = LocalizationMgr.Instance().GetString("ResultPanel_NextChapter");
        labBtnBack.text = LocalizationMgr.Instance().GetString("PausePanel_text1");
        labBtnRevive.text = LocalizationMgr.Instance().GetString("ResultPanel_Revive");
        labBtnRestart.text = LocalizationMgr.Instance().GetString("PausePanel_text2");
        labBtnExit.text = LocalizationMgr.Instance().GetString("PausePanel_text3");

        // Title images are sprite names looked up by localization key, so each language can point
        // at its own artwork.
        sprTitleVictory.spriteName = LocalizationMgr.Instance().GetString("ResultPanel_Victory");
        sprTitleFailed.spriteName = LocalizationMgr.Instance().GetString("ResultPanel_Failed");
        sprNewRecord.spriteName = LocalizationMgr.Instance().GetString("ResultPanel_NewRecord");
    }
    private void InitData() {
		_edTWStarFinish_1 = new EventDelegate(OnTWStarFinish_1);
		_edTWStarFinish_2 = new EventDelegate(OnTWStarFinish_2);
		_edTWStarFinish_3 = new EventDelegate(OnTWStarFinish_3);
	}

	private void AddListener() {
		if (_bInitListener) return;
		_bInitListener = true;

		UtilityFunction.AddButtonClickListener(btnNextLevel, OnClickBtnNextLevel, "effect_click_btn");
		UtilityFunction.AddButtonClickListener(btnNextChapter, OnClickBtnNextChapter, "effect_click_btn");
		UtilityFunction.AddButtonClickListener(btnBack, OnClickBtnExit, "effect_click_btn");
		UtilityFunction.AddButtonClickListener(btnShare, OnClickBtnShare, "effect_click_btn");
		UtilityFunction.AddButtonClickListener(btnResurgence, OnClickBtnResurgence, "effect_click_btn");
		UtilityFunction.AddButtonClickListener(btnRestart, OnClickBtnRestart, "effect_click_btn");
		UtilityFunction.AddButtonClickListener(btnExit, OnClickBtnExit, "effect_click_btn");
        UtilityFunction.AddButtonClickListener(btnAd, OnClickBtnAd, "effect_click_btn");

        // Each star's finish callback may start the next star, which forms the one-two-three
        // chain.
        EventDelegate.Add(twStar_1.onFinished, _edTWStarFinish_1);
		EventDelegate.Add(twStar_2.onFinished, _edTWStarFinish_2);
		EventDelegate.Add(twStar_3.onFinished, _edTWStarFinish_3);

		// This message is what lets a restart or next level continue after loading has destroyed
		// GameControl.
		Messenger.AddListener(OnGameDestroyComplete, SystemEventType.EN_GAME_DESTROY_COMPLETE);

		// The continue button is wired through UIEventListener directly rather than the helper, so
		// it gets no click sound and is removed with -=.
		UIEventListener.Get(btnContinue.gameObject).onClick += OnClickBtnContinue;
        Messenger.AddListener(OnAdShowComplete, SystemEventType.EN_ON_AD_SHOW_COMPLETE);
    }

	private void RemoveListener() {
		if (!_bInitListener) return;
		_bInitListener = false;

		UtilityFunction.RemoveButtonClickListener(btnNextLevel);
		UtilityFunction.RemoveButtonClickListener(btnNextChapter);
		UtilityFunction.RemoveButtonClickListener(btnBack);
		UtilityFunction.RemoveButtonClickListener(btnResurgence);
		UtilityFunction.RemoveButtonClickListener(btnRestart);
		UtilityFunction.RemoveButtonClickListener(btnExit);
		UtilityFunction.RemoveButtonClickListener(btnShare);
        UtilityFunction.RemoveButtonClickListener(btnAd);

        EventDelegate.Remove(twStar_1.onFinished, _edTWStarFinish_1);
		EventDelegate.Remove(twStar_2.onFinished, _edTWStarFinish_2);
		EventDelegate.Remove(twStar_3.onFinished, _edTWStarFinish_3);

		Messenger.RemoveListener(OnGameDestroyComplete, SystemEventType.EN_GAME_DESTROY_COMPLETE);
        Messenger.RemoveListener(OnAdShowComplete, SystemEventType.EN_ON_AD_SHOW_COMPLETE);
        UIEventListener.Get(btnContinue.gameObject).onClick -= OnClickBtnContinue;
    }

    /// <summary>
    /// Costs one power. The loading callback clears and destroys GameControl; the destroy-complete
    /// message then reaches OnComplete, which calls LoadNextLevel. Each path that leaves this panel
    /// sets Time.timeScale back to 1.
    /// </summary>
    private void OnClickBtnNextLevel(GameObject go) {
		if (ISingleton<UserInfoMgr>.Instance().Power <= 0) {
			ISingleton<BuyPowerPanelMgr>.Instance().ShowBuyPowerPanel();
			return;
		}
        Time.timeScale = 1;
		ISingleton<UserInfoMgr>.Instance().Power--;
        _bNeedNextLevel = true;

        ISingleton<LoadingPanelMgr>.Instance().StartLoading(SceneType.kBattle, () => {
            ISingleton<GameControl>.Instance().ClearData();
            ISingleton<GameControl>.Destroy();
        }, UIWindowID.EN_UIWID_BATTLE_PANEL, false, true);
    }

	/// <summary>
	/// Does nothing in the last chapter. If the next chapter is unlocked, it spends one power and
	/// loads like next level, and the callback moves CurrSelectChapterID forward after GameControl
	/// is destroyed. If the chapter is locked, it opens the unlock panel with that chapter's star
	/// and diamond cost. Example: in chapter 2 of 3 with chapter 3 locked, only the unlock panel
	/// opens. If there is no config, nothing happens.
	/// </summary>
	private void OnClickBtnNextChapter(GameObject go) {
		UserInfoMgr uim = ISingleton<UserInfoMgr>.Instance();
		if (uim.CurrSelectChapterID >= uim.MaxChapterID) return;

		if (uim.GetChapterState(uim.CurrSelectChapterID + 1)) {
			if (ISingleton<UserInfoMgr>.Instance().Power <= 0) {
				ISingleton<BuyPowerPanelMgr>.Instance().ShowBuyPowerPanel();
				return;
			}
            Time.timeScale = 1;
            ISingleton<UserInfoMgr>.Instance().Power--;
            _bNeedNextLevel = true;
            ISingleton<LoadingPanelMgr>.Instance().StartLoading(SceneType.kBattle, () => {
                ISingleton<GameControl>.Instance().ClearData();
                ISingleton<GameControl>.Destroy();
                uim.CurrSelectChapterID++;
            }, UIWindowID.EN_UIWID_BATTLE_PANEL, false, true);
        }
        else
        {
            ChapterConfig config = ISingleton<ChapterConfigMgr>.Instance().GetChapterConfigByCID(uim.CurrSelectChapterID + 1);
            if (config != null)
            {
                string strTip = LocalizationMgr.Instance().GetString("UnlockPanel_Content", config.strName);
                ISingleton<UnlockPanelMgr>.Instance().ShowUnlockPanel(config.nCID, strTip, config.nNeedStar, config.nNeedDiamond);
            }
		}
    }

	/// <summary>
	/// Needs both a positive diamond count and at least one of prop 3. If either is missing, the
	/// buy-diamond panel opens instead. Example: a prop count of 2 becomes 1 and is written back
	/// through SetPropInfo.
	/// </summary>
	private void OnClickBtnResurgence(GameObject go) {
		if (ISingleton<UserInfoMgr>.Instance().Diamond <= 0) {
			ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();
			return;
		}
        Time.timeScale = 1;
        // Prop id 3 is the item spent on revive; a count of zero opens the buy panel, and no revive.
        PropInfo pi = ISingleton<UserInfoMgr>.Instance().GetPropInfo(3);
		if (pi.nNum > 0) {
			pi.nNum--;
			ISingleton<UserInfoMgr>.Instance().SetPropInfo(3, pi);
		} else {
			ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();
			return;
		}

        HeroSpecialSkillMgr.GetSingleton().OnCheckUsingProp(PropType.kInvincible);

        SDKController.GetSingleton().LostDiamondDataEye("存档复活", 1, ISingleton<UserInfoMgr>.Instance().Diamond);
        // Resets GameControl before reviving, then restores 3 blood, hides this panel and brings
        // the battle window back without reloading the scene.
        ISingleton<GameControl>.Instance().Reset();
		ISingleton<GameDataManager>.Instance().Revive();
		ISingleton<GameDataManager>.Instance().AddBlood(3);

		gameObject.SetActive(false);
		ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_BATTLE_PANEL, true, false);
        SDKController.GetSingleton().LevelBeginDataEye();
    }

    private void OnClickBtnRestart(GameObject go) {
        if (ISingleton<UserInfoMgr>.Instance().Power <= 0) {
            ISingleton<BuyPowerPanelMgr>.Instance().ShowBuyPowerPanel();
            return;
        }

        Time.timeScale = 1;
        // Levels 2001, 2002 and 2003 restart without spending power. SetData skips score recording
        // for the same ids.
        if (ISingleton<UserInfoMgr>.Instance().CurrLevelID != 2001 &&
            ISingleton<UserInfoMgr>.Instance().CurrLevelID != 2002 &&
            ISingleton<UserInfoMgr>.Instance().CurrLevelID != 2003)
        {
            ISingleton<UserInfoMgr>.Instance().Power--;
        }
        SDKController.GetSingleton().LostPowerDataEye("重开", 1, ISingleton<UserInfoMgr>.Instance().Power);
        _bNeedRestart = true;
        // The flag must be set before loading starts, so that OnGameDestroyComplete knows to call
        // Restart.
        ISingleton<LoadingPanelMgr>.Instance().StartLoading(SceneType.kBattle, () => {
            ISingleton<GameControl>.Instance().ClearData();
            ISingleton<GameControl>.Destroy();
        }, UIWindowID.EN_UIWID_BATTLE_PANEL, false, true);
        SDKController.GetSingleton().LevelBeginDataEye();
    }

	/// <summary>
	/// Costs nothing. It tears down GameControl and returns to the main menu with the level select
	/// panel open. The back button uses this handler too.
	/// </summary>
	private void OnClickBtnExit(GameObject go) {
        Time.timeScale = 1;
        gameObject.SetActive(false);
		ISingleton<GameControl>.Instance().ClearData();
        ISingleton<GameControl>.Destroy();
	    ISingleton<MainMenuPanelMgr>.Instance().ShowMainMenuPanel();
		ISingleton<SelectLevelPanelMgr>.Instance().ShowSelectLevelPanelNoChapter();
	}

    private void OnClickBtnAd(GameObject go)
    {
        // Disabled at once so a second tap cannot request another ad. The ad result comes back
        // through EN_ON_AD_SHOW_COMPLETE to OnAdShowComplete.
        btnAd.isEnabled = false;
        if (SDKController.GetSingleton().bEnableYomobAd)
        {
            TGSDKManager.Instance().ShowAd("YOUR_AD_SCENE_ID");
        }
    }

	private void OnClickBtnShare(GameObject go) {
        SDKController.GetSingleton().OnIosShareInGame(LocalizationMgr.Instance().GetString("UI_ShareInGame"));
    }

	/// <summary>
	/// Fills the panel from the finished round. Win or lose is read from ResultPanelMgr.Win, and
	/// player progress is updated in UserInfoMgr as a side effect.
	/// </summary>
	private void SetData() {
		ResultPanelMgr rpm = ISingleton<ResultPanelMgr>.Instance();
		UserInfoMgr uim = ISingleton<UserInfoMgr>.Instance();

		if (rpm.Win) {
			goWin.SetActive(true);
			goLose.SetActive(false);
			int nCurrSelectChapterID = uim.CurrSelectChapterID;

			nStarTotalNum = ISingleton<SelectLevelConfigMgr>.Instance().GetLevelStarTotalNumber(nCurrSelectChapterID, uim.CurrLevelID);

            SDKController.GetSingleton().LevelCompleteDataEye();

            // Arranges the star sprites for the level's possible star total. The stars actually
            // earned come from ResultPanelMgr.Star in PlayStar.
            setStarActived(nStarTotalNum);

            if (uim.CurrLevelID != 2001 &&
                uim.CurrLevelID != 2002 &&
                uim.CurrLevelID != 2003) {
                //计算是否 最高记录,计算是否超越自己的最高记录
                if (rpm.Score>uim.GetBestScore(uim.CurrLevelID))
                {
                    goNewResult.SetActive(true);
                    uim.SetBestScore(uim.CurrLevelID, rpm.Score);
                }
                else
                {
                    goNewResult.SetActive(false);
                }

                // Stores the stars earned and adds the level's chest score to the running total
                // before the count-up animation starts from 0.
                uim.SetLevelData(uim.CurrLevelID, rpm.Star);

                ISingleton<GameDataManager>.Instance().AddScore(ISingleton<ChestNormalConfigMgr>.Instance().GetScoreByLevelID(uim.CurrLevelID));
                StartCoroutine(ValueChangeTween(0, ISingleton<GameDataManager>.Instance().GetScore(), 0.5f, labScore));
                // Integer division drops the remainder: a total of 2500 gives 2 diamonds, and 999
                // gives none.
                int nDiamond = ISingleton<GameDataManager>.Instance().GetScore() / 1000;
                labReward.text = nDiamond.ToString();
                uim.Diamond += nDiamond;
                SDKController.GetSingleton().GainDiamondDataEye("分数折算钻石", nDiamond, uim.Diamond);
            }

            List<GetInfo> listGI = new List<GetInfo>();

			int nCurrChapterID = 0;
			int nSubID = 0;
			// Both ids above zero mean an album entry was picked up this round. It is unlocked
			// only if it is still locked.
			ISingleton<GameDataManager>.Instance().GetAlbum(out nCurrChapterID, out nSubID);
			if (nCurrChapterID > 0 && nSubID > 0) {
				GetInfo gi = new GetInfo();
				gi.nNum = 1;
				gi.eType = GetPropType.kAlbum;
				gi.strParam = nCurrChapterID + "," + nSubID;

				bool bUnlock = ISingleton<UserInfoMgr>.Instance().GetAlbumState(nCurrChapterID, nSubID).bUnlock;
				if (!bUnlock) {
					ISingleton<UserInfoMgr>.Instance().SetAlbumState(nCurrChapterID, nSubID, true, false);
				}
			}
            PlayStar();
			ISingleton<SoundManager>.Instance().PlayAudio("effect_win");
			// Unlocks the next chapter once every level of the newest chapter is passed, that
			// chapter is not the last, and the total stars meet the next chapter's requirement.
			// Example: newest chapter 1, chapter 2 needs 30 stars, player has 32, so chapter 2
			// unlocks.
			if (uim.IsPassedAllLevelByCID(uim.NewChapterID) && uim.NewChapterID < uim.MaxChapterID
				&& uim.Star >= ISingleton<ChapterConfigMgr>.Instance().GetChapterNeedStarByCID(uim.NewChapterID + 1)) {
				uim.SetChapterState(uim.NewChapterID + 1, true);
			}
            btnNextChapter.gameObject.SetActive(false);
			btnNextLevel.gameObject.SetActive(false);
            // Every level id divisible by 5, except 0, marks a boss level as passed. Example: 2010
            // / 5 = 402, plus 200 gives boss id 602.
            if (uim.CurrLevelID / 5 > 0 && uim.CurrLevelID % 5 == 0) {
                uim.SetBossLevelState(uim.CurrLevelID / 5 + 200, true);
            }
            // Clearing the last level of the selected chapter moves the selection to the next
            // chapter, unless this is already the last one.
            if (uim.CurrLevelID == uim.MaxLevelIDByCurrCID && uim.CurrSelectChapterID < uim.MaxChapterID) {
                uim.CurrSelectChapterID++;
            }

            // Reported after the updates above, so the totals include this level.
            ISingleton<GameCenterMgr>.Instance().ReportLevelNum(uim.GetTotalLevelPassed(), null);
            ISingleton<GameCenterMgr>.Instance().ReportTotalScore(uim.GetTotalScore(), null);
        } else {
			ISingleton<SoundManager>.Instance().PlayAudio("effect_lose");
			goWin.SetActive(false);
			goLose.SetActive(true);

            if (SDKController.GetSingleton().bEnableYomobAd)
            {
                TGSDKManager.Instance().ShowAdScene("YOUR_AD_SCENE_ID");
            }
            // The lose branch records no score or stars. It only plays the sound, swaps the groups
            // and shows the ad scene.
            SDKController.GetSingleton().LevelFailDataEye("角色死亡");
		}
	}

    //设置星髁级
    void setStarActived(int nStarNumber)
    {
        switch (nStarNumber) {
            case 1: break;
            case 2:
                twStar_1.transform.localPosition = new Vector3(-90, 195, 0);
                twStar_1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 15));
                twStar_2.transform.localPosition = new Vector3(85, 195, 0);
                twStar_2.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 15));
                break;

            case 3:
                twStar_1.transform.localPosition = new Vector3(-130, 195, 0);
                twStar_1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 15));
                twStar_2.transform.localPosition = new Vector3(122, 195, 0);
                twStar_2.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 15));
                break;
            }
    }

	/// <summary>
	/// Star 2 starts only when more than one star was earned, and star 3 only when more than two.
	/// Example: with Star = 2, stars 1 and 2 play and star 3 stays hidden.
	/// </summary>
	private void OnTWStarFinish_1() {
		if (ISingleton<ResultPanelMgr>.Instance().Star <= 1) return;
		twStar_2.gameObject.SetActive(true);
		twStar_2.ResetToBeginning();
		twStar_2.PlayForward();
	}
	private void OnTWStarFinish_2() {
		if (ISingleton<ResultPanelMgr>.Instance().Star <= 2) return;
		twStar_3.gameObject.SetActive(true);
		twStar_3.ResetToBeginning();
		twStar_3.PlayForward();
	}
	private void OnTWStarFinish_3() {
	}

	/// <summary>
	/// All three stars are hidden first so stars from a previous opening do not linger. With Star
	/// at 0 or below, none are shown.
	/// </summary>
	private void PlayStar() {
		twStar_1.gameObject.SetActive(false);
		twStar_2.gameObject.SetActive(false);
		twStar_3.gameObject.SetActive(false);
		if (ISingleton<ResultPanelMgr>.Instance().Star <= 0) return;
		twStar_1.gameObject.SetActive(true);
		twStar_1.ResetToBeginning();
		twStar_1.PlayForward();
	}

	/// <summary>
	/// Runs as a coroutine on this panel, so hiding the panel stops it partway through the count.
	/// </summary>
	private IEnumerator ValueChangeTween(int nStartValue, int nEndValue, float fTotalTime, UILabel label) {
		float fTime = 0.01f;
		// Step count is fTotalTime / fTime, so the value rises by (end - start) / 50 per frame;
		// for a score of 2500 over 0.5 s that is 50 per step.
		float fDeltaValue = (nEndValue - nStartValue) / (fTotalTime / fTime);
		float fCurrValue = nStartValue;
		// Stops once the running value reaches the end; an end at or below the start shows the
		// end value at once.
		while (fCurrValue < nEndValue) {
			// The cast truncates: a running value of 49.9 shows as 49.
			label.text = ((int)fCurrValue).ToString();
			fCurrValue += fDeltaValue;
			yield return new WaitForSeconds(fTime);
		}
		label.text = nEndValue.ToString();
	}

	/// <summary>
	/// Ignores the message unless this panel asked for a restart or next level; exiting also
	/// destroys GameControl and must not trigger either.
	/// </summary>
	private void OnGameDestroyComplete() {
        if (!_bNeedRestart && !_bNeedNextLevel)
            return;
        StartCoroutine(OnComplete());
	}

    IEnumerator OnComplete() {
        // Clears the flag before acting so a later destroy message is ignored, then closes the
        // result window.
        yield return new WaitForSeconds(1);

        if (_bNeedRestart) {
            _bNeedRestart = false;
             ISingleton<GameControl>.Instance().Restart();
             ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_RESULT_PANEL, true);
        } else if (_bNeedNextLevel){
             _bNeedNextLevel = false;
             ISingleton<GameControl>.Instance().LoadNextLevel();
             ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_RESULT_PANEL, true);
		}
    }

    /// <summary>
    /// Works in two stages. A first tap while the reward items are still growing skips the
    /// animation and marks the button as tapped. The next tap, or the first tap once the last tween
    /// has set the flag, leaves for level select.
    /// </summary>
    private void OnClickBtnContinue(GameObject go) {
		if (_bClickBtnContinue) {
            Time.timeScale = 1;
            gameObject.SetActive(false);
			ISingleton<GameControl>.Instance().ClearData();
            ISingleton<GameControl>.Destroy();
            ISingleton<SelectLevelPanelMgr>.Instance().ShowSelectLevelPanelNoChapter();
			ISingleton<MainMenuPanelMgr>.Instance().ShowMainMenuPanel();
		} else {
			_bClickBtnContinue = true;
			for (int i = 0; _listChestThing != null && i < _listChestThing.Count; i++) {
				// Snapping to 0.5 matches the tween target, so skipping gives the same final
				// layout as waiting.
				_listChestThing[i].localScale = new Vector3(0.5f, 0.5f, 0.5f);
				_listChestThing[i].DOKill();
			}
		}
	}

	private void ShowGetPanel() {
		// Opens a chest of the type ResultPanelMgr holds for this round.
		ISingleton<UserInfoMgr>.Instance().OpenChest(ISingleton<ResultPanelMgr>.Instance().ChestType);
	}

	///创建宝箱所获得的东西
	private void CreateChestThing() {
		// Adds diamonds for Score / 1000 (3200 gives 3), then spawns one clone under goTable for
		// each reward and applies that reward to the player.
		List<GetInfo> listGI = ISingleton<UserInfoMgr>.Instance().GetOpenChestThingsList(ISingleton<ResultPanelMgr>.Instance().ChestType);
		int nDiamond = ISingleton<ResultPanelMgr>.Instance().Score / 1000;
		if (nDiamond > 0) {
			GetInfo gi = new GetInfo();
			gi.eType = GetPropType.kDiamond;
			gi.nNum = nDiamond;
			listGI.Add(gi);
		}

		_listChestThing = new List<Transform>();
		if (listGI == null || listGI.Count == 0) return;

		for (int i = 0; i < listGI.Count; i++) {
			GetInfo gi = listGI[i];
			switch (gi.eType) {
			case GetPropType.kFragment:
				int nHeroID = 0;
				int.TryParse(gi.strParam, out nHeroID);

				// A hero id that fails to parse stays 0, and that fragment is skipped with no item
				// spawned.
				if (nHeroID <= 0) break;
				SelectHeroConfig shc = ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigByHeroID(nHeroID);
				sprFragmentIcon.spriteName = shc.strHeroIcon;
				labFragmentName.text = shc.strHeroName;
				labFragmentNum.text = LocalizationMgr.Instance().GetString("GetPanel_FragmentNum", gi.nNum);
				HeroOwnInfo hoi = ISingleton<UserInfoMgr>.Instance().GetHeroOwnInfo(nHeroID);

                // Heroes 1001 to 1003 never convert. Any other hero the player already owns turns
                // its fragments into diamonds: at a rate of 5, 4 fragments give 20.
                bool bReserveHero = hoi.nHeroID == 1001 ||
                    hoi.nHeroID == 1002 ||
                    hoi.nHeroID == 1003;

				if (!bReserveHero && hoi.bGet) {
					_nFragmentToDiamondNum += gi.nNum * ISingleton<UserInfoMgr>.Instance().FragmentToDiamond;
				}
				ISingleton<UserInfoMgr>.Instance().SetHeroOwnInfo(nHeroID, hoi);
			
				GameObject goFragment = NGUITools.AddChild(goTable, goFragmentItem);
				goFragment.SetActive(true);
				_listChestThing.Add(goFragment.transform);
				break;
			case GetPropType.kAlbum:
				string[] strParam = gi.strParam.Split(','); //图片格式为 章节+,+章节内的子ID
				// The album parameter must split into exactly two parts. Example: "2,3" uses
				// listAtlas[1] and the sprite Album2_3.
				if (strParam.Length != 2) break;

				int nCurrChapterID = 0;
				int nCurrSubID = 0;
				int.TryParse(strParam[0], out nCurrChapterID);
				int.TryParse(strParam[1], out nCurrSubID);

				sprAlbum.atlas = listAtlas[nCurrChapterID - 1];
				sprAlbum.spriteName = "Album" + nCurrChapterID + "_" + nCurrSubID;
				labAlbumNum.text = LocalizationMgr.Instance().GetString("GetPanel_AlbumNum", gi.nNum);

				// An album entry the player already has converts to diamonds; otherwise it is
				// unlocked.
				bool bUnlock = ISingleton<UserInfoMgr>.Instance().GetAlbumState(nCurrChapterID, nCurrSubID).bUnlock;
				if (bUnlock) {
					_nAlbumToDiamondNum += gi.nNum * ISingleton<UserInfoMgr>.Instance().AlbumToDiamond;
				} else {
					ISingleton<UserInfoMgr>.Instance().SetAlbumState(nCurrChapterID, nCurrSubID, true, false);
				}

				GameObject goAlbum = NGUITools.AddChild(goTable, this.goAlbum);
				goAlbum.SetActive(true);
				_listChestThing.Add(goAlbum.transform);
				break;
			case GetPropType.kKey:
				labKeyNum.text = LocalizationMgr.Instance().GetString("GetPanel_KeyNum", gi.nNum);
				ISingleton<UserInfoMgr>.Instance().Key += gi.nNum;

				GameObject goKey = NGUITools.AddChild(goTable, this.goKey);
				goKey.SetActive(true);
				_listChestThing.Add(goKey.transform);
				break;
			case GetPropType.kDiamond:
				labDiamondNum.text = LocalizationMgr.Instance().GetString("GetPanel_DiamondNum", gi.nNum);
				ISingleton<UserInfoMgr>.Instance().Diamond += gi.nNum;

				GameObject goDiamond = NGUITools.AddChild(goTable, this.goDiamond);
				goDiamond.SetActive(true);
				_listChestThing.Add(goDiamond.transform);
				break;
			case GetPropType.kPower:
				labPowerNum.text = LocalizationMgr.Instance().GetString("GetPanel_PowerNum", gi.nNum);
				ISingleton<UserInfoMgr>.Instance().Power += gi.nNum;

				GameObject goPower = NGUITools.AddChild(goTable, this.goPower);
				goPower.SetActive(true);
				_listChestThing.Add(goPower.transform);
				break;
			case GetPropType.kNone:
				break;
			default:
				break;
			}
		}
		// The tip labels show only when their total is above zero. The totals are added to Diamond
		// once after the loop and then reset so the next call starts from zero.
		labFragmentTips.gameObject.SetActive(_nFragmentToDiamondNum > 0);
		labFragmentTips.text = LocalizationMgr.Instance().GetString("GetPanel_FragmentTips", _nFragmentToDiamondNum);
		labAlbumTips.gameObject.SetActive(_nAlbumToDiamondNum > 0);
		labAlbumTips.text = LocalizationMgr.Instance().GetString("GetPanel_AlbumTips", _nAlbumToDiamondNum);
		if (_nFragmentToDiamondNum + _nAlbumToDiamondNum > 0) {
			ISingleton<UserInfoMgr>.Instance().Diamond += _nFragmentToDiamondNum + _nAlbumToDiamondNum;
		}
		_nFragmentToDiamondNum = 0;
		_nAlbumToDiamondNum = 0;

		PlayChestThingTween();
	}

	/// <summary>
	/// Each item starts at scale zero and grows to 0.5 over 0.5 s, delayed by i × 0.5 s: three
	/// items start at 0, 0.5 and 1.0 s. Only the last item's completion sets _bClickBtnContinue.
	/// </summary>
	private void PlayChestThingTween() {
		if (_listChestThing == null || _listChestThing.Count <= 0) return;

		for (int i = 0; i < _listChestThing.Count; i++) {
			_listChestThing[i].localScale = new Vector3(0, 0, 0);
			if (i == _listChestThing.Count - 1) {
				_listChestThing[i].DOScale(0.5f, 0.5f).SetDelay(i * 0.5f).SetEase(Ease.OutBack).OnComplete(delegate {
					_bClickBtnContinue = true;
				});
			} else {
				_listChestThing[i].DOScale(0.5f, 0.5f).SetDelay(i * 0.5f).SetEase(Ease.OutBack);
			}
		}
    }

    /// <summary>
    /// A free revive after a watched ad: the same steps as the paid revive, but with no prop or
    /// diamond check. Setting bShowResultPanelAd makes InitUI disable the ad button on later
    /// openings.
    /// </summary>
    void OnAdShowComplete() {
        Time.timeScale = 1;
        SDKController.GetSingleton().LostDiamondDataEye("免费复活", 1, ISingleton<UserInfoMgr>.Instance().Diamond);
        ISingleton<GameControl>.Instance().Reset();
        ISingleton<GameDataManager>.Instance().Revive();
        ISingleton<GameDataManager>.Instance().AddBlood(3);

        gameObject.SetActive(false);
        ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_BATTLE_PANEL, true, false);
        SDKController.GetSingleton().LevelBeginDataEye();
        ISingleton<UserInfoMgr>.Instance().bShowResultPanelAd = true;

    }
}
