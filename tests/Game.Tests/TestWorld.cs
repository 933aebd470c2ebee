using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A fresh scene for each test: no objects, no listeners, no singletons, an empty save folder.</summary>
static class TestWorld
{
	internal static void Reset(bool bKeepSave = false)
	{
		EngineLoop.Reset();
		Messenger.Cleanup();
		foreach (Type type in typeof(ISingleton<>).Assembly.GetTypes())
		{
			Type baseType = type.BaseType;
			if (baseType != null && baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(ISingleton<>))
			{
				baseType.GetMethod("Destroy").Invoke(null, null);
			}
		}
		if (!bKeepSave)
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		}
		EngineLoop.Reset();
	}

	/// <summary>Starts the game through the host's scene and runs it to the intro cut-scenes.</summary>
	internal static void StartGame(LanguageType language = LanguageType.Chinese, bool bKeepSave = false)
	{
		Reset(bKeepSave);
		GameScene.Load(language);
		GameScene.Run(7f);
	}

	/// <summary>A touch on the object at that path below UI Root, then a frame.</summary>
	internal static void Click(string path)
	{
		Transform target = GameScene.Find(path);
		Assert.True(target != null, "nothing at " + path);
		target.gameObject.SendMessage("OnClick");
		GameScene.Run(GameScene.FrameTime);
	}

	internal static void Type(string path, string text)
	{
		GameScene.Find(path).GetComponent<UIInput>().value = text;
	}

	internal static bool IsShown(UIWindowID id)
	{
		return ISingleton<UIWindowManager>.Instance().IsActiveWindow(id);
	}
}

/// <summary>What a player does on the way to and in the book's pages, shared by the hero, shop and reward tests.</summary>
static class Player
{
	/// <summary>A new player's start: skip the intro, close the login reward, press Start.</summary>
	internal static void ToMainMenu()
	{
		TestWorld.StartGame();
		Click("CutScenesPanel(Clone)/Widget/BtnSkip");
		Click("LoginRewardPanel(Clone)/BtnClose");
		Click("MainScenePanel(Clone)/Widget/BtnStart");
		GameScene.Run(3f);
	}

	/// <summary>A touch, then a second for the windows it opens.</summary>
	internal static void Click(string path)
	{
		TestWorld.Click(path);
		GameScene.Run(1f);
	}

	/// <summary>A buy button, then OK on the confirmation.</summary>
	internal static void Buy(string path)
	{
		Click(path);
		Click("BuyConfirmPanel(Clone)/Widget/BtnOK");
	}

	internal static string Text(string path)
	{
		return GameScene.Find(path).GetComponent<UILabel>().text;
	}

	internal static bool Active(string path)
	{
		return GameScene.Find(path).gameObject.activeInHierarchy;
	}
}

/// <summary>What a player does in battle, shared by the battle, hero and nature tests.</summary>
static class Battle
{
	internal const string kHud = "prefab_ui_battle_panel(Clone)/Widget/";

	internal static HeroObject Hero
	{
		get { return ISingleton<GameDataManager>.Instance().Hero; }
	}

	// A touch held down on a HUD button (true) or let go, then a frame.
	internal static void Hold(string button, bool bDown)
	{
		GameScene.Find(kHud + button).gameObject.SendMessage("OnPress", bDown);
		GameScene.Run(GameScene.FrameTime);
	}

	// A touch on a HUD button and its release.
	internal static void Press(string button)
	{
		Hold(button, true);
		Hold(button, false);
	}

	internal static Transform Find(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == name);
	}

	// The lives lit on the HUD.
	internal static int Blood()
	{
		int n = 0;
		for (int i = 1; i <= 3; i++)
		{
			n += Player.Active(kHud + "TopLeft/Blood" + i) ? 1 : 0;
		}
		return n;
	}
}
