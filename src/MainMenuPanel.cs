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

	private EventDelegate _edToggleChange;
	private bool _bInitListener = false;

	void Awake()
	{
		_edToggleChange = new EventDelegate(OnToggleChange);
	}

	void OnEnable()
	{
		// The menu always opens on the level map, which its callers show with it; the tabs are set
		// before the listeners so the map is not opened a second time.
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

		EventDelegate.Add(togSelectHero.onChange, _edToggleChange);
		EventDelegate.Add(togSelectLevel.onChange, _edToggleChange);
		EventDelegate.Add(togShop.onChange, _edToggleChange);
		EventDelegate.Add(togAchievement.onChange, _edToggleChange);
		EventDelegate.Add(togAlbum.onChange, _edToggleChange);
		UtilityFunction.AddButtonClickListener(btnBack, OnClickBtnBack);
	}

	private void RemoveListener()
	{
		if (!_bInitListener)
			return;
		_bInitListener = false;

		EventDelegate.Remove(togSelectHero.onChange, _edToggleChange);
		EventDelegate.Remove(togSelectLevel.onChange, _edToggleChange);
		EventDelegate.Remove(togShop.onChange, _edToggleChange);
		EventDelegate.Remove(togAchievement.onChange, _edToggleChange);
		EventDelegate.Remove(togAlbum.onChange, _edToggleChange);
		UtilityFunction.RemoveButtonClickListener(btnBack);
	}

	private void OnToggleChange()
	{
		// onChange comes for the tab turning off too; only the tab now on opens its page.
		UIWindowManager windowMgr = ISingleton<UIWindowManager>.Instance();
		if (togSelectHero.value)
			windowMgr.ShowWindow(UIWindowID.EN_UIWID_SELECTHERO_PANEL);
		else if (togSelectLevel.value)
			ISingleton<SelectLevelPanelMgr>.Instance().ShowSelectLevelPanel();
		else if (togShop.value)
			windowMgr.ShowWindow(UIWindowID.EN_UIWID_SHOP_PANEL);
		else if (togAchievement.value)
			windowMgr.ShowWindow(UIWindowID.EN_UIWID_ACHIEVEMENT_PANEL);
		else if (togAlbum.value)
			windowMgr.ShowWindow(UIWindowID.EN_UIWID_ALBUM_PANEL);
		else
			return;

		// A guide step pointing at a tab moves on once the tab's page is shown.
		if (windowMgr.IsActiveWindow(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL))
		{
			Messenger.Broadcast<int>(UIEventType.EN_UI_NEWBIEGUIDEUI_NEXT, ISingleton<NewbieGuideUIPanelMgr>.Instance().Index + 1);
		}
	}

	private void OnClickBtnBack(GameObject go)
	{
		Messenger.Broadcast(UIEventType.EN_UI_BACK_MAINSCENE);
	}
}
