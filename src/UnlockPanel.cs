//using System.Runtime.Remoting.Messaging;
using UnityEngine;

/// <summary>
/// Asks the player to confirm unlocking a chapter for diamonds, using the data stored in
/// UnlockPanelMgr.
/// </summary>
public class UnlockPanel : BaseWindow
{
	public UIButton btnClose;
	public UIButton btnUnlock;
	public UILabel labContent;
	public UILabel labNeedStar;
	public UILabel labNeedDiamond;
	public UILabel labTitle;
	public UILabel labBtnUnlockTitle;

	/// <summary>
	/// Keeps the click handlers registered at most once between enable and disable.
	/// </summary>
	private bool _bInitListener = false;

	void Awake()
	{
		InitData();
	}

	private void InitData()
	{

	}

	void OnEnable()
	{
		InitUI();
		AddListener();
	}

	/// <summary>
	/// Start runs once per component, so the content, star and diamond labels reflect the manager
	/// data at first show. Later ShowUnlockPanel calls do not refresh them while this component
	/// lives.
	/// </summary>
	void Start()
	{
		UpdateUI();
	}

	void OnDisable()
	{
		RemoveListener();
	}

	private void InitUI()
	{
		// The label position is reset on every enable, so the English offset applied below does
		// not carry over after a language change.
		labBtnUnlockTitle.transform.localPosition = new Vector2(-52, -2);
		labTitle.text = ISingleton<LocalizationMgr>.Instance().GetString("UnlockPanel_Title");
		labBtnUnlockTitle.text = ISingleton<LocalizationMgr>.Instance().GetString("UnlockPanel_UnLock");

		if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.English)
		{
			labTitle.fontSize = 28;
			labBtnUnlockTitle.transform.localPosition = new Vector2(-67, -2);
		}
	}

	private void AddListener()
	{
		if (_bInitListener) return;
		_bInitListener = true;
 
		UtilityFunction.AddButtonClickListener(btnClose, OnClickClose, UISoundType.keyValue.effect_click_btn.ToString());
		UtilityFunction.AddButtonClickListener(btnUnlock, OnClickUnlock, UISoundType.keyValue.effect_click_btn.ToString());
	}

	private void RemoveListener()
	{
		if (!_bInitListener) return;
		_bInitListener = false;

		UtilityFunction.RemoveButtonClickListener(btnClose);
		UtilityFunction.RemoveButtonClickListener(btnUnlock);
	}

	private void OnClickClose(GameObject go)
	{
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_UNLOCK_PANEL, true, true);
	}

	private void OnClickUnlock(GameObject go)
	{
		UserInfoMgr userInfo = ISingleton<UserInfoMgr>.Instance();
		UnlockPanelMgr mgr = ISingleton<UnlockPanelMgr>.Instance();
		// With too few diamonds the store opens, the panel stays open and nothing is spent.
		if (userInfo.Diamond < mgr.NeedDiamond)
		{
			ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();
		}
		else
		{
			// Diamonds are deducted and reported before the chapter is marked unlocked, and the
			// event is broadcast last, after the close; for example 1200 diamonds with a cost of
			// 500 leaves 700.
			userInfo.Diamond -= mgr.NeedDiamond;
			GALNELOR.MonoSingleton<SDKController>.GetSingleton().LostDiamondDataEye("解锁新章节", (int)mgr.NeedDiamond, (int)userInfo.Diamond);
		    userInfo.SetChapterState(mgr.ChapterID,true);
			ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_UNLOCK_PANEL, true, true);
			Messenger.Broadcast(UIEventType.EN_UI_CHAPTER_UNLOCK);
		}
	}

	private void UpdateUI()
	{
		UnlockPanelMgr mgr = ISingleton<UnlockPanelMgr>.Instance();
		labContent.text = mgr.Content;
		labNeedStar.text = mgr.NeedStar.ToString();
		labNeedDiamond.text = mgr.NeedDiamond.ToString();
	}
}
