using System;
using UnityEngine;

/// <summary>
/// Starts the game as Unity would and turns typed lines into touches:
/// click PATH, press PATH / release PATH (a touch held down), drag PATH DX (a swipe DX pixels
/// across), type PATH TEXT, wait SECONDS,
/// back (the phone's back key), quit. PATH is below "UI Root".
/// Options: --english, --billing-port N (the local billing stand-in's port; a free one by default).
/// After each line it prints the shown windows whenever they change.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Application.persistentDataPath;
		LanguageType language = Array.IndexOf(args, "--english") >= 0 ? LanguageType.English : LanguageType.Chinese;
		// The phone-bill and top-up services are the local billing stand-in, on a free port unless one is named.
		int port = Array.IndexOf(args, "--billing-port");
		BillingServer billing = new BillingServer();
		billing.Start(port >= 0 ? int.Parse(args[port + 1]) : 0);
		IdentifyPanelMgr.strHost = billing.url;
		GameScene.Load(language);
		string last = null;
		Step(1, ref last);
		string line;
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] parts = line.Trim().Split(' ', 3);
			Transform target = parts.Length > 1 ? GameScene.Find(parts[1]) : null;
			switch (parts[0])
			{
				case "click" when target != null:
					target.gameObject.SendMessage("OnClick");
					Step(1, ref last);
					break;
				case "type" when target != null && target.GetComponent<UIInput>() != null:
					target.GetComponent<UIInput>().value = parts.Length > 2 ? parts[2] : "";
					Step(1, ref last);
					break;
				case "wait":
					Step((int)Math.Round(float.Parse(parts[1]) / GameScene.FrameTime), ref last);
					break;
				case "press" when target != null:
				case "release" when target != null:
					target.gameObject.SendMessage("OnPress", parts[0] == "press");
					Step(1, ref last);
					break;
				case "drag" when target != null:
					GameScene.Drag(target, parts.Length > 2 ? float.Parse(parts[2]) : 0f);
					Step(1, ref last);
					break;
				case "back":
					// The phone's back key: the native side calls SDKController.OnGameQuit.
					SDKController.GetSingleton().OnGameQuit();
					Step(1, ref last);
					break;
				case "quit":
					Application.Quit();
					break;
				case "":
					break;
				default:
					Console.WriteLine("? " + line);
					break;
			}
		}
		Application.Quit();
		billing.Stop();
		Console.WriteLine("saved, bye");
	}

	private static void Step(int frames, ref string last)
	{
		for (int i = 0; i < frames; i++)
		{
			EngineLoop.RunFrame(GameScene.FrameTime);
			// Leaves an HTTP answer time to arrive, as frames take time on a phone.
			System.Threading.Thread.Sleep(2);
			string now = GameScene.Describe();
			if (now != last)
			{
				Console.WriteLine("-- " + Time.realtimeSinceStartup.ToString("0.00") + "s");
				Console.Write(now);
				last = now;
			}
		}
	}
}
