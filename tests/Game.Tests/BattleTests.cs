/*
 * Plays battles end to end through the UI. The helpers click from the main menu into level 1 or a
 * hero's trial level, and each test then drives the hero with Press and Hold and advances game
 * time with GameScene.Run. The tests check blood, windows, the HUD and saved progress after runs
 * of chosen lengths. The tests share UserInfoMgr, Messenger listeners and the open windows, and
 * every test enters its level through a helper that starts at Player.ToMainMenu.
 */
using UnityEngine;
using Xunit;
using static Battle;

public class BattleTests
{
	/// <summary>
	/// These paths lead into the result, pause and hero-selection panels' clones. kHeroes ends at
	/// the hero grid, so a hero's card is reached by appending its name, as with H_1006.
	/// </summary>
	private const string kResult = "ResultPanel(Clone)/Widget/";
	private const string kPause = "PausePanel(Clone)/Widget/";
	private const string kHeroes = "SelectHeroPanel(Clone)/Widget/Right/SelectHeroScrollView/Grid/";

	// From the level map into level 1's battle.
	private static void PlayLevelOne()
	{
		Player.ToMainMenu();
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level1");
		GameScene.Run(3f);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));
	}

	// From the hero screen into the trial level of a hero the player does not own.
	private static void PlayTrialLevel()
	{
		Player.ToMainMenu();
		Player.Click("MainMenuPanel(Clone)/Widget/Bottom/togSelectHero");
		Player.Click(kHeroes + "H_1006");
		Player.Click(kHeroes + "H_1006/btnDemo");
		GameScene.Run(3f);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));
	}

	// The trap of levels 1 and 2001 stands at x 550-650: the hero runs into it and stays.
	private static void StandInTheTrap()
	{
		// Blood() is expected to be 2 right after this: one hit has been taken by the time the
		// button is released.
		Hold("BtnRight", true);
		GameScene.Run(1.8f);
		Hold("BtnRight", false);
	}

	private static void RunUntil(UIWindowID id, float seconds)
	{
		// Checks before each 0.5 s step, so it stops at most 0.5 s after the window appears and
		// runs at most seconds / 0.5 steps, which is 12 for 6 s. It asserts nothing; the caller
		// checks what was reached.
		for (float t = 0f; t < seconds && !TestWorld.IsShown(id); t += 0.5f)
		{
			GameScene.Run(0.5f);
		}
	}

	[Fact]
	public void LevelOneShowsTheHudAndTheHeroJumpsAndAttacks()
	{
		PlayLevelOne();
		Assert.Equal("hero_1001", GameScene.Find(kHud + "TopLeft/HeroHead").GetComponent<UISprite>().spriteName);
		Assert.Equal(3, Blood());
		Assert.Equal("0", Player.Text(kHud + "TopLeft/Score"));
		Assert.False(Player.Active(kHud + "TopRight/Timer"));

		Press("BtnJump");
		GameScene.Run(0.3f);
		Assert.True(Hero.Obj.transform.position.y > 50f);
		GameScene.Run(1.5f);
		Assert.True(Hero.Controller.State.IsGrounded);

		int nAttacks = 0;
		// The count is checked straight after Press with no Run in between, so the attack's
		// broadcast is expected within the press itself.
		Messenger.AddListener(new Callback(() => nAttacks++), SystemEventType.EN_HERO_ATTACK);
		Press("BtnAttack");
		Assert.Equal(1, nAttacks);
		Assert.True(Hero.Player.BehaviorState.Attacking);
		GameScene.Run(0.5f);
		Assert.True(Hero.Player.Permissions.AttackEnabled);
	}

	[Fact]
	public void PauseStopsTheBattleAndContinuePlaysOn()
	{
		PlayLevelOne();
		Hold("BtnRight", true);
		GameScene.Run(0.5f);
		Press("TopRight/BtnPause");
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_PAUSE_PANEL));
		Assert.Equal("继 续", Player.Text(kPause + "BtnContinue/Label"));
		float x = Hero.Obj.transform.position.x;
		GameScene.Run(3f);
		Assert.Equal(x, Hero.Obj.transform.position.x);

		Player.Click(kPause + "BtnContinue");
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_PAUSE_PANEL));
		// No GameScene.Run lies between the click and this check, and BtnRight is still held from
		// before the pause.
		Assert.True(Hero.Obj.transform.position.x > x + 250f);
	}

	[Fact]
	public void FromThePauseWindowRestartPlaysTheLevelAnewAndExitLeavesForTheMap()
	{
		PlayLevelOne();
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		int nPower = user.Power;
		StandInTheTrap();
		Assert.Equal(2, Blood());
		Hold("TopRight/BtnPause", true);
		Player.Click(kPause + "BtnRestart");
		GameScene.Run(3f);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_PAUSE_PANEL));
		Assert.Equal(3, Blood());
		Assert.Equal(0f, Hero.Obj.transform.position.x);
		Assert.Equal(nPower - 1, user.Power);

		StandInTheTrap();
		Hold("TopRight/BtnPause", true);
		Player.Click(kPause + "BtnExit");
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));
		// Exit must leave time at normal speed and remove the LevelRoot object, not only hide the
		// battle panel.
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("LevelRoot"));

		// The next level gets a new HUD, not the one left with two blood.
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level1");
		GameScene.Run(3f);
		Assert.Equal(3, Blood());
	}

	[Fact]
	public void AWonLevelStaysWonAfterARestartOfTheProgram()
	{
		PlayLevelOne();
		Hold("BtnRight", true);
		RunUntil(UIWindowID.EN_UIWID_RESULT_PANEL, 30f);
		Application.Quit();

		// The game is started anew after Quit. Level2's button being enabled shows that the win in
		// level 1 was kept across the restart.
		TestWorld.StartGame(LanguageType.Chinese, true);
		Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		Player.Click("MainScenePanel(Clone)/Widget/BtnStart");
		GameScene.Run(3f);
		Assert.True(GameScene.Find("SelectLevelPanel(Clone)/Widget/SelectLevel/Level2").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void TheTrapCostsOneBloodEveryFiveSecondsAndARevivePropGivesThreeAndAWhileUnhurt()
	{
		PlayLevelOne();
		StandInTheTrap();
		Assert.Equal(2, Blood());
		// Blood fell to 2 during StandInTheTrap. It still holds after 4.5 s more and has dropped
		// by 5.5 s, so the next hit lands about five seconds after the first.
		GameScene.Run(4.5f);
		Assert.Equal(2, Blood());
		GameScene.Run(1f);
		Assert.Equal(1, Blood());
		RunUntil(UIWindowID.EN_UIWID_RESULT_PANEL, 6f);
		Assert.True(Player.Active(kResult + "Lose"));

		// With no revive prop the buy window opens over the lose screen, and there is no revive.
		Player.Click(kResult + "Lose/BtnResurgence");
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BUYDIAMOND_PANEL));
		Assert.True(Player.Active(kResult + "Lose"));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));

		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		// With one of prop 3 the same button revives: the count falls to 0 and the battle resumes
		// with 3 blood.
		user.SetPropInfo(3, new PropInfo { nPropID = 3, nNum = 1 });
		Player.Click(kResult + "Lose/BtnResurgence");
		Assert.Equal(0, user.GetPropInfo(3).nNum);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_RESULT_PANEL));
		Assert.Equal(3, Blood());
		// No hit comes in the first 3.5 s after reviving, even in the trap; by 5.5 s one has been
		// taken.
		GameScene.Run(3.5f);
		Assert.Equal(3, Blood());
		GameScene.Run(2f);
		Assert.Equal(2, Blood());
	}

	[Fact]
	public void TheCountdownStandsStillWhilePausedAndEndsTheLevelAtZero()
	{
		PlayTrialLevel();
		GameScene.Run(8f);
		string strTime = Player.Text(kHud + "TopRight/Timer");
		Hold("TopRight/BtnPause", true);
		GameScene.Run(10f);
		Assert.Equal(strTime, Player.Text(kHud + "TopRight/Timer"));

		Player.Click(kPause + "BtnContinue");
		int nLeft = int.Parse(Player.Text(kHud + "TopRight/Timer"));
		Assert.True(nLeft < int.Parse(strTime));
		// Running nLeft - 1 s keeps the countdown above zero, and 1.5 s more passes it. With nLeft
		// 30, no result shows at 29 s and the lose screen shows at 30.5 s.
		GameScene.Run(nLeft - 1f);
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_RESULT_PANEL));
		GameScene.Run(1.5f);
		Assert.True(Player.Active(kResult + "Lose"));
	}
}
