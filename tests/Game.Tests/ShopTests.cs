/*
 * Checks the shop's spending paths against UserInfoMgr: a diamond pack bought through the Android
 * pay call, power bought with diamonds, and keys either given free on a timer or bought. Each test
 * starts at the main menu with a fresh save and sets the balances it needs directly on the
 * singleton. It then clicks through the panels and asserts both the UI text and the stored
 * numbers. A new player starts with 150 diamonds, as the balance before the pay callback shows.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void ADiamondPackIsGrantedOnlyByThePaySuccessCallbackThroughGetPanel()
	{
		Player.ToMainMenu();
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togShop");
		Player.Click("ShopPanel(Clone)/Widget/Left/ToggleDiamond");
		// Clearing the recorded Java calls here means the Calls assertion below sees only the
		// request made by this purchase.
		AndroidJavaObject.Calls.Clear();
		const string Packs = "ShopPanel(Clone)/Widget/Right/Diamond/ScrollView/Grid/BuyDiamondItem(Clone)";
		// There is no item at index 5, so the pack at index 4 is the one bought.
		Assert.Null(GameScene.Find(Packs + "[5]"));
		Assert.Equal("大箱钻石", Player.Text(Packs + "[4]/Title"));
		Player.Buy(Packs + "[4]/BtnBuy");
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		// Buying only sends the pay request with the pack id 5, its name, price and description.
		// Diamonds stay at 150 and no GetPanel opens until the callback arrives.
		Assert.Equal(new[] { "OnWoPaiPay 5 大箱钻石 3000 兑换300颗钻石，赠送300颗！" }, AndroidJavaObject.Calls);
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_GET_PANEL));
		Assert.Equal(150, user.Diamond);

		// Simulates the success callback for the same pack id "5". A second later the GetPanel
		// shows +600, so 150 + 600 = 750, and the recharge total reaches 30.
		SDKController.GetSingleton().OnWoPaiPaySuccessed("5");
		GameScene.Run(1f);
		Assert.Equal("[b]+600[-]", Player.Text("GetPanel(Clone)/Widget/Table/Diamond(Clone)/Num"));
		Assert.Equal(750, user.Diamond);
		Assert.Equal(30, user.nRechargeTotal);
		// The pause broadcast writes the save; the restart keeps that folder, so 750 proves the
		// grant was saved.
		EngineLoop.SendToAll("OnApplicationPause", true);
		TestWorld.StartGame(LanguageType.Chinese, true);
		Assert.Equal(750, ISingleton<UserInfoMgr>.Instance().Diamond);
	}

	[Fact]
	public void PowerCostsSixtyDiamondsAndTooFewOpenTheBuyDiamondWindowWithNoAd()
	{
		Player.ToMainMenu();
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		user.Power = 0; // spent on levels
		// Zero power makes the Level1 click open the buy-power panel. Sixty diamonds pay for
		// exactly one purchase, so the first buy leaves 0 and the second cannot be paid.
		user.Diamond = 60;
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level1");
		Assert.False(Player.Active("BuyPowerPanel(Clone)/Widget/BtnAd"));
		Player.Click("BuyPowerPanel(Clone)/Widget/BtnBuy");
		Assert.Equal("[b]+10[-]", Player.Text("GetPanel(Clone)/Widget/Table/Power(Clone)/Num"));
		Assert.Equal(10, user.Power);
		Assert.Equal(0, user.Diamond);

		Player.Click("GetPanel(Clone)/Widget/BtnClose");
		Player.Click("BuyPowerPanel(Clone)/Widget/BtnBuy");
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BUYDIAMOND_PANEL));
		Assert.False(Player.Active("BuyDiamondPanel(Clone)/Widget/BtnAd"));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_GET_PANEL));
		// The failed second buy changes nothing: power stays at 10 and no GetPanel appears.
		Assert.Equal(10, user.Power);
	}

	[Fact]
	public void TheFreeKeyIsGivenOnceAndBackAfterItsHourWhileKeysCostTwentyDiamonds()
	{
		Player.ToMainMenu();
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		// Sets the boss level state directly so that Boss201 can be opened without playing level
		// 5.
		user.SetBossLevelState(201, true); // as a win on level 5 records
		// Twenty diamonds pay for exactly one key. Keys therefore go 0 → 1 (free) → 2 (bought),
		// and the third request opens the buy-diamond window.
		user.Diamond = 20;
		Player.Click("SelectLevelPanel(Clone)/ToggleBoss");
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Boss201");
		Player.Click("BuyKeyPanel(Clone)/Widget/BtnGetKey");
		Assert.Equal("[b]+1[-]", Player.Text("GetPanel(Clone)/Widget/Table/Key(Clone)/Num"));
		Assert.Equal(1, user.Key);
		Assert.False(Player.Active("BuyKeyPanel(Clone)/Widget/BtnGetKey"));
		// The free-key button is hidden and the countdown is already running down from one hour.
		Assert.Equal("00:59:58", Player.Text("BuyKeyPanel(Clone)/Widget/CountDown"));

		Player.Click("GetPanel(Clone)/Widget/BtnClose");
		Player.Click("BuyKeyPanel(Clone)/Widget/BtnBuyKey");
		Assert.Equal(2, user.Key);
		Player.Click("GetPanel(Clone)/Widget/BtnClose");
		Player.Click("BuyKeyPanel(Clone)/Widget/BtnBuyKey");
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BUYDIAMOND_PANEL));
		Assert.Equal(2, user.Key);

		// The phone left alone for the rest of the hour.
		EngineLoop.RunFrame(3500f);
		// After 3500 more seconds the hour has not yet passed, so the free key is still
		// unavailable.
		Assert.False(Player.Active("BuyKeyPanel(Clone)/Widget/BtnGetKey"));
		EngineLoop.RunFrame(100f);
		// The next 100 seconds take the wait past the hour, so the button returns and
		// CanGetFreeKey is true again.
		Assert.True(Player.Active("BuyKeyPanel(Clone)/Widget/BtnGetKey"));
		Assert.True(user.CanGetFreeKey);
	}
}
