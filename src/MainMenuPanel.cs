using UnityEngine;
using DG.Tweening;

/// <summary>
/// The book's menu: a tab per page (hero roster, level map, shop, achievements, album) and the
/// way back to the title, which each page answers by closing the book.
/// </summary>
public class MainMenuPanel : BaseWindow
{
	public UIToggle togSelectHero;
	public UIToggle togSelectLevel;
	public UIToggle togShop;
	public UIToggle togAchievement;
	public UIToggle togAlbum;
	public UIButton btnBack;

	private bool _bInitListener = false;

	void Awake()
	{
		foreach (UIToggle tog in new UIToggle[] { togSelectHero, togSelectLevel, togShop, togAchievement, togAlbum })
			EventDelegate.Add(tog.onChange, ShowTabLabels);
	}

	// Each tab's label sprite names its page and whether the tab is on, in the game's language.
	private void ShowTabLabels()
	{
		UIToggle[] tabs = { togSelectHero, togSelectLevel, togShop, togAchievement, togAlbum };
		string[] strTabs = { "SelectHero", "Adventure", "Shop", "Achieve", "Atlas" };
		for (int i = 0; i < tabs.Length; i++)
		{
			// The newbie guide takes a tab into its own window for a while, hidden or gone with it.
			UISprite sprLabel = tabs[i] != null ? tabs[i].GetComponentInChildren<UISprite>() : null;
			if (sprLabel != null)
				sprLabel.spriteName = ISingleton<LocalizationMgr>.Instance().GetString("MainMenuPanel_lab" + strTabs[i] + (tabs[i].value ? "Select" : "Normal"));
		}
	}

	void OnEnable()
	{
		// The menu always opens on the level map, which its callers show with it. Pages open on a
		// tab's click, not on its onChange, which NGUI also sends when a toggle starts.
		togSelectHero.value = togShop.value = togAchievement.value = togAlbum.value = false;
		togSelectLevel.value = true;
		AddListener();

		if (ISingleton<MainMenuPanelMgr>.Instance().bAlphaAnim)
		{
			// Fades in with the level map: 1 s from alpha 0 to 1 after a 1 s delay.
			UIPanel panel = GetComponent<UIPanel>();
			panel.alpha = 0f;
			DOTween.To(x => { panel.alpha = x; }, 0f, 1f, 1f).SetDelay(1f);
		}
	}

	void OnDisable()
	{
		RemoveListener();
	}

	private void AddListener()
	{
		if (_bInitListener)
			return;
		_bInitListener = true;

		UtilityFunction.AddToggleClickListener(togSelectHero, OnClickTab);
		UtilityFunction.AddToggleClickListener(togSelectLevel, OnClickTab);
		UtilityFunction.AddToggleClickListener(togShop, OnClickTab);
		UtilityFunction.AddToggleClickListener(togAchievement, OnClickTab);
		UtilityFunction.AddToggleClickListener(togAlbum, OnClickTab);
		UtilityFunction.AddButtonClickListener(btnBack, OnClickBtnBack);
	}

	private void RemoveListener()
	{
		if (!_bInitListener)
			return;
		_bInitListener = false;

		UtilityFunction.RemoveToggleClickListener(togSelectHero);
		UtilityFunction.RemoveToggleClickListener(togSelectLevel);
		UtilityFunction.RemoveToggleClickListener(togShop);
		UtilityFunction.RemoveToggleClickListener(togAchievement);
		UtilityFunction.RemoveToggleClickListener(togAlbum);
		UtilityFunction.RemoveButtonClickListener(btnBack);
	}

	private void OnClickTab(GameObject go)
	{
		UIWindowManager windowMgr = ISingleton<UIWindowManager>.Instance();
		// A guide step moves the tab it points at into its own container, NewbieGuideUI<step + 1>.
		bool bGuided = windowMgr.IsActiveWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL);
		bool bGuideTarget = go.transform.parent.name == "NewbieGuideUI" + (ISingleton<NewbieGuideUIPanelMgr>.Instance().Index + 1);
		// While a step points at the hero roster, another tab would take its target away: it stays shut.
		if (bGuided && !bGuideTarget && windowMgr.IsActiveWindow(UIWindowID.EN_UIWID_SELECTHERO_PANEL))
			return;
		if (go == togSelectHero.gameObject)
			windowMgr.ShowWindow(UIWindowID.EN_UIWID_SELECTHERO_PANEL);
		else if (go == togSelectLevel.gameObject)
			ISingleton<SelectLevelPanelMgr>.Instance().ShowSelectLevelPanel();
		else if (go == togShop.gameObject)
			windowMgr.ShowWindow(UIWindowID.EN_UIWID_SHOP_PANEL);
		else if (go == togAchievement.gameObject)
			windowMgr.ShowWindow(UIWindowID.EN_UIWID_ACHIEVEMENT_PANEL);
		else
			windowMgr.ShowWindow(UIWindowID.EN_UIWID_ALBUM_PANEL);

		// A guide step pointing at a tab moves on once the tab's page is shown; any other tab leaves it as it is.
		if (bGuided && bGuideTarget)
		{
			Messenger.Broadcast<int>(UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT, ISingleton<NewbieGuideUIPanelMgr>.Instance().Index + 1);
		}
	}

	private void OnClickBtnBack(GameObject go)
	{
		Messenger.Broadcast(UIEventType.EN_UI_BACK_MAINSCENE);
	}
}
