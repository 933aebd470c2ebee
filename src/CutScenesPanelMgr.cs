/*
 * Sets the flag and callback that CutScenesPanel reads on enable, then opens it: a plain show
 * clears the flag, while the other method sets it and queues the window.
 */
using UnityEngine;
using System;

public class CutScenesPanelMgr : ISingleton<CutScenesPanelMgr>
{
	public bool _bAlpha;
	public Action animCompleteCallback;

	public void ShowCutScenesPanel()
	{
		_bAlpha = false;
		ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_CUTSCENES_PANEL);
	}

	public void ShowMainScenePanelWithAlphaAnim(Action callback)
	{
		_bAlpha = true;
		animCompleteCallback = callback;
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_CUTSCENES_PANEL);
	}
}
