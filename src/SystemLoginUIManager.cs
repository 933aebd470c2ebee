/*
 * Start-screen window drawn with immediate-mode GUI. Each GUI event redraws a title and a column
 * of buttons placed at fractions of the screen height. The buttons start level 1 and close this
 * window, open the main or hero-select panel, or show the win or lose result panels.
 */
using UnityEngine;

/// <summary>
/// 启动场景
/// </summary>
public class SystemLoginUIManager : BaseWindow
{
	void Start () {

	}

	void OnGUI(){
		// A new style is created on every OnGUI call, and OnGUI can run several times per frame.
		GUIStyle _style = new GUIStyle ();
		_style.fontSize = 32;
		_style.normal.textColor = Color.white;
		GUI.Label (new Rect (Screen.width / 2 - 60, Screen.height * 1 / 5 - 100 , 100, 50), "童话仙境", _style);
		if (GUI.Button (new Rect(Screen.width / 2 - 100, Screen.height * 1 / 5 , 200, 40), "开始游戏")) {
			Logger.Info("进入游戏");
		    // The level load is requested before this window is closed through the windowID_
		    // inherited from BaseWindow.
		    ISingleton<GameControl>.Instance().LoadLevel(1, 1);
            ISingleton<UIWindowManager>.Instance().CloseWindow(windowID_, true, true);
        }

        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height * 2 / 5, 200, 40), "主界面"))
        {
            ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_MAINSCENE_PANEL, true, false,true, true);
        }

        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height * 3 / 5, 200, 40), "选英雄界面"))
        {
            ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_SELECTHERO_PANEL, true, false,true, true);
        }

        if (GUI.Button(new Rect(Screen.width / 2 - 200, Screen.height * 4 / 5, 200, 40), "胜利界面"))
        {
            // Opens the win panel with fixed arguments instead of values from an actual match.
            ISingleton<ResultPanelMgr>.Instance().ShowWinPanel(888889,0,ChestType.kNormal);
        }

        if (GUI.Button(new Rect(Screen.width / 2, Screen.height * 4 / 5, 200, 40), "失败界面"))
        {
            ISingleton<ResultPanelMgr>.Instance().ShowLosePanel();
        }
    }
}
