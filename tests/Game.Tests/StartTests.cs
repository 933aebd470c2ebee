/*
 * Checks game start-up through TestWorld.StartGame: the intro cut-scenes appear, the language
 * chooses which config tables load, and data saved on pause survives a restart that keeps the save
 * folder. StartGame without bKeepSave points the save at a new temp folder, so each test begins as
 * a new player. Passing true reuses the folder that OnApplicationPause wrote.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartReachesTheIntroCutScenes()
	{
		TestWorld.StartGame(LanguageType.Chinese);

		UIWindowManager manager = ISingleton<UIWindowManager>.Instance();
		Assert.True(manager.IsActiveWindow(UIWindowID.EN_UIWID_CUTSCENES_PANEL));
		Assert.False(manager.IsActiveWindow(UIWindowID.EN_UIWID_LOADING_PANEL));
		Assert.False(manager.IsActiveWindow(UIWindowID.EN_UIWID_SPLASH_PANEL));
		// Chapter 1's name comes from the Chinese table; the English test reads the same chapter
		// and expects its English name.
		Assert.Equal("森林小径", ISingleton<ChapterConfigMgr>.Instance().GetChapterConfigByCID(1).strName);
	}

	[Fact]
	public void DataSavedAtPauseIsThereAfterANewStart()
	{
		TestWorld.StartGame(LanguageType.Chinese);
		// A new player has 150 diamonds; after spending 30, the reloaded save must hold 120.
		Assert.Equal(150, ISingleton<UserInfoMgr>.Instance().Diamond);
		ISingleton<UserInfoMgr>.Instance().Diamond -= 30;
		// The pause broadcast is what writes the save to disk.
		EngineLoop.SendToAll("OnApplicationPause", true);

		TestWorld.StartGame(LanguageType.Chinese, true);

		Assert.Equal(120, ISingleton<UserInfoMgr>.Instance().Diamond);
	}

	[Fact]
	public void AnEnglishStartLoadsTheEnglishTables()
	{
		TestWorld.StartGame(LanguageType.English);

		Assert.True(ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_CUTSCENES_PANEL));
		Assert.Equal("Forest Path", ISingleton<ChapterConfigMgr>.Instance().GetChapterConfigByCID(1).strName);

		Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		Player.Click("LoginRewardPanel(Clone)/BtnClose");
		Player.Click("MainScenePanel(Clone)/Widget/BtnStart");
		GameScene.Run(3f);
		// Guide pages 17 to 19 must show non-empty text, which shows that the English guide table
		// filled them.
		for (int n = 17; n <= 19; n++)
		{
			Assert.NotEqual(string.Empty, Player.Text("NewbieGuideUIPanel(Clone)/Widget/NewbieGuideUI" + n + "/sprBg/labContent"));
		}
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togSelectHero");
		Assert.Equal("Free to use", Player.Text("SelectHeroPanel(Clone)/Widget/Left/labFreeTrial"));
	}

	[Fact]
	public void AnUpgradeMigratesASaveWhoseVersionIsLowerByItsNumbers()
	{
		// Application.version is static and shared by every test, so the finally block restores
		// it.
		string strVersion = Application.version;
		try
		{
			TestWorld.StartGame();
			ISingleton<UserInfoMgr>.Instance().strVersion = "1.3.2";
			EngineLoop.SendToAll("OnApplicationPause", true);
			TestWorld.StartGame(LanguageType.Chinese, true);
			// A save marked 1.3.2 is migrated on restart and then reads 1.4.
			Assert.Equal("1.4", ISingleton<UserInfoMgr>.Instance().strVersion);

			ISingleton<UserInfoMgr>.Instance().strVersion = "1.9";
			EngineLoop.SendToAll("OnApplicationPause", true);
			// Compared as text, "1.9" sorts above "1.10". Compared part by part, 9 < 10, so the
			// save counts as older and is migrated to 1.10.
			Application.version = "1.10";
			TestWorld.StartGame(LanguageType.Chinese, true);
			Assert.Equal("1.10", ISingleton<UserInfoMgr>.Instance().strVersion);
		}
		finally
		{
			Application.version = strVersion;
		}
	}
}
