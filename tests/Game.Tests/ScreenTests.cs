using System;
using UnityEngine;
using Xunit;
using static Battle;

/// <summary>Windows shown again after play (album, result), the month card on the title, and the
/// story and tips windows. The achievement book's order is in RewardTests.</summary>
public class ScreenTests
{
	private const string kWin = "ResultPanel(Clone)/Widget/Win/";
	private const string kPiece = "AlbumPanel(Clone)/Widget/Grid/AlbumItem9(Clone)/Piece1";

	// A level from the level map, played to its end: BtnRight held, pressed again where a switch
	// stopped the hero. On level 2 the hero starts past its gate, before the album piece.
	private static void Win(int nLevel)
	{
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level" + nLevel);
		GameScene.Run(3f);
		if (nLevel == 2)
		{
			Hero.Obj.transform.position = new Vector3(3900f, 0f, 0f);
		}
		for (float t = 0f; t < 40f && !TestWorld.IsShown(UIWindowID.EN_UIWID_RESULT_PANEL); t += 0.5f)
		{
			for (int i = 0; i < 2 && TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL); i++)
			{
				Hold("BtnRight", i == 1);
			}
			GameScene.Run(0.5f);
		}
		GameScene.Run(2f);
		Assert.True(Player.Active(kWin.TrimEnd('/')));
	}

	[Fact]
	public void TheAlbumOpenedBeforeAWinShowsThePieceItWonWhenOpenedAgain()
	{
		Player.ToMainMenu();
		ISingleton<UserInfoMgr>.Instance().SetLevelData(1, 3);
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togAlbum");
		Assert.False(Player.Active(kPiece));
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togSelectLevel");
		Win(2);
		Player.Click(kWin + "BtnBack");
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togAlbum");
		Assert.True(Player.Active(kPiece + "/labNew"));
	}

	[Fact]
	public void AWinWithNoStarAfterAThreeStarWinShowsNoStar()
	{
		Player.ToMainMenu();
		Win(1);
		Assert.True(Player.Active(kWin + "Star3"));
		Player.Click(kWin + "BtnBack");
		Win(2);
		Assert.Equal(0, ISingleton<ResultPanelMgr>.Instance().Star);
		Assert.False(Player.Active(kWin + "Star1") || Player.Active(kWin + "Star2") || Player.Active(kWin + "Star3"));
	}

	[Fact]
	public void AMonthCardBoughtOnAnEarlierDayOffersItsDiamondsOnTheTitleOnceADay()
	{
		Player.ToMainMenu();
		ISingleton<GiftPanelMgr>.Instance().ShowGiftPanel();
		GameScene.Run(1f);
		Player.Buy("GiftPanel(Clone)/ScrollView/Grid/GiftItem(Clone)[5]/BtnBuy");
		SDKController.GetSingleton().OnWoPaiPaySuccessed("106");
		GameScene.Run(1f);
		Player.Click("GetPanel(Clone)/Widget/BtnClose");
		Player.Click("MonthRewardPanel(Clone)/BtnGet");
		Application.Quit();
		// The next day.
		PlayerPrefs.SetString("MonthRewardDay", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
		PlayerPrefs.Save();

		for (int i = 0; i < 2; i++)
		{
			TestWorld.StartGame(LanguageType.Chinese, true);
			Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
			Assert.Equal(i == 0, TestWorld.IsShown(UIWindowID.EN_UIWID_MONTHREWRAD_PANEL));
			if (i == 0)
			{
				Player.Click("MonthRewardPanel(Clone)/BtnGet");
			}
			Assert.Equal(470, ISingleton<UserInfoMgr>.Instance().Diamond);
			Assert.Equal(2, ISingleton<UserInfoMgr>.Instance().MonthRewradCount);
			Application.Quit();
		}
	}

	// Nothing in the game shows these two windows: the story through its manager, the tips by id.
	[Fact]
	public void TheStoryAndTipsWindowsOpenWhenShown()
	{
		TestWorld.StartGame(LanguageType.English);
		bool bFinished = false;
		Messenger.AddListener(new Callback(() => bFinished = true), UIEventType.EN_UI_STORYANIM_FINISH);
		ISingleton<StoryAnimPanelMgr>.Instance().ShowStoryAnimPanel(StoryAnimType.StoryAnim1);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_STORYANIM_PANEL));
		GameScene.Run(2.5f);
		Assert.True(bFinished);
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_STORYANIM_PANEL));

		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_TIPS_PANEL);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_TIPS_PANEL));
		GameScene.Run(2f);
		Assert.Equal(0f, GameScene.Find("TipsPanel(Clone)/Widget/StartBg").GetComponent<UITexture>().color.a);
	}
}
