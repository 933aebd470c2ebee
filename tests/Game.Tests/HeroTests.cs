/*
 * Drives the hero screens through Player clicks on the running game and then checks UserInfoMgr.
 * The first test buys and equips heroes, then restarts the game to see that they were kept. The
 * second checks that a locked hero and a short diamond balance are refused. The third checks that
 * a hero sold for money is granted only by the pay callback.
 */
using UnityEngine;
using Xunit;

public class HeroTests
{
	const string Heroes = "SelectHeroPanel(Clone)/Widget/Right/SelectHeroScrollView/Grid/";
	const string ShopHero = "ShopPanel(Clone)/Widget/Right/Hero/ScrollView/Grid/ShopHeroItem(Clone)";

	[Fact]
	public void HeroesBoughtAndTheOneUsedAreKeptAfterARestart()
	{
		Player.ToMainMenu();
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togSelectHero");
		Assert.Equal("免费使用", Player.Text("SelectHeroPanel(Clone)/Widget/Left/labFreeTrial"));
		Player.Click("SelectHeroPanel(Clone)/Widget/Left/ToggleRemote");
		Assert.NotNull(GameScene.Find(Heroes + "H_1004"));
		Player.Click("SelectHeroPanel(Clone)/Widget/Left/ToggleMelee");
		Player.Click(Heroes + "H_1006");
		Player.Click(Heroes + "H_1006/btnBuy");
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		// The balance is set to 600 and the two purchases below must leave 0, so together they
		// cost exactly 600.
		user.Diamond = 600;
		Player.Buy(ShopHero + "[1]/BtnBuy");
		Player.Buy(ShopHero + "[6]/BtnBuy");
		Assert.Equal(0, user.Diamond);

		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togSelectHero");
		Assert.True(Player.Active(Heroes + "H_1011/imgUsingBg/imgUsing"));
		Player.Click(Heroes + "H_1006");
		Player.Click(Heroes + "H_1006/btnUse");
		// Using H_1006 takes the in-use mark off H_1011, so 1006 takes 1011's slot, as the team
		// array read after the restart shows.
		Assert.False(Player.Active(Heroes + "H_1011/imgUsingBg/imgUsing"));
		EngineLoop.SendToAll("OnApplicationPause", true);

		TestWorld.StartGame(LanguageType.Chinese, true);
		// The instance is fetched again rather than reused, so the checks below read the instance
		// the restart set up.
		user = ISingleton<UserInfoMgr>.Instance();
		Assert.Equal(new[] { 1006, 1002, 1003 }, user.GetUsingHeroArray());
		// 1011 is no longer in use but must still count as owned.
		Assert.True(user.GetHeroOwnInfo(1011).bGet);
	}

	[Fact]
	public void ALockedHeroAndTooFewDiamondsAreRefused()
	{
		Player.ToMainMenu();
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		user.Diamond = 1000;
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togSelectHero");
		Player.Click(Heroes + "H_1009");
		Assert.Equal("消费18元可获取", Player.Text("SelectHeroPanel(Clone)/Widget/Left/labTips"));
		Player.Click(Heroes + "H_1009/btnBuy");
		Player.Click(ShopHero + "[4]/BtnBuy");
		// Clicking the locked hero's shop entry [4] opens no buy confirmation.
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_BUYCONFIRM_PANEL));

		user.Diamond = 299;
		Player.Buy(ShopHero + "[1]/BtnBuy");
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BUYDIAMOND_PANEL));
		// With 299 diamonds the buy opens the buy-diamond window instead, and the balance and both
		// heroes' ownership stay unchanged.
		Assert.Equal(299, user.Diamond);
		Assert.False(user.GetHeroOwnInfo(1006).bGet);
		Assert.False(user.GetHeroOwnInfo(1009).bGet);
	}

	[Fact]
	public void AHeroSoldForMoneyIsGrantedOnlyByThePaySuccessCallback()
	{
		Player.ToMainMenu();
		AndroidJavaObject.Calls.Clear();
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togShop");
		Player.Buy(ShopHero + "[2]/BtnBuy");
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		// Buying records one Android pay call and grants nothing; the success callback for 1007
		// grants the hero, raises nRechargeTotal to 6 and hides its buy button.
		Assert.Equal(new[] { "OnWoPaiPay 1007 光神 600 购买英雄光神，拥有更多通关技能！" }, AndroidJavaObject.Calls);
		Assert.False(user.GetHeroOwnInfo(1007).bGet);

		SDKController.GetSingleton().OnWoPaiPaySuccessed("1007");
		Assert.True(user.GetHeroOwnInfo(1007).bGet);
		Assert.Equal(6, user.nRechargeTotal);
		Assert.False(Player.Active(ShopHero + "[2]/BtnBuy"));
	}
}
