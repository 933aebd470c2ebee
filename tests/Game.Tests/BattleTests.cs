using UnityEngine;
using Xunit;

public class BattleTests
{
	private const string kHud = "prefab_ui_battle_panel(Clone)/Widget/";

	// From the level map into level 1's battle.
	private static void PlayLevelOne()
	{
		Player.ToMainMenu();
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level1");
		GameScene.Run(3f);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));
	}

	private static void RunUntil(UIWindowID id, float seconds)
	{
		for (float t = 0f; t < seconds && !TestWorld.IsShown(id); t += 0.5f)
		{
			GameScene.Run(0.5f);
		}
	}

	[Fact]
	public void RunningToTheGoalWinsTheLevelAndOpensTheNextOne()
	{
		PlayLevelOne();
		GameScene.Find(kHud + "BtnRight").gameObject.SendMessage("OnPress", true);
		RunUntil(UIWindowID.EN_UIWID_RESULT_PANEL, 30f);

		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_RESULT_PANEL));
		Assert.True(Player.Active("ResultPanel(Clone)/Widget/Win"));
		Assert.True(user.GetLevelPassed(1));
		Assert.True(user.GetLevelCanPlay(2));

		Player.Click("ResultPanel(Clone)/Widget/Win/BtnBack");
		GameScene.Run(3f);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_SELECTLEVEL_PANEL));
	}
}
