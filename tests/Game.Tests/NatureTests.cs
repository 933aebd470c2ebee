using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class NatureTests
{
	private const string kHud = "prefab_ui_battle_panel(Clone)/Widget/";
	private readonly ITestOutputHelper _out;
	public NatureTests(ITestOutputHelper o) { _out = o; }

	private static void PlayLevelTwo()
	{
		TestWorld.StartGame();
		Player.Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		Player.Click("LoginRewardPanel(Clone)/BtnClose");
		ISingleton<UserInfoMgr>.Instance().SetLevelData(1, 3);
		Player.Click("MainScenePanel(Clone)/Widget/BtnStart");
		GameScene.Run(3f);
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level2");
		GameScene.Run(3f);
		Assert.True(TestWorld.IsShown(UIWindowID.EN_UIWID_BATTLE_PANEL));
	}

	[Fact]
	public void Probe()
	{
		PlayLevelTwo();
		GameDataManager gdm = ISingleton<GameDataManager>.Instance();
		GameScene.Find(kHud + "BtnRight").gameObject.SendMessage("OnPress", true);
		for (int i = 0; i < 100; i++)
		{
			if (gdm.Hero.Controller.Speed.x == 0f && gdm.Hero.Controller.State.IsGrounded) GameScene.Find(kHud + "BtnRight").gameObject.SendMessage("OnPress", true);
			GameScene.Run(0.25f);
			Transform h = gdm.Hero.Obj.transform;
			string s = "";
			foreach (BaseObject o in ISingleton<GameObjectManager>.Instance().GetObjectList())
			{
				if (o is NatureObject) s += o.GetType().Name.Substring(0, 4) + "(" + o.Obj.transform.position.x.ToString("0") + "," + o.Obj.transform.position.y.ToString("0") + "," + o.Obj.transform.eulerAngles.z.ToString("0") + (o.Obj.activeSelf ? "" : "X") + ") ";
			}
			_out.WriteLine(i * 0.25f + ": hero " + h.position + " v " + gdm.Hero.Controller.Speed + " g " + gdm.Hero.Controller.State.IsGrounded + " blood " + gdm.GetBlood() + " pause " + gdm.IsPauseGame + " | " + s + " cam " + Camera.main.transform.position + " win " + TestWorld.IsShown(UIWindowID.EN_UIWID_RESULT_PANEL));
		}
	}
}
