using GALNELOR;
using LitJson;
using UnityEngine;

/// <summary>
/// Loads and runs a level. At start it makes the battle's roots: LevelRoot (holding the scene,
/// GoodsRoot, NatureRoot and the enemies), HeroRoot and the battle camera. A level loads behind
/// the loading window toward the battle window: its scene (Prefabs/Scene{id}: ground, goal and
/// props), its map (Data/Level{id}, as MapInfo writes it) with the enemies, goods (stars and the
/// like, under GoodsRoot) and scene objects, its drop-outs (DropOutConfig), and the team
/// (UserInfoMgr) gives the heroes. While it is played the battle's objects are ticked every frame.
/// ClearData tears it all down and tells EN_GAME_DESTROY_COMPLETE.
/// </summary>
public class GameControl : ISingleton<GameControl>
{
	public Transform LevelRoot;
	public Transform HeroRoot;
	public Transform GoodsRoot;
	public Transform NatureRoot;
	public SceneModel SceneData;
	// An instance level (one with an InstanceConfig) has a countdown, and its map is shifted by
	// v3Delta.
	public bool bInstance;
	public Vector3 v3Delta = Vector3.zero;
	// Only a few levels are shipped with a scene and map; the others are played on this one's.
	private const int kDefaultSceneID = 1;
	private CameraController _camera;
	private SchedulerID _tickID;

	public GameControl()
	{
		LevelRoot = new GameObject("LevelRoot").transform;
		HeroRoot = new GameObject("HeroRoot").transform;
		GoodsRoot = new GameObject("GoodsRoot").transform;
		GoodsRoot.parent = LevelRoot;
		NatureRoot = new GameObject("NatureRoot").transform;
		NatureRoot.parent = LevelRoot;
		GameObject goCamera = new GameObject("BattleCamera");
		goCamera.tag = "MainCamera";
		goCamera.AddComponent<Camera>().orthographicSize = 360f;
		_camera = goCamera.AddComponent<CameraController>();
	}

	/// <summary>
	/// Loads the sounds SoundConfig names; SoundManager tells EN_SOUND_COMPLETE when done.
	/// </summary>
	public void InitSound()
	{
		ISingleton<SoundManager>.Instance().Init(ISingleton<SoundConfig>.Instance().GetSoundNameList());
	}

	public void LoadLevel(int nChapterID, int nLevelID)
	{
		UserInfoMgr uim = ISingleton<UserInfoMgr>.Instance();
		uim.CurrSelectChapterID = nChapterID;
		uim.CurrLevelID = nLevelID;
		uim.nReturnFromTrailLevel = 0;
		ISingleton<LoadingPanelMgr>.Instance().StartLoading(SceneType.kBattle, LoadScene, UIWindowID.EN_UIWID_BATTLE_PANEL);
	}

	/// <summary>
	/// Trial level 2001, 2002 or 2003 after the hero's type (melee, remote, spell), played by the
	/// team with the hero in that type's place.
	/// </summary>
	public void LoadTrailLevel(int nHeroID, SelectHeroType eHeroType)
	{
		UserInfoMgr uim = ISingleton<UserInfoMgr>.Instance();
		uim.CurrLevelID = 2001 + (int)eHeroType;
		uim.nReturnFromTrailLevel = nHeroID;
		ISingleton<LoadingPanelMgr>.Instance().StartLoading(SceneType.kBattle, LoadScene, UIWindowID.EN_UIWID_BATTLE_PANEL);
	}

	/// <summary>
	/// Plays the level again; the loading window is already up.
	/// </summary>
	public void Restart()
	{
		LoadScene();
	}

	public void LoadNextLevel()
	{
		ISingleton<UserInfoMgr>.Instance().CurrLevelID++;
		LoadScene();
	}

	/// <summary>
	/// Puts back every object that changed since it was loaded, for a revive.
	/// </summary>
	public void Reset()
	{
		foreach (BaseObject obj in ISingleton<GameObjectManager>.Instance().GetObjectList())
		{
			if (obj.hasChanged)
			{
				obj.Obj.transform.localPosition = obj.initPosition;
				obj.Obj.transform.localRotation = obj.initRotation;
				obj.Obj.transform.localScale = obj.initScale;
				obj.Obj.SetActive(true);
				obj.SetChildProp();
				obj.hasChanged = false;
			}
		}
	}

	/// <summary>
	/// Leaves the level: its objects, the props in use, the roots and the camera go.
	/// </summary>
	public void ClearData()
	{
		FrameScheduler.Stop(_tickID);
		ISingleton<GameObjectManager>.Instance().Clear();
		HeroSpecialSkillMgr.GetSingleton().Release();
		ISingleton<GameDataManager>.Instance().IsPauseGame = true;
		Object.Destroy(LevelRoot.gameObject);
		Object.Destroy(HeroRoot.gameObject);
		Object.Destroy(_camera.gameObject);
		Messenger.Broadcast(SystemEventType.EN_GAME_DESTROY_COMPLETE);
	}

	private void LoadScene()
	{
		int nLevelID = ISingleton<UserInfoMgr>.Instance().CurrLevelID;
		InstanceConfig instance = ISingleton<InstanceConfigMgr>.Instance().GetInstanceByItemID(nLevelID);
		bInstance = instance != null;
		SceneData = bInstance ? instance.sceneModel : new SceneModel { id = nLevelID };
		DownLoadResources.Instance().ResourcesDownload("Data/", "Level" + SceneData.id, LoadMapComplete);
	}

	/// <summary>
	/// A level without a map file is played on the default scene.
	/// </summary>
	private void LoadMapComplete(Object asset, DownLoadResult result)
	{
		TextAsset text = asset as TextAsset;
		if (text == null && SceneData.id != kDefaultSceneID)
		{
			SceneData = new SceneModel { id = kDefaultSceneID };
			DownLoadResources.Instance().ResourcesDownload("Data/", "Level" + SceneData.id, LoadMapComplete);
			return;
		}
		DownLoadResources.Instance().ResourcesDownload("Prefabs/", "Scene" + SceneData.id, LoadSceneComplete);
		MapJson map = JsonMapper.ToObject<MapJson>(text.text);
		Vector3 delta = bInstance ? v3Delta : Vector3.zero;
		foreach (LevelItem item in map.EnemyItemList)
		{
			EnemyModel model = ISingleton<EnemyConfig>.Instance().GetEnemyByItemID(item.id);
			if (model != null)
			{
				EnemyObject enemy = new EnemyObject(model, new Vector3(item.px, item.py, item.pz) + delta,
					new Quaternion(item.r_x, item.r_y, item.r_z, item.r_w), new Vector3(item.s_x, item.s_y, item.s_z));
				ISingleton<GameObjectManager>.Instance().AddAction(enemy);
			}
		}
		foreach (LevelItem item in map.GoodsItemList)
		{
			GoodsModel model = ISingleton<GoodsConfig>.Instance().GetGoodsByItemID(item.id);
			if (model != null)
			{
				GoodsObject goods = new GoodsObject(model, new Vector3(item.px, item.py, item.pz) + delta,
					new Quaternion(item.r_x, item.r_y, item.r_z, item.r_w), new Vector3(item.s_x, item.s_y, item.s_z));
				ISingleton<GameObjectManager>.Instance().AddAction(goods);
			}
		}
		foreach (LevelItem item in map.NatureItemList)
		{
			NatureModel model = ISingleton<NatureConfig>.Instance().GetNatureByItemID(item.id);
			if (model != null)
			{
				NatureData data = new NatureData();
				data.Position = new Vector3(item.px, item.py, item.pz);
				data.Rotation = new Quaternion(item.r_x, item.r_y, item.r_z, item.r_w);
				data.Scale = new Vector3(item.s_x, item.s_y, item.s_z);
				ISingleton<GameObjectManager>.Instance().AddAction(CreateNature(model, data));
			}
		}
		DropOutConfig dropOut = ISingleton<DropOutConfigMgr>.Instance().GetDropOutConfig(SceneData.id);
		if (dropOut != null)
		{
			foreach (GoodsData goods in dropOut.GoodsList)
			{
				DownLoadResources.Instance().ResourcesDownload("Prefabs/", dropOut.strResourceName, goods, PlaceDropOut);
			}
		}
		CreateHeroes();
		_tickID = FrameScheduler.Start(1, 1f, Tick);
		ISingleton<LoadingPanelMgr>.Instance().LoadCompleted();
	}

	/// <summary>
	/// The scene stays where it was made; only the map is shifted on an instance level.
	/// </summary>
	private void LoadSceneComplete(Object asset, DownLoadResult result)
	{
		GameObject scene = Object.Instantiate(asset) as GameObject;
		scene.transform.parent = LevelRoot;
		scene.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// A drop-out (the level's falling trap, strResourceName) hung where the level designer put
	/// it (DropOutInfo), under GoodsRoot.
	/// </summary>
	private void PlaceDropOut(Object asset, DownLoadResult result, object param)
	{
		GoodsData goods = param as GoodsData;
		Transform dropOut = (Object.Instantiate(asset) as GameObject).transform;
		dropOut.parent = GoodsRoot;
		dropOut.localPosition = goods.Position + (bInstance ? v3Delta : Vector3.zero);
		dropOut.localRotation = goods.Rotation;
		dropOut.localScale = goods.Scale;
	}

	/// <summary>
	/// One hero per place of the team, at the start of HeroRoot; the first place plays, or on a
	/// trial level the trial hero in its type's place.
	/// </summary>
	private void CreateHeroes()
	{
		UserInfoMgr uim = ISingleton<UserInfoMgr>.Instance();
		int[] team = uim.GetUsingHeroArray();
		int nIndex = 0;
		if (uim.CurrLevelID == 2001 || uim.CurrLevelID == 2002 || uim.CurrLevelID == 2003)
		{
			team = uim.GetTrailHeroArray();
			nIndex = (int)ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigByHeroID(uim.nReturnFromTrailLevel).eHeroType;
			team[nIndex] = uim.nReturnFromTrailLevel;
		}
		HeroObject[] heroes = new HeroObject[team.Length];
		for (int i = 0; i < team.Length; i++)
		{
			HeroModel model = ISingleton<HeroConfig>.Instance().GetHeroByItemID(team[i]);
			if (model != null)
			{
				heroes[i] = CreateHero(model);
				ISingleton<GameObjectManager>.Instance().AddAction(heroes[i]);
			}
		}
		ISingleton<GameDataManager>.Instance().CameraControl = _camera;
		ISingleton<GameDataManager>.Instance().InitData(heroes, nIndex);
	}

	/// <summary>
	/// The heroes with attacks of their own have their class; the others attack through the skill
	/// components of their prefab only.
	/// </summary>
	private HeroObject CreateHero(HeroModel model)
	{
		switch ((HeroType)(model.Id - 1000))
		{
		case HeroType.candy:
			return new CandyAnnieObject(model, Vector3.zero);
		case HeroType.peter:
			return new PeterPanObject(model, Vector3.zero);
		case HeroType.aladdin:
			return new AladdinObject(model, Vector3.zero);
		case (HeroType)12: // 1012, the ninja frog of HeroConfig, has no HeroType name
			return new NinjaFrogObject(model, Vector3.zero);
		default:
			return new HeroObject(model, Vector3.zero);
		}
	}

	private NatureObject CreateNature(NatureModel model, NatureData data)
	{
		switch (model.Type)
		{
		case NatureType.Tree:
			return new TreeObject(model, data);
		case NatureType.Spring:
			return new SpringObject(model, data);
		case NatureType.Stone:
			return new StoneObject(model, data);
		case NatureType.Trap:
			return new TrapObject(model, data);
		case NatureType.Obstacle:
			return new ObstacleObject(model, data);
		case NatureType.PingPong:
			return new PingPongObject(model, data);
		case NatureType.SingleLoop:
			return new SingleLoopObject(model, data);
		default:
			return new LassoBoltObject(model, data);
		}
	}

	private void Tick()
	{
		if (!ISingleton<GameDataManager>.Instance().IsPauseGame)
		{
			ISingleton<GameObjectManager>.Instance().Update();
		}
	}
}
