/*
 * Covers the title screen and the level map: opening the book to the menu, spending power to start
 * a level, unlocking chapters with diamonds, the quit prompt and the sound toggles. Most steps use
 * TestWorld.Click, which runs only one frame. GameScene.Run is added where a window needs time to
 * open or close. kLevelMap is the prefix for the select-level panel's widgets.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	private const string kLevelMap = "SelectLevelPanel(Clone)/Widget/";

	[Fact]
	public void TheBookOpensTheLevelMapAndTheMenuAndBackReturnsToTheTitle()
	{
		Player.ToMainMenu();
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL));
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_MAINMENU_PANEL));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_MAINSCENE_PANEL));

		// A single-frame click, followed by three seconds for the transition back to the title.
		TestWorld.Click("MainMenuPanel(Clone)/Widget/BtnBack");
		GameScene.Run(3f);

		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_MAINSCENE_PANEL));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL));
	}

	[Fact]
	public void StartingALevelSpendsOnePowerAndWithoutPowerOffersToBuySome()
	{
		Player.ToMainMenu();
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		int nPower = user.Power;

		// Because TestWorld.Click runs one frame, the loading panel is asserted just as the level
		// starts.
		TestWorld.Click(kLevelMap + "SelectLevel/Level1");

		Assert.Equal(nPower - 1, user.Power);
		Assert.Equal(1, user.CurrLevelID);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_LOADING_PANEL));

		// ToMainMenu restarts with a fresh save, so setting power to zero is the only change from
		// a new player.
		Player.ToMainMenu();
		ISingleton<UserInfoMgr>.Instance().Power = 0;
		TestWorld.Click(kLevelMap + "SelectLevel/Level1");
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BUYPOWER_PANEL));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_LOADING_PANEL));
	}

	[Fact]
	public void ALockedChapterIsUnlockedWithDiamondsOrSendsToTheDiamondShop()
	{
		Player.ToMainMenu();
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		// Three stars on levels 1 to 16 make Level17 selectable; the two -200 slider drags scroll
		// the map to it.
		for (int i = 1; i <= 16; i++)
		{
			user.SetLevelData(i, 3);
		}
		GameScene.Drag(GameScene.Find(kLevelMap + "BtnSlider"), -200f);
		GameScene.Drag(GameScene.Find(kLevelMap + "BtnSlider"), -200f);
		GameScene.Run(0.5f);
		user.Diamond = 10;

		TestWorld.Click(kLevelMap + "SelectLevel/Level17");
		TestWorld.Click("UnlockPanel(Clone)/Widget/BtnUnlock");
		// Ten diamonds are too few, so the unlock sends the player to the diamond shop and chapter
		// 3 stays locked.
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BUYDIAMOND_PANEL));
		Assert.False(user.GetChapterState(3));

		user.Diamond = 500;
		TestWorld.Click("UnlockPanel(Clone)/Widget/BtnUnlock");
		Assert.True(user.GetChapterState(3));
		// With 500 diamonds the unlock goes through and leaves 300, so it cost 200.
		Assert.Equal(300, user.Diamond);
	}

	[Fact]
	public void TheBackKeyAsksBeforeQuitting()
	{
		Player.ToMainMenu();
		// The test calls OnGameQuit directly, which is the entry the back key reaches.
		SDKController.GetSingleton().OnGameQuit();
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_EXIT_PANEL));

		TestWorld.Click("ExitPanel(Clone)/Widget/BtnCancel");
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_EXIT_PANEL));
		// Cancel only closes the prompt; no quit is requested.
		Assert.False(EngineLoop.QuitRequested);

		SDKController.GetSingleton().OnGameQuit();
		TestWorld.Click("ExitPanel(Clone)/Widget/BtnOK");
		Assert.True(EngineLoop.QuitRequested);
	}

	[Fact]
	public void TheTitleTogglesMusicAndSoundThroughTheSoundManager()
	{
		// Steps through by hand instead of calling ToMainMenu, so the test stays on the title
		// screen where the music and effect toggles are.
		TestWorld.StartGame();
		TestWorld.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		GameScene.Run(1f);
		TestWorld.Click("LoginRewardPanel(Clone)/BtnClose");
		SoundManager sound = ISingleton<SoundManager>.Instance();

		TestWorld.Click("MainScenePanel(Clone)/Widget/TogMusic");
		TestWorld.Click("MainScenePanel(Clone)/Widget/TogEffect");
		// Both start on, so one click each turns both off; a second click on music turns it back
		// on.
		Assert.False(sound.IsOpenBackground_);
		Assert.False(sound.IsOpenEffect_);

		TestWorld.Click("MainScenePanel(Clone)/Widget/TogMusic");
		Assert.True(sound.IsOpenBackground_);
	}
}
