/*
 * Drives the in-battle HUD: it turns touch presses into hero commands and prop use, and it redraws
 * health, score, stars, hero portrait, boss health, boss tips and a countdown when the game
 * broadcasts events through Messenger. Listeners are attached on enable and removed on disable,
 * behind one flag. Start draws the initial state once and, in instance mode, starts a one-second
 * countdown. A guide sequence can enlarge chosen buttons and light their effects. Pressing a lit
 * button, unless several were lit together, broadcasts the finish event that switches all the
 * effects off.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using GALNELOR;
using UnityEngine;

public class SystemBattleUIManager : BaseWindow
{
	public GameObject TopLeft;
	public GameObject TopRight;
	public GameObject LeftButton;
	public GameObject RightButton;
	public GameObject ChangeButton;
	public GameObject AttackButton;
	public GameObject JumpButton;
	public UIButton btnMegnet;
	public UIButton btnCover;
	public UIButton btnInvincle;
	public UILabel labCover;
	public UILabel labMegnet;
	public UILabel labInvincle;
	public GameObject PauseButton;
	public UILabel Score;
	public UISprite sprHeroHead;
	public List<GameObject> BloodList;
	public List<GameObject> StarList;
	public GameObject goStar;
	public UILabel labTimer;
	public List<UISprite> BossBloodList;
	public GameObject goBossBlood;
	public UILabel labBossTips;
	/// <summary>
	/// Seconds left in the instance countdown; each CountDown call lowers it by one.
	/// </summary>
	private float _fCurrTime;
	/// <summary>
	/// Held state of each direction button, kept separately so the move value can be computed from
	/// both.
	/// </summary>
	private bool _IsLeftMovePress;
	private bool _IsRightMovePress;
	private bool _bInitListener;
	public GameObject goEffectRightButton;
	public GameObject goEffectAttackButton;
	public GameObject goEffectJumpButton;
	public GameObject goEffectChangeButton;
	/// <summary>
	/// True when the last guide lit more than one button; a press then does not end the guide by
	/// itself.
	/// </summary>
	private bool bComboButtonClick;
	private void OnEnable()
	{
		this.AddListener();
	}
	private void Start()
	{
		this.RefreshBlood();
		this.RefreshScore();
		this.RefreshHeroHead();
		this.RefreshStar();
		this.RefreshPropButton();
		// Change button visibility follows the battle data flag, and EnableChangeHero can toggle
		// it later.
		this.ChangeButton.SetActive(ISingleton<SystemBattleDataManager>.Instance().EnableChangeBtn);
		this.labTimer.gameObject.SetActive(false);
		if (ISingleton<GameControl>.Instance().bInstance)
		{
			// In instance mode the time limit comes from the instance's strParam; int.Parse throws
			// if that is not an integer string.
			this._fCurrTime = int.Parse(ISingleton<InstanceConfigMgr>.Instance().GetInstanceByItemID(ISingleton<GameControl>.Instance().SceneData.id).strParam);
			this.StartTimer();
		}
	}
	private void OnDisable()
	{
		this.RemoveListener();
	}
	/// <summary>
	/// Eight buttons share OnPressEvent, which tells them apart by the GameObject it receives; the
	/// Messenger handlers are the refresh routines. RemoveListener must undo exactly the same set.
	/// </summary>
	private void AddListener()
	{
		if (this._bInitListener)
		{
			return;
		}
		this._bInitListener = true;
		UIEventListener.Get(this.JumpButton).onPress += this.OnPressEvent;
		UIEventListener.Get(this.AttackButton).onPress += this.OnPressEvent;
		UIEventListener.Get(this.LeftButton).onPress += this.OnPressEvent;
		UIEventListener.Get(this.RightButton).onPress += this.OnPressEvent;
		UIEventListener.Get(this.ChangeButton).onPress += this.OnPressEvent;
		UIEventListener.Get(this.PauseButton).onPress += this.OnPressEvent;
		UIEventListener.Get(this.btnMegnet.gameObject).onPress += this.OnPressEvent;
		UIEventListener.Get(this.btnInvincle.gameObject).onPress += this.OnPressEvent;
		Messenger.AddListener(this.RefreshBlood, UIEventType.EN_UI_SUBBLOOD);
		Messenger.AddListener(this.RefreshScore, UIEventType.EN_UI_REFRESHSCORE);
		Messenger.AddListener(this.RefreshPropButton, UIEventType.EN_UI_REFREASH_PROP);
		Messenger.AddListener(this.RefreshStar, UIEventType.EM_UI_ADDSTAR);
		Messenger.AddListener(this.RefreshHeroHead, UIEventType.EN_UI_CHANGE_HERO);
		Messenger.AddListener<bool>(this.EnableChangeHero, UIEventType.EN_UI_ENABLE_CHANGE_HERO);
		Messenger.AddListener<EnemyBossTrigger, int>(this.RefreshBossBlood, SystemEventType.EN_ON_BOSS_TRIGGER);
		Messenger.AddListener<string, float>(this.RefreshBossTips, UIEventType.EN_UI_BOSS_TIPS);
		Messenger.AddListener<ShowOrHideBattleUIType>(this.ShowOrHideBattleUI, UIEventType.EN_UI_BATTLE_SHOW_OR_HIDE);
		Messenger.AddListener<BattleButtonType[]>(this.PlayGuideBattleUI, UIEventType.EN_UI_BATTLE_PLAY_GUIDE_ANIM);
		Messenger.AddListener(this.OnGuideFinished, UIEventType.EN_UI_BATTLE_PLAY_GUIDE_ANIM_FINISH);
	}
	private void RemoveListener()
	{
		if (!this._bInitListener)
		{
			return;
		}
		this._bInitListener = false;
		UIEventListener.Get(this.JumpButton).onPress -= this.OnPressEvent;
		UIEventListener.Get(this.AttackButton).onPress -= this.OnPressEvent;
		UIEventListener.Get(this.LeftButton).onPress -= this.OnPressEvent;
		UIEventListener.Get(this.RightButton).onPress -= this.OnPressEvent;
		UIEventListener.Get(this.ChangeButton).onPress -= this.OnPressEvent;
		UIEventListener.Get(this.PauseButton).onPress -= this.OnPressEvent;
		UIEventListener.Get(this.btnMegnet.gameObject).onPress -= this.OnPressEvent;
		UIEventListener.Get(this.btnInvincle.gameObject).onPress -= this.OnPressEvent;
		Messenger.RemoveListener(this.RefreshBlood, UIEventType.EN_UI_SUBBLOOD);
		Messenger.RemoveListener(this.RefreshScore, UIEventType.EN_UI_REFRESHSCORE);
		Messenger.RemoveListener(this.RefreshPropButton, UIEventType.EN_UI_REFREASH_PROP);
		Messenger.RemoveListener(this.RefreshStar, UIEventType.EM_UI_ADDSTAR);
		Messenger.RemoveListener(this.RefreshHeroHead, UIEventType.EN_UI_CHANGE_HERO);
		Messenger.RemoveListener<bool>(this.EnableChangeHero, UIEventType.EN_UI_ENABLE_CHANGE_HERO);
		Messenger.RemoveListener<EnemyBossTrigger, int>(this.RefreshBossBlood, SystemEventType.EN_ON_BOSS_TRIGGER);
		Messenger.RemoveListener<string, float>(this.RefreshBossTips, UIEventType.EN_UI_BOSS_TIPS);
		Messenger.RemoveListener<ShowOrHideBattleUIType>(this.ShowOrHideBattleUI, UIEventType.EN_UI_BATTLE_SHOW_OR_HIDE);
		Messenger.RemoveListener<BattleButtonType[]>(this.PlayGuideBattleUI, UIEventType.EN_UI_BATTLE_PLAY_GUIDE_ANIM);
		Messenger.RemoveListener(this.OnGuideFinished, UIEventType.EN_UI_BATTLE_PLAY_GUIDE_ANIM_FINISH);
	}
	private void RefreshPropButton()
	{
		// Prop ids map to controls here: 2 feeds the magnet label and button, 4 the invincible
		// ones and 1 the cover ones. Each button is disabled when its count is 0.
		int nMagnetNum = ISingleton<UserInfoMgr>.Instance().GetPropInfo(2).nNum;
		int nInvincibleNum = ISingleton<UserInfoMgr>.Instance().GetPropInfo(4).nNum;
		int nCoverNum = ISingleton<UserInfoMgr>.Instance().GetPropInfo(1).nNum;
		this.labCover.text = nCoverNum.ToString();
		this.labMegnet.text = nMagnetNum.ToString();
		this.labInvincle.text = nInvincibleNum.ToString();
		this.btnCover.isEnabled = (nCoverNum > 0);
		this.btnMegnet.isEnabled = (nMagnetNum > 0);
		this.btnInvincle.isEnabled = (nInvincibleNum > 0);
	}
	/// <summary>
	/// Hides every guide effect that is showing. It runs on the guide-finish broadcast, which
	/// OnPressEvent in this class also sends.
	/// </summary>
	private void OnGuideFinished()
	{
		if (this.goEffectAttackButton.activeSelf)
		{
			this.goEffectAttackButton.SetActive(false);
		}
		if (this.goEffectRightButton.activeSelf)
		{
			this.goEffectRightButton.SetActive(false);
		}
		if (this.goEffectJumpButton.activeSelf)
		{
			this.goEffectJumpButton.SetActive(false);
		}
		if (this.goEffectChangeButton.activeSelf)
		{
			this.goEffectChangeButton.SetActive(false);
		}
	}
	/// <summary>
	/// Presses act on the way down; releasing jump only sends the jump-end events, releasing a
	/// direction stops the run.
	/// </summary>
	private void OnPressEvent(GameObject obj, bool isPress)
	{
		// The hero runs while a direction is held: right minus left.
		if (obj == this.LeftButton || obj == this.RightButton)
		{
			// Only the pressed button's flag takes the new state. For example, holding right and
			// then pressing left gives 1 - 1 = 0, and releasing left returns the move to 1.
			this._IsLeftMovePress = (obj == this.LeftButton) ? isPress : this._IsLeftMovePress;
			this._IsRightMovePress = (obj == this.RightButton) ? isPress : this._IsRightMovePress;
			ISingleton<GameDataManager>.Instance().Hero.Player.SetHorizontalMove((this._IsRightMovePress ? 1f : 0f) - (this._IsLeftMovePress ? 1f : 0f));
		}
		// Actions fire on press down; on release, only jump and the direction buttons react.
		if (isPress)
		{
			if (obj == this.AttackButton)
			{
				ISingleton<GameDataManager>.Instance().StartAttack();
				Messenger.Broadcast<BattleButtonType>(UIEventType.EN_UI_BATTLE_BUTTON, BattleButtonType.Attack);
				// A lit guide effect on this button ends the guide when the button is pressed,
				// unless the guide lit several buttons at once.
				if (this.goEffectAttackButton.activeSelf && !this.bComboButtonClick)
				{
					Messenger.Broadcast(UIEventType.EN_UI_BATTLE_PLAY_GUIDE_ANIM_FINISH);
				}
			}
			if (obj == this.ChangeButton && ISingleton<SystemBattleDataManager>.Instance().EnableChangeBtn)
			{
				// Pressing change does nothing while the battle data flag disables it, even if the
				// button is visible.
				ISingleton<GameDataManager>.Instance().ChangeMyHero();
				this.RefreshHeroHead();
				Messenger.Broadcast<BattleButtonType>(UIEventType.EN_UI_BATTLE_BUTTON, BattleButtonType.Change);
				if (this.goEffectChangeButton.activeSelf && !this.bComboButtonClick)
				{
					Messenger.Broadcast(UIEventType.EN_UI_BATTLE_PLAY_GUIDE_ANIM_FINISH);
				}
			}
			if (obj == this.JumpButton)
			{
				ISingleton<GameDataManager>.Instance().Hero.Player.JumpStart();
				Messenger.Broadcast<BattleButtonType>(UIEventType.EN_UI_BATTLE_BUTTON, BattleButtonType.Jump);
				// Hero model id 1005 also broadcasts EN_FLY_START when it jumps.
				if (ISingleton<GameDataManager>.Instance().Hero.Model.Id == 1005)
				{
					Messenger.Broadcast(SystemEventType.EN_FLY_START);
				}
				if (this.goEffectJumpButton.activeSelf && !this.bComboButtonClick)
				{
					Messenger.Broadcast(UIEventType.EN_UI_BATTLE_PLAY_GUIDE_ANIM_FINISH);
				}
			}
			if (obj == this.PauseButton)
			{
				ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_PAUSE_PANEL, 0, false, true);
			}
			// Right is the only direction with a guide effect, so its guide check sits here,
			// outside the movement block.
			if (obj == this.RightButton && this.goEffectRightButton.activeSelf && !this.bComboButtonClick)
			{
				Messenger.Broadcast(UIEventType.EN_UI_BATTLE_PLAY_GUIDE_ANIM_FINISH);
			}
			if (obj == this.btnMegnet.gameObject)
			{
				// The stored count is lowered directly, and the labels and enabled states are
				// redrawn before the skill manager and the hero apply the prop.
				ISingleton<UserInfoMgr>.Instance().GetPropInfo(2).nNum--;
				this.RefreshPropButton();
				MonoSingleton<HeroSpecialSkillMgr>.GetSingleton().OnCheckUsingProp(PropType.kMagnet);
				ISingleton<GameDataManager>.Instance().Hero.OnUseMagnetProp();
			}
			if (obj == this.btnInvincle.gameObject)
			{
				ISingleton<UserInfoMgr>.Instance().GetPropInfo(4).nNum--;
				this.RefreshPropButton();
				MonoSingleton<HeroSpecialSkillMgr>.GetSingleton().OnCheckUsingProp(PropType.kInvincible);
				ISingleton<GameDataManager>.Instance().Hero.OnUseInvincibleProp();
			}
		}
		else
		{
			if (obj == this.JumpButton)
			{
				// Jump end is broadcast in both its argument-less form and its bool form.
				Messenger.Broadcast(UIEventType.EN_UI_JUMP_END);
				Messenger.Broadcast<bool>(UIEventType.EN_UI_JUMP_END, true);
			}
		}
	}
	private void RefreshScore()
	{
		// Counts up from the number currently shown, so Score.text must parse as an int. The label
		// also swells to 1.5 and shrinks back over 0.4 s in total.
		StartCoroutine(this.ValueChangeTween(int.Parse(this.Score.text), ISingleton<GameDataManager>.Instance().GetScore(), 0.5f, this.Score));
		this.Score.transform.DOScale(1.5f, 0.2f).OnComplete(delegate
		{
			this.Score.transform.DOScale(1f, 0.2f);
		});
	}
	private void RefreshBlood()
	{
		// The first blood entries are shown and the rest hidden. For example, blood 2 with three
		// icons shows icons 0 and 1; blood above the list size shows them all.
		int blood = ISingleton<GameDataManager>.Instance().GetBlood();
		for (int i = 0; i < this.BloodList.Count; i++)
		{
			if (i < blood)
			{
				this.BloodList[i].SetActive(true);
			}
			else
			{
				this.BloodList[i].SetActive(false);
			}
		}
	}
	private void RefreshStar()
	{
		int star = ISingleton<GameDataManager>.Instance().Star;
		for (int i = 0; i < this.StarList.Count; i++)
		{
			// Stars already visible are left alone, so only newly gained ones pop in from zero
			// scale after 0.4 s; stars beyond the count are hidden.
			if (i < star)
			{
				if (!this.StarList[i].activeSelf)
				{
					this.StarList[i].SetActive(true);
					this.StarList[i].transform.localScale = Vector3.zero;
					this.StarList[i].transform.DOScale(1f, 1f).SetEase(Ease.OutBack).SetDelay(0.4f);
				}
			}
			else
			{
				this.StarList[i].SetActive(false);
			}
		}
	}
	private void RefreshHeroHead()
	{
		int[] array = ISingleton<UserInfoMgr>.Instance().GetUsingHeroArray();
		// Levels 2001, 2002 and 2003 take the portrait from GetTrailHeroArray instead of the array
		// in use. MyHeroIndex must be in range for whichever array is used.
		if (ISingleton<UserInfoMgr>.Instance().CurrLevelID == 2001 || ISingleton<UserInfoMgr>.Instance().CurrLevelID == 2002 || ISingleton<UserInfoMgr>.Instance().CurrLevelID == 2003)
		{
			array = ISingleton<UserInfoMgr>.Instance().GetTrailHeroArray();
		}
		this.sprHeroHead.spriteName = "hero_" + array[ISingleton<GameDataManager>.Instance().MyHeroIndex];
	}
	private void EnableChangeHero(bool bActive)
	{
		this.ChangeButton.SetActive(bActive);
	}
	private void StartTimer()
	{
		this.labTimer.gameObject.SetActive(true);
		// Repeats every second with no initial delay, so the first tick runs at once; a limit of
		// 60 shows 59 immediately.
		InvokeRepeating("CountDown", 0f, 1f);
	}
	private void CountDown()
	{
		this._fCurrTime -= 1f;
		this.labTimer.text = this._fCurrTime.ToString();
		// Stops repeating at zero or below and broadcasts completion once.
		if (this._fCurrTime <= 0f)
		{
			CancelInvoke("CountDown");
			Messenger.Broadcast(UIEventType.EN_UI_COUNT_DOWN_COMPLETE);
		}
	}
	/// <summary>
	/// Steps the label toward nEndValue in increments sized for 0.01 s waits over fTotalTime; from
	/// 100 to 200 over 0.5 s, the step is 100 / 50 = 2. It only counts upward: if nEndValue is not
	/// above the start, the loop is skipped and the label jumps straight to the end value.
	/// </summary>
	private IEnumerator ValueChangeTween(int nStartValue, int nEndValue, float fTotalTime, UILabel label)
	{
		float fTime = 0.01f;
		float fDeltaValue = (nEndValue - nStartValue) / (fTotalTime / fTime);
		float fCurrValue = nStartValue;
		while (fCurrValue < nEndValue)
		{
			label.text = ((int)fCurrValue).ToString();
			fCurrValue += fDeltaValue;
			yield return new WaitForSeconds(fTime);
		}
		// Sets the exact end value, since the steps round down and can stop short of it.
		label.text = nEndValue.ToString();
	}
	public void RefreshBossBlood(EnemyBossTrigger ebt, int nBlood)
	{
		// None and Hit show the boss bar in place of the stars; any other trigger brings the stars
		// back.
		if (ebt == EnemyBossTrigger.None || ebt == EnemyBossTrigger.Hit)
		{
			this.goBossBlood.SetActive(true);
			this.goStar.SetActive(false);
		}
		else
		{
			this.goBossBlood.SetActive(false);
			this.goStar.SetActive(true);
		}
		for (int i = 0; i < this.BossBloodList.Count; i++)
		{
			// Pips with an index below nBlood stay visible, so a value of 0 hides them all.
			this.BossBloodList[i].gameObject.SetActive(i < nBlood);
		}
	}
	public void RefreshBossTips(string strTips, float fRecoverTime)
	{
		if (string.IsNullOrEmpty(strTips))
		{
			this.labBossTips.gameObject.SetActive(false);
		}
		else
		{
			this.labBossTips.gameObject.SetActive(true);
			this.labBossTips.text = strTips;
		}
		// Cancels any earlier pending hide so an old timer cannot clear a newer tip. A zero or
		// negative time keeps the tip shown until another call.
		CancelInvoke("Attenuation");
		if (fRecoverTime > 0f)
		{
			Invoke("Attenuation", fRecoverTime);
		}
	}
	/// <summary>
	/// Hides the boss tip when the timer set in RefreshBossTips fires.
	/// </summary>
	private void Attenuation()
	{
		this.labBossTips.gameObject.SetActive(false);
	}
	private void ShowOrHideBattleUI(ShowOrHideBattleUIType type)
	{
		// Each mode sets all seven areas, going from HideAll through direction, jump and attack to
		// ShowAll, the only mode that shows change. A value with no case leaves them untouched,
		// and the pause and prop buttons are never touched here.
		switch (type)
		{
		case ShowOrHideBattleUIType.HideAll:
			this.TopLeft.SetActive(false);
			this.TopRight.SetActive(false);
			this.LeftButton.SetActive(false);
			this.RightButton.SetActive(false);
			this.AttackButton.SetActive(false);
			this.JumpButton.SetActive(false);
			this.ChangeButton.SetActive(false);
			break;
		case ShowOrHideBattleUIType.HideAction:
			this.TopLeft.SetActive(true);
			this.TopRight.SetActive(true);
			this.LeftButton.SetActive(false);
			this.RightButton.SetActive(false);
			this.AttackButton.SetActive(false);
			this.JumpButton.SetActive(false);
			this.ChangeButton.SetActive(false);
			break;
		case ShowOrHideBattleUIType.Direction:
			this.TopLeft.SetActive(true);
			this.TopRight.SetActive(true);
			this.LeftButton.SetActive(true);
			this.RightButton.SetActive(true);
			this.AttackButton.SetActive(false);
			this.JumpButton.SetActive(false);
			this.ChangeButton.SetActive(false);
			break;
		case ShowOrHideBattleUIType.DirectionAndJump:
			this.TopLeft.SetActive(true);
			this.TopRight.SetActive(true);
			this.LeftButton.SetActive(true);
			this.RightButton.SetActive(true);
			this.AttackButton.SetActive(false);
			this.JumpButton.SetActive(true);
			this.ChangeButton.SetActive(false);
			break;
		case ShowOrHideBattleUIType.NoChange:
			this.TopLeft.SetActive(true);
			this.TopRight.SetActive(true);
			this.LeftButton.SetActive(true);
			this.RightButton.SetActive(true);
			this.AttackButton.SetActive(true);
			this.JumpButton.SetActive(true);
			this.ChangeButton.SetActive(false);
			break;
		case ShowOrHideBattleUIType.ShowAll:
			this.TopLeft.SetActive(true);
			this.TopRight.SetActive(true);
			this.LeftButton.SetActive(true);
			this.RightButton.SetActive(true);
			this.AttackButton.SetActive(true);
			this.JumpButton.SetActive(true);
			this.ChangeButton.SetActive(true);
			break;
		}
	}
	private void PlayGuideBattleUI(BattleButtonType[] types)
	{
		// Set before the animations start; a guide of two or more buttons counts as a combo.
		this.bComboButtonClick = (types.Length > 1);
		for (int i = 0; i < types.Length; i++)
		{
			switch (types[i])
			{
			case BattleButtonType.Attack:
				// Each listed button is reset to normal size and grown to 1.3 over 0.6 s. Its
				// effect is then switched off and on so it restarts, and the button shrinks back
				// over 0.4 s.
				this.AttackButton.transform.localScale = Vector2.one;
				this.AttackButton.transform.DOScale(1.3f, 0.6f).OnComplete(delegate
				{
					this.goEffectAttackButton.SetActive(false);
					this.goEffectAttackButton.SetActive(true);
					this.AttackButton.transform.DOScale(1f, 0.4f).OnComplete(delegate
					{
					});
				});
				break;
			case BattleButtonType.Change:
				this.ChangeButton.transform.localScale = Vector2.one;
				this.ChangeButton.transform.DOScale(1.3f, 0.6f).OnComplete(delegate
				{
					this.goEffectChangeButton.SetActive(false);
					this.goEffectChangeButton.SetActive(true);
					this.ChangeButton.transform.DOScale(1f, 0.4f).OnComplete(delegate
					{
					});
				});
				break;
			case BattleButtonType.Left:
				// Left has no effect object, so it only pulses.
				this.LeftButton.transform.localScale = Vector2.one;
				this.LeftButton.transform.DOScale(1.3f, 0.6f).OnComplete(delegate
				{
					this.LeftButton.transform.DOScale(1f, 0.4f);
				});
				break;
			case BattleButtonType.Right:
				this.RightButton.transform.localScale = Vector2.one;
				this.RightButton.transform.DOScale(1.3f, 0.6f).OnComplete(delegate
				{
					this.goEffectRightButton.SetActive(false);
					this.goEffectRightButton.SetActive(true);
					this.RightButton.transform.DOScale(1f, 0.4f).OnComplete(delegate
					{
					});
				});
				break;
			case BattleButtonType.Jump:
				this.JumpButton.transform.localScale = Vector2.one;
				this.JumpButton.transform.DOScale(1.3f, 0.6f).OnComplete(delegate
				{
					this.goEffectJumpButton.SetActive(false);
					this.goEffectJumpButton.SetActive(true);
					this.JumpButton.transform.DOScale(1f, 0.4f).OnComplete(delegate
					{
					});
				});
				break;
			}
		}
	}
}
