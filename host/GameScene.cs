using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The first scene, as Unity loads it: "UI Root" with its "UI_Camera", and the object carrying
/// GameMain and SDKController with their serialized values. Frames run at the game's 30 per second.
/// </summary>
public static class GameScene
{
	public const float FrameTime = 1f / 30f;

	public static GameObject UIRoot { get; private set; }

	public static GameObject Load(LanguageType language)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		UIRoot = new GameObject("UI Root");
		UIRoot.layer = LayerMask.NameToLayer("UI");
		GameObject uiCamera = new GameObject("UI_Camera");
		uiCamera.transform.SetParent(UIRoot.transform, false);
		uiCamera.AddComponent<Camera>();

		// Serialized values are in place before Awake, as when Unity loads a scene.
		GameObject main = new GameObject("GameMain");
		main.SetActive(false);
		GameMain gameMain = main.AddComponent<GameMain>();
		gameMain.languageType = language;
		gameMain.bInitSDK = true;
		gameMain.UIRoot_ = UIRoot.transform;
		SDKController sdk = main.AddComponent<SDKController>();
		sdk.bEnableYiDongMM = false;
		sdk.bEnableBaiduSDK = false;
		main.SetActive(true);
		return main;
	}

	public static void Run(float seconds)
	{
		for (float t = 0f; t < seconds - 1e-4f; t += FrameTime)
		{
			EngineLoop.RunFrame(FrameTime);
		}
	}

	/// <summary>A swipe on the object: NGUI's drag messages, the touch moving dx pixels across.</summary>
	public static void Drag(Transform target, float dx)
	{
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		target.gameObject.SendMessage("OnDragStart");
		Input.mousePosition += new Vector3(dx, 0f, 0f);
		target.gameObject.SendMessage("OnDragEnd");
	}

	/// <summary>The text stand-in for the renderer: each shown window with its active widgets by path.</summary>
	public static string Describe()
	{
		StringBuilder sb = new StringBuilder();
		foreach (Transform child in UIRoot.transform)
		{
			BaseWindow window = child.GetComponent<BaseWindow>();
			if (window == null || !child.gameObject.activeInHierarchy)
			{
				continue;
			}
			sb.AppendLine("[" + child.name + "] " + window.windowID_ + " depth " + child.GetComponent<UIPanel>().depth);
			foreach (Component c in child.GetComponentsInChildren<Component>())
			{
				string line = Widget(c);
				if (line != null)
				{
					sb.AppendLine("  " + Path(c.transform) + " " + line);
				}
			}
		}
		return sb.ToString();
	}

	/// <summary>A path below UI Root; a name that several siblings share carries its place, "Item[2]".</summary>
	public static string Path(Transform t)
	{
		List<string> names = new List<string>();
		for (; t != null && t != UIRoot.transform; t = t.parent)
		{
			List<Transform> same = t.parent.Cast<Transform>().Where(c => c.name == t.name).ToList();
			names.Insert(0, same.Count > 1 ? t.name + "[" + same.IndexOf(t) + "]" : t.name);
		}
		return string.Join("/", names);
	}

	public static Transform Find(string path)
	{
		Transform t = UIRoot.transform;
		foreach (string part in path.Split('/'))
		{
			int open = part.LastIndexOf('[');
			string name = open > 0 && part.EndsWith("]") ? part.Substring(0, open) : part;
			int index = open > 0 && part.EndsWith("]") ? int.Parse(part.Substring(open + 1, part.Length - open - 2)) : 0;
			t = t.Cast<Transform>().Where(c => c.name == name).Skip(index).FirstOrDefault();
			if (t == null)
			{
				return null;
			}
		}
		return t;
	}

	private static string Widget(Component c)
	{
		switch (c)
		{
			case UILabel label: return "label \"" + label.text.Replace("\n", "\\n") + "\"";
			case UISprite sprite: return "sprite " + sprite.spriteName;
			case UIToggle toggle: return "toggle " + (toggle.value ? "on" : "off");
			case UIButton button: return button.isEnabled ? "button" : "button (disabled)";
			case UISlider slider: return "slider " + slider.value.ToString("0.00");
			case UIInput input: return "input \"" + input.value + "\"";
			default: return null;
		}
	}
}
