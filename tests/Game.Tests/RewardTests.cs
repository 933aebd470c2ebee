/*
 * Exercises the reward and purchase screens and checks diamonds, achievement, prop and package
 * states on UserInfoMgr. The diamond checks rest on 150 being a new player's count, so 170 means a
 * single 20-diamond reward paid once. Money purchases come in two steps: Player.Buy only records
 * an Android pay call, and only SDKController's success callback grants the goods.
 */
using UnityEngine;
using Xunit;

public class RewardTests
{
	/// <summary>
	/// A gift row is picked by appending an index in brackets, such as [5] for the month card.
	/// </summary>
	const string Gifts = "GiftPanel(Clone)/ScrollView/Grid/GiftItem(Clone)";

	[Fact]
	public void AnAchievementIsClaimedOnceFromItsPage()
	{
		Player.ToMainMenu();
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		user.SetAchievementState(1, AchievementGetType.kCanGet); // as a win on level 5 records
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togAchievement");
		string row = "AchievementPanel(Clone)/Widget/Grid/AchievementItem(Clone)[0]";
		Assert.Equal("[b]1[-]", Player.Text(row + "/ID"));
		Player.Click(row + "/BtnGet");
		Assert.Equal("[b]+20[-]", Player.Text("GetPanel(Clone)/Widget/Table/Diamond(Clone)/Num"));
		Player.Click("GetPanel(Clone)/Widget/BtnClose");
		Player.Click(row + "/BtnGet");
		// The balance is still 170 after the second BtnGet: 150 plus the 20 shown, paid only once.
		Assert.Equal(170, user.Diamond);

		// Winning level 5 again reports the achievement again.
		user.SetAchievementState(1, AchievementGetType.kCanGet);
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togAlbum");
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togAchievement");
		Player.Click("AchievementPanel(Clone)/Widget/BtnNext");
		// After paging, achievement 1 is expected at row 14, and its renewed kCanGet state must
		// pay nothing, so the balance stays at 170.
		row = "AchievementPanel(Clone)/Widget/Grid/AchievementItem(Clone)[14]";
		Assert.Equal("[b]1[-]", Player.Text(row + "/ID"));
		Player.Click(row + "/BtnGet");
		Assert.Equal(170, user.Diamond);
	}

	[Fact]
	public void TheAlbumPagesRoundBothWays()
	{
		Player.ToMainMenu();
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togAlbum");
		Transform grid = GameScene.Find("AlbumPanel(Clone)/Widget/Grid");
		Assert.Equal("1/4", Player.Text("AlbumPanel(Clone)/Widget/Page"));
		Assert.Equal("AlbumItem9(Clone)", grid.GetChild(0).name);
		// BtnPrevious on page 1 wraps to the last page, and BtnNext on the last page wraps back to
		// page 1 (3 to 4 to 1 below).
		Player.Click("AlbumPanel(Clone)/Widget/BtnPrevious");
		Assert.Equal("4/4", Player.Text("AlbumPanel(Clone)/Widget/Page"));
		Player.Click("AlbumPanel(Clone)/Widget/BtnPrevious");
		Assert.Equal("3/4", Player.Text("AlbumPanel(Clone)/Widget/Page"));
		// Page 3 holds only two items.
		Assert.Equal(2, grid.childCount);
		Player.Click("AlbumPanel(Clone)/Widget/BtnNext");
		Player.Click("AlbumPanel(Clone)/Widget/BtnNext");
		Assert.Equal("1/4", Player.Text("AlbumPanel(Clone)/Widget/Page"));
		Assert.False(Player.Active("AlbumPanel(Clone)/Widget/BtnAd"));
	}

	[Fact]
	public void APaidGiftPackageRecordsAPayCallAndGrantsNothing()
	{
		Player.ToMainMenu();
		AndroidJavaObject.Calls.Clear();
		// Nothing in the first commit's windows opens the gifts; GiftPanelMgr is their way in.
		ISingleton<GiftPanelMgr>.Instance().ShowGiftPanel();
		GameScene.Run(1f);
		Player.Click(Gifts + "[0]/BtnBuy");
		// Clicking gift [0] opens no buy confirmation.
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_BUYCONFIRM_PANEL));
		Player.Buy(Gifts + "[1]/BtnBuy");
		Assert.Equal(new[] { "OnWoPaiPay 102 道具礼包 500 通关无压力道具大礼包" }, AndroidJavaObject.Calls);
		// Five seconds pass without the success callback: no GetPanel opens, prop 1 stays at 0 and
		// package 2 is still kCanGet.
		GameScene.Run(5f);
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_GET_PANEL));
		Assert.Equal(0, ISingleton<UserInfoMgr>.Instance().GetPropInfo(1).nNum);
		Assert.Equal(AchievementGetType.kCanGet, ISingleton<UserInfoMgr>.Instance().GetPackageIDState(2));
	}

	[Fact]
	public void OnlyTodaysLoginRewardIsTakenAndOnlyOnce()
	{
		TestWorld.StartGame();
		Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		// Row [1] is not today's reward, so it shows no GetPanel; row [0] pays 20 and closes the
		// login window.
		Player.Click("LoginRewardPanel(Clone)/Grid/LoginRewardItem(Clone)[1]/BtnGet");
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_GET_PANEL));
		Player.Click("LoginRewardPanel(Clone)/Grid/LoginRewardItem(Clone)[0]/BtnGet");
		Assert.Equal("[b]+20[-]", Player.Text("GetPanel(Clone)/Widget/Table/Diamond(Clone)/Num"));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_LOGINREWARD_PANEL));
		EngineLoop.SendToAll("OnApplicationPause", true);

		// After the restart the login window does not come back and the balance stays 170, so the
		// reward was taken only once.
		TestWorld.StartGame(LanguageType.Chinese, true);
		Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_MAINSCENE_PANEL));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_LOGINREWARD_PANEL));
		Assert.Equal(170, ISingleton<UserInfoMgr>.Instance().Diamond);
	}

	[Fact]
	public void TheMonthCardPaysItsDiamondsOnceADayAfterThePaySuccessCallback()
	{
		Player.ToMainMenu();
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		ISingleton<GiftPanelMgr>.Instance().ShowGiftPanel();
		GameScene.Run(1f);
		Player.Buy(Gifts + "[5]/BtnBuy");
		// The Buy alone leaves the balance at 150. The success callback for 106 adds 300, and the
		// first daily claim adds 10.
		Assert.Equal(150, user.Diamond);
		SDKController.GetSingleton().OnWoPaiPaySuccessed("106");
		GameScene.Run(1f);
		Assert.Equal(450, user.Diamond);
		Player.Click("GetPanel(Clone)/Widget/BtnClose");
		Player.Click("MonthRewardPanel(Clone)/BtnGet");
		Assert.Equal(460, user.Diamond);

		// A second show on the same day stays closed, and the gift row hides its buy button and
		// shows the remaining-days text with 29.
		ISingleton<MonthRewardPanelMgr>.Instance().ShowMonthRewardPanel();
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_MONTHREWRAD_PANEL));
		ISingleton<GiftPanelMgr>.Instance().ShowGiftPanel();
		GameScene.Run(1f);
		Assert.False(Player.Active(Gifts + "[5]/BtnBuy"));
		Assert.Equal("剩余：29天", Player.Text(Gifts + "[5]/BtnTips"));
	}
}
