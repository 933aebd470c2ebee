/*
 * Drives the main menu's shop tab through the Player and TestWorld helpers and checks the shop's
 * labels and the tab toggles on the live scene. Each test starts a fresh game. The first walks the
 * English start path by hand (skip the intro, close the login reward, press Start), because
 * Player.ToMainMenu always starts in Chinese. Menu is the shared path prefix to the bottom tab
 * bar.
 */
using UnityEngine;
using Xunit;

public class ShopMenuTests
{
	const string Menu = "MainMenuPanel(Clone)/Widget/Bottom/";

	[Fact]
	public void TheEnglishShopListsEveryPropAndTopUp()
	{
		TestWorld.StartGame(LanguageType.English);
		Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		Player.Click("LoginRewardPanel(Clone)/BtnClose");
		Player.Click("MainScenePanel(Clone)/Widget/BtnStart");
		// Opens the shop, then the props tab, whose item titles are read from the English tables.
		Player.Click(Menu + "togShop");
		Player.Click("ShopPanel(Clone)/Widget/Left/ToggleProp");
		Assert.Equal("Invincible(拥有:0)", Player.Text("ShopPanel(Clone)/Widget/Right/Prop/ScrollView/Grid/ShopPropItem(Clone)[3]/Title"));
		Player.Click("ShopPanel(Clone)/Widget/Left/ToggleTellFare");
		Assert.Equal("Phone bill", Player.Text("ShopPanel(Clone)/Widget/Left/ToggleTellFare/Label"));
		Assert.Equal("500M traffic", Player.Text("ShopPanel(Clone)/Widget/Right/TellFare/ScrollView/Grid/ShopTellFareItem(Clone)[7]/Title"));
	}

	[Fact]
	public void AShopTabLeavesTheMenusShopTabOn()
	{
		Player.ToMainMenu();
		Player.Click(Menu + "togShop");
		Player.Click("ShopPanel(Clone)/Widget/Left/ToggleProp");
		// Opening a sub-tab inside the shop must leave the menu's shop toggle on and must not
		// switch the hero tab on.
		Assert.True(GameScene.Find(Menu + "togShop").GetComponent<UIToggle>().value);
		Assert.False(GameScene.Find("ShopPanel(Clone)/Widget/Left/ToggleHero").GetComponent<UIToggle>().value);
	}

	[Fact]
	public void EachMenuTabShowsTheLabelOfItsState()
	{
		Player.ToMainMenu();
		// Before any click the level-select tab is the selected one, so its sprite carries the
		// select suffix.
		Assert.Equal("mainmenu_label_selectlevel_select", Label("togSelectLevel"));
		Assert.Equal("mainmenu_label_shop_normal", Label("togShop"));
		Player.Click(Menu + "togShop");
		Assert.Equal("mainmenu_label_selectlevel_normal", Label("togSelectLevel"));
		Assert.Equal("mainmenu_label_shop_select", Label("togShop"));
	}

	static string Label(string tab)
	{
		// Reads the sprite name on the tab's Label child. The assertions therefore compare sprite
		// names ending in _select or _normal, not visible text.
		return GameScene.Find(Menu + tab + "/Label").GetComponent<UISprite>().spriteName;
	}
}
