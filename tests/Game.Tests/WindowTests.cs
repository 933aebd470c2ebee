/*
 * Tests UIWindowManager's show and close mechanics on a bare scene. It covers creating a view
 * under UI Root with a depth, hiding on a tweened close, restoring position and scale after
 * repeated tweens, the UIHigh layer, particle sorting, and stacking one window on another. No game
 * is started, so windows exist only through explicit ShowWindow, AddShowWindow or ShowTips calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WindowTests
{
	private readonly GameObject _uiRoot;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets a reset world and its own root
	/// object.
	/// </summary>
	public WindowTests()
	{
		TestWorld.Reset();
		// The object must be named "UI Root", because the shown window's parent is asserted to be
		// this transform.
		_uiRoot = new GameObject("UI Root");
	}

	[Fact]
	public void AWindowShownByIDComesFromItsViewUnderUIRootWithItsDepth()
	{
		// 200 is the depth that the view's UIPanel must receive.
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_SPLASH_PANEL, 200);

		SplashPanel splash = Object.FindObjectOfType<SplashPanel>();
		Assert.Equal("SplashPanel(Clone)", splash.name);
		Assert.Same(_uiRoot.transform, splash.transform.parent);
		Assert.Equal(200, splash.GetComponent<UIPanel>().depth);
		Assert.True(ISingleton<UIWindowManager>.Instance().IsActiveWindow(UIWindowID.EN_UIWID_SPLASH_PANEL));
	}

	[Fact]
	public void AWindowClosedWithATweenIsHiddenOnlyWhenTheTweenEnds()
	{
		UIWindowManager manager = ISingleton<UIWindowManager>.Instance();
		ISingleton<TextTipsPanelMgr>.Instance().ShowTips("tip", Vector2.zero);
		TextTipsPanel tips = Object.FindObjectOfType<TextTipsPanel>();
		tips.closeWindowTweenType = WindowTweenType.kZoomOut;

		manager.CloseWindow(UIWindowID.EN_UIWID_TEXT_TIPS_PANEL, false, true);
		// At 0.3 s the zoom-out is still running, so the window stays active. By 0.6 s it is
		// hidden and the manager no longer lists it as active.
		GameScene.Run(0.3f);
		Assert.True(tips.gameObject.activeSelf);
		GameScene.Run(0.3f);
		Assert.False(tips.gameObject.activeSelf);
		Assert.False(manager.IsActiveWindow(UIWindowID.EN_UIWID_TEXT_TIPS_PANEL));
	}

	[Fact]
	public void AWindowClosedAndShownAgainWithTweensComesBackWhereAndAsLargeAsItWas()
	{
		UIWindowManager manager = ISingleton<UIWindowManager>.Instance();
		ISingleton<TextTipsPanelMgr>.Instance().ShowTips("tip", Vector2.zero);
		TextTipsPanel tips = Object.FindObjectOfType<TextTipsPanel>();
		Transform widget = tips.transform.Find("Widget");
		Vector3 pos = widget.localPosition;
		tips.closeWindowTweenType = WindowTweenType.kFadeOutAndMoveUp;
		tips.openWindowTweenType = WindowTweenType.kFadeInAndMoveDown;
		// Two close and show cycles with fade-and-move tweens; 0.6 s per step lets each tween
		// finish. If a cycle left an offset behind, the widget would drift away from pos.
		for (int i = 0; i < 2; i++)
		{
			manager.CloseWindow(UIWindowID.EN_UIWID_TEXT_TIPS_PANEL, false, true);
			GameScene.Run(0.6f);
			ISingleton<TextTipsPanelMgr>.Instance().ShowTips("tip", Vector2.zero);
			GameScene.Run(0.6f);
		}
		Assert.Equal(pos, widget.localPosition);

		// The zoom tweens are checked the same way: after closing and reopening, the scale must be
		// back to one.
		tips.closeWindowTweenType = WindowTweenType.kZoomOut;
		tips.openWindowTweenType = WindowTweenType.kZoomIn;
		manager.CloseWindow(UIWindowID.EN_UIWID_TEXT_TIPS_PANEL, false, true);
		GameScene.Run(0.6f);
		ISingleton<TextTipsPanelMgr>.Instance().ShowTips("tip", Vector2.zero);
		GameScene.Run(0.6f);
		Assert.Equal(Vector3.one, widget.localScale);
	}

	[Fact]
	public void AWindowShownOnTheHighLayerGetsItFromItsFirstShow()
	{
		UIWindowManager manager = ISingleton<UIWindowManager>.Instance();
		int nHigh = LayerMask.NameToLayer("UIHigh");
		// The final true places the window on the UIHigh layer; the test checks the layer on the
		// Widget child.
		manager.ShowWindow(UIWindowID.EN_UIWID_SPLASH_PANEL, true, true);
		Assert.Equal(nHigh, Object.FindObjectOfType<SplashPanel>().transform.Find("Widget").gameObject.layer);
		manager.AddShowWindow(UIWindowID.EN_UIWID_TEXT_TIPS_PANEL, 0, true);
		Assert.Equal(nHigh, Object.FindObjectOfType<TextTipsPanel>().transform.Find("Widget").gameObject.layer);

		// Destroyed, then shown again from the cached view.
		manager.CloseWindow(UIWindowID.EN_UIWID_SPLASH_PANEL, true, false);
		// One frame lets the destruction finish before the window is shown again.
		GameScene.Run(GameScene.FrameTime);
		manager.ShowWindow(UIWindowID.EN_UIWID_SPLASH_PANEL, true, true);
		Assert.Equal(nHigh, Object.FindObjectOfType<SplashPanel>().transform.Find("Widget").gameObject.layer);
	}

	[Fact]
	public void AParticleMarkedBelowItsPanelSortsBelowIt()
	{
		// Builds a panel by hand at depth 5 with no child panels, holding one particle object
		// marked to sort below it.
		GameObject panel = new GameObject("Panel");
		UIParticleSystemControl control = panel.AddComponent<UIParticleSystemControl>();
		control.uiPanel = panel.AddComponent<UIPanel>();
		control.uiPanel.depth = 5;
		control.uiPanelChildren = new UIPanel[0];
		GameObject fx = new GameObject("Fx");
		fx.transform.parent = panel.transform;
		fx.AddComponent<ParticleSystem>();
		Renderer renderer = fx.AddComponent<Renderer>();
		fx.AddComponent<UIParticleSystemType>().Type = UIParticleSystemShowType.BelowPanel;
		// Collects the particle type markers; the test calls this before SetOrder.
		control.GetUIParticleSystemTypeArray();

		control.SetOrder();
		// BelowPanel means the renderer's sorting order must fall below the panel depth of 5.
		Assert.True(renderer.sortingOrder < 5);
	}

	[Fact]
	public void AWindowAddedOnTopKeepsTheOneBeneathActive()
	{
		UIWindowManager manager = ISingleton<UIWindowManager>.Instance();
		manager.ShowWindow(UIWindowID.EN_UIWID_SPLASH_PANEL, true);
		// The tips window is added over the splash; both must remain active.
		ISingleton<TextTipsPanelMgr>.Instance().ShowTips("tip", new Vector2(5f, 6f));

		Assert.True(manager.IsActiveWindow(UIWindowID.EN_UIWID_SPLASH_PANEL));
		Assert.True(manager.IsActiveWindow(UIWindowID.EN_UIWID_TEXT_TIPS_PANEL));
		TextTipsPanel tips = Object.FindObjectOfType<TextTipsPanel>();
		Assert.Equal("tip", tips.labTextTips.text);
		// The tips panel ends up at depth 20.
		Assert.Equal(20, tips.GetComponent<UIPanel>().depth);
	}
}
