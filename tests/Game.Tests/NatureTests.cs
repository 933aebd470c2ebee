using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;
using static Battle;

/// <summary>
/// Level 2 of chapter 1, played from the level map: its map (Data/Level2) puts one of each nature
/// kind along the ground (spring 300, stone 1000, tree 1300, obstacle 1600, rope bolt 2300 at y 350,
/// trap 2700, ping-pong platform 3900 and single-loop platform 4200 at y 88), its drop-out
/// (DropOutConfig) hangs over the start, and its scene (Prefabs/Scene2) holds the props: a crate at
/// 1800 hiding two blocks, a switch at 3000 for the platform at 3300, a hold switch at 3600 for the
/// gate at 3800, the album piece at 4500 and the chest at 4800.
/// </summary>
public class NatureTests
{
	// Level 1 won (the player's progress), then the level map; nHeroID, when given, is owned and put
	// in its place of the team.
	private static int ToLevelMap(int nHeroID)
	{
		TestWorld.StartGame();
		Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		Player.Click("LoginRewardPanel(Clone)/BtnClose");
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		user.SetLevelData(1, 3);
		int nPlace = 0;
		if (nHeroID != 0)
		{
			user.SetHeroOwnInfo(nHeroID, new HeroOwnInfo { nHeroID = nHeroID, bGet = true });
			nPlace = (int)ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigByHeroID(nHeroID).eHeroType;
			int[] team = user.GetUsingHeroArray();
			team[nPlace] = nHeroID;
			user.SetUsingHeroArray(team);
		}
		Player.Click("MainScenePanel(Clone)/Widget/BtnStart");
		GameScene.Run(3f);
		return nPlace;
	}

	// Level 2 from the level map, with nHeroID brought into play by the HUD's Change.
	private static void PlayLevelTwo(int nHeroID = 0)
	{
		int nPlace = ToLevelMap(nHeroID);
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level2");
		GameScene.Run(3f);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));
		for (int i = 0; i < nPlace; i++)
		{
			Press("BtnChange");
		}
	}

	// Holds BtnRight until the hero passes x, pressing it again where a switch stopped the hero and
	// jumping where the obstacle stopped him.
	private static void WalkTo(float x)
	{
		for (float t = 0f; Hero.Obj.transform.position.x < x; t += GameScene.FrameTime)
		{
			Assert.True(t < 20f, "the hero did not reach " + x);
			if (Hero.Controller.Speed.x == 0f && Hero.Controller.State.IsGrounded)
			{
				Hold("BtnRight", false);
				Hold("BtnRight", true);
			}
			float fLastX = Hero.Obj.transform.position.x;
			GameScene.Run(GameScene.FrameTime);
			if (Hero.Controller.Speed.x > 0f && Hero.Controller.State.IsGrounded && Hero.Obj.transform.position.x == fLastX)
			{
				Press("BtnJump");
			}
		}
		Hold("BtnRight", false);
	}

	private static NatureObject Nature<T>() where T : NatureObject
	{
		return ISingleton<GameObjectManager>.Instance().GetObjectList().OfType<T>().Single();
	}

	[Fact]
	public void TheSpringLaunchesTheRunningHeroFarHigherThanAJump()
	{
		PlayLevelTwo();
		WalkTo(600f);
		Assert.True(Hero.Obj.transform.position.y > 300f);
		Assert.Equal(0f, Hero.Player.SpringForce);
	}

	// Pushable kinds: the stone is only marked changed (for a revive to put back); the tree pushed
	// from its left falls to the right, a quarter turn.
	[Fact]
	public void TheRunningHeroPushesTheStoneAndFellsTheTree()
	{
		PlayLevelTwo();
		NatureObject stone = Nature<StoneObject>();
		NatureObject tree = Nature<TreeObject>();
		WalkTo(1200f);
		Assert.True(stone.hasChanged);
		Assert.Equal(0f, tree.Obj.transform.eulerAngles.z);
		WalkTo(1400f);
		GameScene.Run(1f);
		Assert.Equal(270f, tree.Obj.transform.eulerAngles.z, 1);
	}

	// A hero without the Destruction speciality jumps over the obstacle and runs through the crate;
	// Candy Annie's candies blow up both: the crate shows the blocks it hid, one after the other.
	[Fact]
	public void CandyBombsBreakTheObstacleAndTheCrateWhichRevealsItsBlocks()
	{
		PlayLevelTwo(1004);
		Transform block1 = Find("Blocks").Find("Block1");
		Transform block2 = Find("Blocks").Find("Block2");
		Assert.False(block1.gameObject.activeSelf);
		WalkTo(1700f);
		GameScene.Run(0.5f);
		Assert.True(Nature<ObstacleObject>().Obj.activeSelf);
		Assert.True(Find("Crate").gameObject.activeSelf);

		Press("BtnAttack");
		GameScene.Run(0.3f);
		Assert.Null(Find("Crate"));
		Assert.True(block1.gameObject.activeSelf);
		Assert.False(block2.gameObject.activeSelf);
		GameScene.Run(1f);
		Assert.True(block2.gameObject.activeSelf);
		Assert.Equal(Vector3.one, block2.localScale);

		Press("BtnLeft");
		GameScene.Run(2f);
		Press("BtnAttack");
		GameScene.Run(0.3f);
		Assert.False(Nature<ObstacleObject>().Obj.activeSelf);
	}

	// The drop-out hung over the start waits some seconds into the level, then falls on the hero
	// standing there: a blood lost, the drop-out gone.
	[Fact]
	public void TheDropOutFallsOnTheHeroStandingBelowIt()
	{
		PlayLevelTwo();
		Transform dropOut = Find("Trap_DropOut(Clone)");
		Assert.Equal(new Vector3(0f, 500f, 0f), dropOut.position);
		GameScene.Run(3f);
		Assert.Equal(500f, dropOut.position.y);
		Assert.Equal(3, Blood());
		GameScene.Run(5f);
		Assert.Equal(2, Blood());
		Assert.False(Player.Active(kHud + "TopLeft/Blood3"));
		Assert.Null(Find("Trap_DropOut(Clone)"));
	}

	// Jumping below the bolt hooks the hero's rope: it swings at the rope's length, free of gravity,
	// until a second jump lets go.
	[Fact]
	public void JumpingBelowTheRopeBoltHooksTheHeroWhichSwingsUntilItJumpsAgain()
	{
		PlayLevelTwo();
		Transform bolt = Nature<LassoBoltObject>().Obj.transform;
		WalkTo(2200f);
		Press("BtnJump");
		GameScene.Run(0.3f);
		Assert.True(Hero.Player.BehaviorState.IsIgnoreGravity);
		float fRope = (Hero.Obj.transform.position - bolt.position).magnitude;
		float x = Hero.Obj.transform.position.x;
		GameScene.Run(0.5f);
		Assert.Equal(fRope, (Hero.Obj.transform.position - bolt.position).magnitude, 0);
		Assert.True(Hero.Obj.transform.position.x > x + 50f);

		Press("BtnJump");
		Assert.False(Hero.Player.BehaviorState.IsIgnoreGravity);
	}

	// The ping-pong platform goes 200 to the right and back every 4 s; the single-loop one rises for
	// 3 s and starts again from where it was placed.
	[Fact]
	public void ThePlatformsMoveOnTheirOwnPaths()
	{
		PlayLevelTwo();
		Transform pingPong = Nature<PingPongObject>().Obj.transform;
		Transform singleLoop = Nature<SingleLoopObject>().Obj.transform;
		List<float> xs = new List<float>();
		List<float> ys = new List<float>();
		for (int i = 0; i < 150; i++)
		{
			GameScene.Run(GameScene.FrameTime);
			xs.Add(pingPong.position.x);
			ys.Add(singleLoop.position.y);
		}
		Assert.InRange(xs.Min(), 3900f, 3905f);
		Assert.Equal(200f, xs.Max() - xs.Min(), 0);
		Assert.Equal(88f, ys.Min());
		Assert.InRange(ys.Max(), 375f, 388f);
		Assert.Contains(ys.Zip(ys.Skip(1), (a, b) => b - a), d => d < -250f);
	}

	// The switch starts its platform and shows it for 2 s before the camera follows the hero again;
	// the hold switch moves the gate only while the hero stands on it.
	[Fact]
	public void SwitchesMoveTheirPlatformAndGateAndTheCameraShowsThem()
	{
		PlayLevelTwo();
		Transform platform = Find("Platform");
		Transform gate = Find("Gate");
		Transform camera = Camera.main.transform;
		WalkTo(2900f);
		Hold("BtnRight", true);
		GameScene.Run(0.5f);
		Assert.Equal(0f, Hero.Controller.Speed.x);
		Assert.Equal(3300f, camera.position.x);
		float x = platform.position.x;
		GameScene.Run(1f);
		Assert.Equal(x + 100f, platform.position.x, 0);
		Assert.Equal(3300f, camera.position.x);
		GameScene.Run(1f);
		Assert.Equal(Hero.Obj.transform.position.x, camera.position.x);
		Assert.Equal(0f, gate.position.y);

		WalkTo(3500f);
		Hold("BtnRight", true);
		GameScene.Run(0.5f);
		float y = gate.position.y;
		Assert.True(y > 0f);
		GameScene.Run(0.5f);
		Assert.Equal(y + 50f, gate.position.y, 0);
		WalkTo(3665f);
		y = gate.position.y;
		GameScene.Run(1f);
		Assert.Equal(y, gate.position.y);
	}

	// The album piece picked up is the level's find; winning unlocks it, and played again the level
	// no longer shows it.
	[Fact]
	public void TheAlbumPiecePickedUpIsUnlockedByTheWin()
	{
		PlayLevelTwo();
		WalkTo(3500f);
		Hold("BtnRight", true);
		GameScene.Run(2f);
		WalkTo(4500f);
		int nAlbumID, nIndex;
		ISingleton<GameDataManager>.Instance().GetAlbum(out nAlbumID, out nIndex);
		Assert.Equal(1, nAlbumID);
		Assert.Equal(1, nIndex);
		GameScene.Run(1f);
		Assert.Null(Find("Album"));
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		Assert.False(user.GetAlbumState(1, 1).bUnlock);

		Hold("BtnRight", true);
		GameScene.Run(2f);
		Assert.True(Player.Active("ResultPanel(Clone)/Widget/Win"));
		Assert.True(user.GetAlbumState(1, 1).bUnlock);
		Player.Click("ResultPanel(Clone)/Widget/BtnRestart");
		GameScene.Run(3f);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));
		Assert.Null(Find("Album"));
	}

	// Needs PhysicsController to move the hero with what it stands on (HeroObject.cs).
	[Fact]
	public void TheHeroJumpingOnTheSwitchedPlatformRidesIt()
	{
		PlayLevelTwo();
		Transform platform = Find("Platform");
		WalkTo(3240f);
		Hold("BtnRight", true);
		Press("BtnJump");
		for (int i = 0; i < 30 && Hero.Obj.transform.position.x < platform.position.x - 20f; i++)
		{
			GameScene.Run(GameScene.FrameTime);
		}
		Hold("BtnRight", false);
		GameScene.Run(0.5f);
		Assert.Same(platform.gameObject, Hero.Controller.StandingOn);
		float dx = Hero.Obj.transform.position.x - platform.position.x;
		float x = Hero.Obj.transform.position.x;
		GameScene.Run(1f);
		Assert.Same(platform.gameObject, Hero.Controller.StandingOn);
		Assert.Equal(dx, Hero.Obj.transform.position.x - platform.position.x, 0);
		Assert.NotEqual(x, Hero.Obj.transform.position.x, 0);
	}

	// A level's reader, fed a file as DownLoadResources would give it.
	private static void Read(object config, string text)
	{
		MethodInfo reader = config.GetType().GetMethod("LoadResourceConfig", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Same(config, ConfigTests.Load(() => reader.Invoke(config, new object[] { new TextAsset(text), DownLoadResult.DRT_SUCCEED })));
	}

	// Level 2 as loaded is the designer's scene: each scene object marked with its config id, the
	// drop-outs under a DropOutInfo, a path; beside it the level map's markers with the line from
	// level 2. The tools, run as in the editor (not playing), write under Application.dataPath; their
	// files, read by the game's readers, give level 2 and its line again.
	[Fact]
	public void TheDesignerToolsExportLevelTwoAsTheGameLoadsIt()
	{
		ToLevelMap(0);
		TestWorld.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level2");
		GameControl game = ISingleton<GameControl>.Instance();
		for (int i = 0; i < 100 && game.GoodsRoot.childCount == 0; i++)
		{
			GameScene.Run(GameScene.FrameTime);
		}
		Assert.True(ISingleton<GameDataManager>.Instance().IsPauseGame);
		// The loading window hides the level; the designer's scene is shown.
		game.LevelRoot.gameObject.SetActive(true);
		NatureConfig natures = ISingleton<NatureConfig>.Instance();
		foreach (NatureObject nature in ISingleton<GameObjectManager>.Instance().GetObjectList().OfType<NatureObject>())
		{
			ItemType mark = nature.Obj.AddComponent<ItemType>();
			mark.Type = AIType.Nature;
			mark.id = Enumerable.Range(1, 8).First(id => natures.GetNatureByItemID(id) == nature.natureModel);
		}
		game.GoodsRoot.gameObject.AddComponent<DropOutInfo>().ID = 2;
		game.GoodsRoot.GetChild(0).gameObject.AddComponent<DropOutType>().ID = 1;
		GameObject tools = new GameObject("Tools");
		tools.AddComponent<MapInfo>().id_ = 2;
		tools.AddComponent<PathInfo>().ID = 2;
		PathType path = new GameObject("Path").AddComponent<PathType>();
		path.ID = 7;
		new GameObject("Point").transform.parent = path.transform;
		path.transform.GetChild(0).localPosition = new Vector3(1.5f, -2f, 0f);

		GameObject item = new GameObject("Item");
		new GameObject("labLevel").AddComponent<UILabel>().transform.parent = item.transform;
		SelectLevelPanelDeveloper developer = tools.AddComponent<SelectLevelPanelDeveloper>();
		developer.Item = item;
		developer.ItemParent = new GameObject("Items");
		developer.ItemHideParent = new GameObject("Hidden");
		developer.itemPoint = new GameObject("PointMark");
		developer.itemPointParent = new GameObject("PointMarks");
		developer.LoadListLevelPoints(1);
		Transform level2 = developer.ItemParent.transform.Cast<Transform>().First(t => t.Find("labLevel").GetComponent<UILabel>().text == "2");
		InversePosition line = new GameObject("Line").AddComponent<InversePosition>();
		line.transform.parent = level2;
		line.gameObject.AddComponent<SelectLevelPanelDeveloperType>();
		line.path = line.gameObject.AddComponent<DG.Tweening.DOTweenPath>();
		line.path.wps.Add(level2.position + new Vector3(60f, -60f, 0f));
		line.vecPos = new Vector3[0];

		Application.isPlaying = false;
		try
		{
			tools.GetComponent<MapInfo>().BuildMap();
			game.GoodsRoot.GetComponent<DropOutInfo>().BuildDropOut();
			tools.GetComponent<PathInfo>().BuildPath();
			developer.SaveLevelPathData();
		}
		finally
		{
			Application.isPlaying = true;
		}
		string[] files = { "Level2.txt", "DropOut2.txt", "Path2.txt", "LevelLineConfig.txt" };
		string[] texts = files.Select(f => File.ReadAllText(Path.Combine(Application.dataPath, f))).ToArray();
		foreach (string f in files)
		{
			File.Delete(Path.Combine(Application.dataPath, f));
		}

		string shipped = ((TextAsset)Resources.Load("Data/Level2")).text;
		Assert.Equal(JsonMapper.ToJson(JsonMapper.ToObject<MapJson>(shipped)), JsonMapper.ToJson(JsonMapper.ToObject<MapJson>(texts[0])));

		DropOutConfigMgr dropOuts = new DropOutConfigMgr();
		Read(dropOuts, "nID\tstrResourceName\tDropOutItemList\n2\tTrap_DropOut\t" + texts[1] + "\n");
		GoodsData goods = dropOuts.GetDropOutConfig(2).GoodsList.Single();
		GoodsData shippedGoods = ISingleton<DropOutConfigMgr>.Instance().GetDropOutConfig(2).GoodsList.Single();
		Assert.Equal(shippedGoods.Position, goods.Position);
		Assert.Equal(shippedGoods.Rotation, goods.Rotation);
		Assert.Equal(shippedGoods.Scale, goods.Scale);

		Read(new PathConfigMgr(), texts[2]);

		LevelLinesConfig lines = new LevelLinesConfig();
		Read(lines, texts[3]);
		LevelPathItemInfo point = lines.GetLevelLines(2, 0).Single();
		LevelPathItemInfo shippedPoint = ISingleton<LevelLinesConfig>.Instance().GetLevelLines(2, 0).Single();
		Assert.Equal(new[] { shippedPoint.px, shippedPoint.py, shippedPoint.pz }, new[] { point.px, point.py, point.pz });
	}
}
