/*
 * Drives the shop window's four tabs: hero, prop, diamond and TellFare. One shared delegate on all
 * four toggles shows the page whose toggle is on and hides the rest. Each OnEnable localizes the
 * title and tab labels and attaches listeners. These cover toggle changes, click sounds, and the
 * back-to-main-scene message. On that message the window fades both halves out and lowers its
 * panel depth while the main scene panel is shown. The key and power handlers charge diamonds and
 * show the reward through the get panel.
 */
using UnityEngine;

public class ShopPanel : BaseWindow 
{
	public GameObject goHero;
	public GameObject goProp;
	public GameObject goDiamond;
	public GameObject goTellFare;
	
	public UIToggle toggleHero;
	public UIToggle toggleProp;
	public UIToggle toggleDiamond;
	public UIToggle toggleTellFare;
	
	public UIWidget widgetLeft;
	public UIWidget widgetRight;
	
	public GameObject goMask;
	
	private EventDelegate _edToggleChange;
	
	private bool _bInitListener = false;

	public UILabel labTitle;
	/// <summary>
	/// Filled by index 0 to 3 in InitUI, so it needs at least four labels in tab order.
	/// </summary>
	public UILabel[] labToggle;
	#region Base Function
	
	/// <summary>
	/// Unity调用 初始化
	/// </summary>
	private void Awake()
	{
		InitData();
	}
	
	/// <summary>
	/// Unity调用 激活面板
	/// </summary>
	private void OnEnable()
	{
		InitUI();
		AddListener();
	}
	
	/// <summary>
	/// Unity调用 隐藏面板
	/// </summary>
	private void OnDisable()
	{
		RemoveListener();		
	}
	
	#endregion
	
	#region Panel Function
	
	/// <summary>
	/// 初始化面板数据
	/// </summary>
	private void InitData()
	{
		// Created once so the same instance can be added to, and later removed from, all four
		// toggles.
		_edToggleChange = new EventDelegate(OnToggleChange);
		
	}
	/// <summary>
	/// 初始化
	/// </summary>
	private void InitUI()
	{

		labTitle.text = ISingleton<LocalizationMgr>.Instance().GetString("ShopPanel_title");
		// i runs from 1 to 4, building keys ShopPanel_LeftToggle1 to ShopPanel_LeftToggle4 for
		// labels 0 to 3.
		for(int i = 1; i <= 4; i++)
		{
			string s  = "ShopPanel_LeftToggle" + i;
			labToggle[i-1].text =  ISingleton<LocalizationMgr>.Instance().GetString(s);
		}

		// In English only the third tab label is tightened and shrunk to size 26.
		if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() ==  LanguageType.English) 
		{
			labToggle[2].spacingX = -1;
			labToggle[2].fontSize = 26;
		}
	}
	
	/// <summary>
	/// 添加listener
	/// </summary>
	private void AddListener()
	{
		if(_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		
		EventDelegate.Add(toggleHero.onChange, _edToggleChange);
		EventDelegate.Add(toggleProp.onChange, _edToggleChange);
		EventDelegate.Add(toggleDiamond.onChange, _edToggleChange);
		EventDelegate.Add(toggleTellFare.onChange, _edToggleChange);

		// The callback is null, so these registrations only attach the click sound.
		UtilityFunction.AddToggleClickListener(toggleHero, null, "effect_click_btn");
		UtilityFunction.AddToggleClickListener(toggleProp, null, "effect_click_btn");
		UtilityFunction.AddToggleClickListener(toggleDiamond, null, "effect_click_btn");
		UtilityFunction.AddToggleClickListener(toggleTellFare, null, "effect_click_btn");
		Messenger.AddListener(OnBackMainScene, UIEventType.EN_UI_BACK_MAINSCENE);
	}
	
	/// <summary>
	/// 移除listener
	/// </summary>
	private void RemoveListener()
	{
		if(!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		
		EventDelegate.Remove(toggleHero.onChange, _edToggleChange);
		EventDelegate.Remove(toggleProp.onChange, _edToggleChange);
		EventDelegate.Remove(toggleDiamond.onChange, _edToggleChange);
		EventDelegate.Remove(toggleTellFare.onChange, _edToggleChange);

		UtilityFunction.RemoveToggleClickListener(toggleHero);
		UtilityFunction.RemoveToggleClickListener(toggleProp);
		UtilityFunction.RemoveToggleClickListener(toggleDiamond);
		UtilityFunction.RemoveToggleClickListener(toggleTellFare);

		Messenger.RemoveListener(OnBackMainScene, UIEventType.EN_UI_BACK_MAINSCENE);
	}

	private void OnClickBtnGetKey(GameObject go)
	{
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();

		// The free-key flag is cleared before the reward panel opens, so one free key is granted
		// each time the flag is set.
		if(user.CanGetFreeKey)
		{ 
            user.CanGetFreeKey = false;
            GetInfo cGetInfo = new GetInfo();
            cGetInfo.nNum = 1;
            cGetInfo.eType = GetPropType.kKey;
            System.Collections.Generic.List<GetInfo> listInfo = new System.Collections.Generic.List<GetInfo>();
            listInfo.Add(cGetInfo);
            ISingleton<GetPanelMgr>.Instance().ShowGetPanel(listInfo, null);
		}
	}
	
	private void OnClickBtnBuyKey(GameObject go)
	{
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		// One key costs 20 diamonds. With fewer, nothing is spent and the buy-diamond panel opens.
		if(user.Diamond < 20)
		{
			ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();
			return;
		}
		user.Diamond -= 20;

        GetInfo cGetInfo = new GetInfo();
        cGetInfo.nNum = 1;
        cGetInfo.eType = GetPropType.kKey;
        System.Collections.Generic.List<GetInfo> listInfo = new System.Collections.Generic.List<GetInfo>();
        listInfo.Add(cGetInfo);
		ISingleton<GetPanelMgr>.Instance().ShowGetPanel(listInfo, null);
	}
	
	private void OnClickBtnBuyPower(GameObject go)
	{		
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		// Sixty diamonds buy 10 power. The spend is logged before the reward panel opens, and the
		// gain after it, using user.Power at that moment.
		if(user.Diamond < 60)
		{
			ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();
			return;
		}
		user.Diamond -= 60;
		
		GALNELOR.MonoSingleton<SDKController>.GetSingleton().LostDiamondDataEye("购买体力", 60, user.Diamond);
					
		GetInfo cGetInfo = new GetInfo();
        cGetInfo.nNum = 10;
        cGetInfo.eType = GetPropType.kPower;
		System.Collections.Generic.List<GetInfo> listInfo = new System.Collections.Generic.List<GetInfo>();
		listInfo.Add(cGetInfo);
		ISingleton<GetPanelMgr>.Instance().ShowGetPanel(listInfo, null);
		GALNELOR.MonoSingleton<SDKController>.GetSingleton().GainPowerDataEye("购买体力", cGetInfo.nNum, user.Power);
	}
	
	private void OnToggleChange()
	{
		// All four pages are set on every change, so after the toggles settle exactly the pages
		// whose toggles are on are visible.
		goHero.SetActive(toggleHero.value);
		goProp.SetActive(toggleProp.value);
		goDiamond.SetActive(toggleDiamond.value);
		goTellFare.SetActive(toggleTellFare.value);
	}

	/// <summary>
	/// 模拟翻书效果
	/// </summary>
	private void BookCloseAnimStart()
	{
		// The mask is enabled first, before the half-second fade begins.
		goMask.SetActive(true);
		
		UIParticleSystemControl uiParticleSystemControl = transform.GetComponent<UIParticleSystemControl>();
		if(uiParticleSystemControl != null)
		{
			uiParticleSystemControl.CloseAllUIParticle();
		}
		
		// Each half fades from alpha 1 to 0 over 0.5 seconds, independently of the other.
		DG.Tweening.DOTween.To( (a) => {
			widgetLeft.alpha = a;
		}, 1f, 0f, 0.5f);
		
		DG.Tweening.DOTween.To( (a) => {
			widgetRight.alpha = a;
		}, 1f, 0f, 0.5f);
		
		UIPanel uiPanel = transform.GetComponent<UIPanel>();
		if(uiPanel != null)
		{
			// The depth is lowered to 1, so the main scene panel opened just before can draw over
			// this window while it fades.
			uiPanel.depth = 1;
		}
		
	}
		
		/// <summary>
	/// 响应返回主场景
	/// </summary>
	private void OnBackMainScene()
	{
		// The main scene panel is shown first, then this window starts fading out.
		ISingleton<MainScenePanelMgr>.Instance().ShowMainScenePanelWithAlphaAnimWithBook(null);
		BookCloseAnimStart();
	}
	#endregion
}
