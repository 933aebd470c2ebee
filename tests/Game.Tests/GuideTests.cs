using UnityEngine;
using Xunit;

/// <summary>
/// The newbie guide from a new save: each step's container (NewbieGuideUI step+1) shows what the
/// step points at, and only a tap on that moves the guide on; each part ends on the level it sends
/// the player to, which is won by running to its goal.
/// </summary>
public class GuideTests
{
	private const string kGuide = "NewbieGuideUIPanel(Clone)/Widget/NewbieGuideUI";
	private const string kTabs = "MainMenuPanel(Clone)/Widget/Bottom/";

	private static void Shows(int nStep)
	{
		Assert.Equal(nStep, ISingleton<NewbieGuideUIPanelMgr>.Instance().Index);
		Assert.True(Player.Active(kGuide + (nStep + 1)));
	}

	// A tap on what step nStep shows in its container.
	private static void Tap(int nStep, string target)
	{
		Shows(nStep);
		Player.Click(kGuide + (nStep + 1) + target);
	}

	// Runs right, pressing again where a switch stopped the hero, until the level is won; then back
	// to the map. Level 2's gate and obstacle are NatureTests' and LevelMapTests': there the hero
	// starts past the gate.
	private static void Win(bool bPastTheGate = false)
	{
		GameScene.Run(3f);
		if (bPastTheGate)
		{
			Battle.Hero.Obj.transform.position = new Vector3(3900f, 0f, 0f);
		}
		for (float t = 0f; !TestWorld.IsShown(UIWindowID.EN_UIWID_RESULT_PANEL); t += 1f)
		{
			Assert.True(t < 40f, "the level was not won");
			Battle.Hold("BtnRight", false);
			Battle.Hold("BtnRight", true);
			GameScene.Run(1f);
		}
		Assert.True(Player.Active("ResultPanel(Clone)/Widget/Win"));
		Player.Click("ResultPanel(Clone)/Widget/Win/BtnBack");
		GameScene.Run(3f);
	}

	// Levels 1 to 4 won: the guide's last part, on to step 17 (the roster's card H_1007).
	private static void ToStepSeventeen()
	{
		TestWorld.StartGame();
		Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		Player.Click("LoginRewardPanel(Clone)/BtnClose");
		for (int i = 1; i <= 4; i++)
		{
			ISingleton<UserInfoMgr>.Instance().SetLevelData(i, 3);
		}
		Player.Click("MainScenePanel(Clone)/Widget/BtnStart");
		GameScene.Run(3f);
		Tap(16, "/togSelectHero");
		Shows(17);
	}

	// Back to the title at step 17 closes the roster; started again, the boss tab moves the guide
	// on to step 18, which takes the card to its container without the roster.
	[Fact]
	public void StepEighteenTakesTheCardToItsContainerWhenTheRosterIsGone()
	{
		ToStepSeventeen();
		Player.Click("MainMenuPanel(Clone)/Widget/BtnBack");
		GameScene.Run(3f);
		Player.Click("MainScenePanel(Clone)/Widget/BtnStart");
		GameScene.Run(3f);
		Player.Click("SelectLevelPanel(Clone)/ToggleBoss");
		Shows(18);
		Assert.True(Player.Active(kGuide + "19/H_1007/btnDemo"));
		Assert.False(ISingleton<UserInfoMgr>.Instance().GetNewbieGuideUIStepNeedShow(6));
	}

	[Fact]
	public void TheGuideRunsFromItsFirstStepToItsEndAndIsNotShownAgain()
	{
		Player.ToMainMenu();
		// Another tab and a locked level leave the step as it is.
		Player.Click(kTabs + "togShop");
		Player.Click(kTabs + "togSelectLevel");
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level3");
		Tap(0, "");
		Tap(1, "/Level1");
		Win();

		// The guide sits over the book after a battle too.
		int nDepth = GameScene.Find("NewbieGuideUIPanel(Clone)").GetComponent<UIPanel>().depth;
		Assert.True(nDepth > GameScene.Find("MainMenuPanel(Clone)").GetComponent<UIPanel>().depth);
		Tap(2, "/togSelectHero");
		Player.Click(kTabs + "togAlbum");
		Tap(3, "/ToggleRemote");
		Tap(5, "/H_1002/btnUse");
		Tap(6, "/togSelectLevel");
		Tap(7, "/Level2");
		Win(true);

		Tap(8, "/togSelectHero");
		Tap(9, "/ToggleSpell");
		Tap(11, "/H_1003/btnUse");
		Tap(12, "/togSelectLevel");
		Tap(13, "/Level3");
		Win();

		Tap(14, "");
		Tap(15, "/Level4");
		Win();

		Tap(16, "/togSelectHero");
		Player.Click(kTabs + "togShop");
		Tap(17, "/H_1007");
		Shows(18);
		Assert.False(ISingleton<UserInfoMgr>.Instance().GetNewbieGuideUIStepNeedShow(6));
		Player.Click(kGuide + "19/H_1007/btnDemo");
		Win();
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL));
		Application.Quit();

		TestWorld.StartGame(LanguageType.Chinese, true);
		Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		Player.Click("MainScenePanel(Clone)/Widget/BtnStart");
		GameScene.Run(3f);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL));
		Assert.False(TestWorld.IsShown(UIWindowID.EN_UIWID_NEWBIEGUIDEUI_PANEL));
	}
}
