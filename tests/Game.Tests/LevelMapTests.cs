using System.Linq;
using UnityEngine;
using Xunit;
using static Battle;

/// <summary>
/// Level 27 of chapter 4 is a matrix level: once won it opens its side levels 101 and 102 on the
/// map. The levels' scenes are closed by walls at the ground's ends; level 2's gate (x 3800) opens
/// while the hold switch at 3600 is held, and its obstacle stands at 1600.
/// </summary>
public class LevelMapTests
{
	private const string kMap = "SelectLevelPanel(Clone)/Widget/SelectLevel/";

	// The player's progress up to nPassedLevel, then the level map on its chapter.
	private static void ToLevelMap(int nChapter, int nPassedLevel)
	{
		TestWorld.StartGame();
		Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		Player.Click("LoginRewardPanel(Clone)/BtnClose");
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		user.SetChapterState(nChapter, true);
		user.SetLevelData(nPassedLevel, 3);
		user.CurrSelectChapterID = nChapter;
		Player.Click("MainScenePanel(Clone)/Widget/BtnStart");
		GameScene.Run(3f);
	}

	private static void Play(string level)
	{
		Player.Click(kMap + level);
		GameScene.Run(3f);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));
	}

	private static float HeroX
	{
		get { return Hero.Obj.transform.position.x; }
	}

	// Level 27 has no map of its own: it is played on level 1's, jumping its trap to the chest.
	[Fact]
	public void TheMatrixLevelWonOpensItsSideLevelsWhoseWinsCountTowardAchievementSeven()
	{
		ToLevelMap(4, 26);
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		user.nFeederLevelCount = 4;
		Assert.False(GameScene.Find(kMap + "Level101").GetComponent<UIButton>().isEnabled);
		Play("Level27");
		Hold("BtnRight", true);
		GameScene.Run(1.5f);
		Press("BtnJump");
		GameScene.Run(5f);
		Assert.True(Player.Active("ResultPanel(Clone)/Widget/Win"));
		Player.Click("ResultPanel(Clone)/Widget/Win/BtnBack");
		GameScene.Run(3f);

		Assert.Equal(3, GameScene.Find(kMap + "Level27").Cast<Transform>().Count(t => t.name == "SelectLevelPoint(Clone)" && t.gameObject.activeSelf));
		foreach (string side in new[] { "Level101", "Level102" })
		{
			Assert.True(GameScene.Find(kMap + side).GetComponent<UIButton>().isEnabled);
			Assert.Equal("selectlevel_feeder_open", GameScene.Find(kMap + side + "/sprFeederLevel").GetComponent<UISprite>().spriteName);
		}
		Play("Level101");
		Hold("BtnRight", true);
		GameScene.Run(3f);
		Assert.True(Player.Active("ResultPanel(Clone)/Widget/Win"));
		Assert.Equal(5, user.nFeederLevelCount);
		Assert.Equal(AchievementGetType.kCanGet, user.GetAchievementState(7));
	}

	// A swipe to the left turns the map to chapter 2, which the normal tab shows again after the boss tab.
	[Fact]
	public void TheNormalTabAfterTheBossTabShowsTheChapterSwipedTo()
	{
		Player.ToMainMenu();
		GameScene.Drag(GameScene.Find("SelectLevelPanel(Clone)/Widget/BtnSlider"), -200f);
		Player.Click("SelectLevelPanel(Clone)/ToggleBoss");
		Player.Click("SelectLevelPanel(Clone)/ToggleNormal");
		Assert.Equal(2, ISingleton<UserInfoMgr>.Instance().CurrSelectChapterID);
		Assert.Equal("蘑菇山谷", Player.Text("SelectLevelPanel(Clone)/Widget/LabTitle"));
	}

	[Fact]
	public void HoldingLeftOnLevelOneStopsTheHeroAtTheWallOfTheGroundsStart()
	{
		Player.ToMainMenu();
		Play("Level1");
		Hold("BtnLeft", true);
		GameScene.Run(8f);
		Assert.Equal(-970f, HeroX);
		Assert.True(Hero.Controller.State.IsGrounded);
		Assert.Equal(0f, Hero.Obj.transform.position.y, 2);
	}

	[Fact]
	public void TheObstacleStopsTheHeroUntilDestroyedAndTheGateUntilItsSwitchIsHeld()
	{
		ToLevelMap(1, 1);
		Play("Level2");
		Hold("BtnRight", true);
		GameScene.Run(6f);
		Assert.Equal(1530f, HeroX);
		ISingleton<GameObjectManager>.Instance().GetObjectList().OfType<ObstacleObject>().Single().CallBackDestroy();
		GameScene.Run(0.5f);
		Assert.True(HeroX > 1600f);

		Hero.Obj.transform.position = new Vector3(3700f, 0f, 0f);
		GameScene.Run(1f);
		Assert.Equal(3750f, HeroX);
		Hold("BtnRight", false);
		Hold("BtnLeft", true);
		GameScene.Run(2f);
		Assert.Equal(0f, Hero.Controller.Speed.x);
		Hold("BtnLeft", false);
		Hold("BtnRight", true);
		GameScene.Run(1f);
		Assert.True(HeroX > 3850f);
	}
}
