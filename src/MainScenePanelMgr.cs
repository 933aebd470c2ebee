/*
 * A singleton that records which entrance animation the main scene panel should play, plus an
 * optional completion callback, before asking UIWindowManager to show it; MainScenePanel reads
 * both in InitUI.
 */
using UnityEngine;
using System;

/// <summary>
/// 主场景面板动画的类型
/// </summary>
public enum MainScenePanelAnimType
{
	kNone,
	kAlphaWithBook,		//闪光动画然后播放书本动画
	kAlpha,				//闪光动画，动画完成后调用回调
}

public class MainScenePanelMgr : ISingleton<MainScenePanelMgr>
{
	public MainScenePanelAnimType type;
	public Action animCompleteCallback;
	public void ShowMainScenePanel()
	{
		// animCompleteCallback is left unchanged here, and the kNone path in InitUI never calls
		// it.
		type = MainScenePanelAnimType.kNone;
		UIWindowManager.Instance().ShowWindow(UIWindowID.EN_UIWID_MAINSCENE_PANEL);
	}

	public void ShowMainScenePanelWithAlphaAnimWithBook(Action callback)
	{
		type = MainScenePanelAnimType.kAlphaWithBook;
		animCompleteCallback = callback;
		UIWindowManager.Instance().AddShowWindow(UIWindowID.EN_UIWID_MAINSCENE_PANEL);
	}

	public void ShowMainScenePanelWithAlphaAnim(Action callback)
	{
		type = MainScenePanelAnimType.kAlpha;
		animCompleteCallback = callback;
		UIWindowManager.Instance().AddShowWindow(UIWindowID.EN_UIWID_MAINSCENE_PANEL);
	}
}
