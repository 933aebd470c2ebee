/*
 * For English, fades out an intro screen before handing off to the main scene; other languages go
 * to the main scene at once.
 */
using System;
using UnityEngine;
using DG.Tweening;


public class TipsPanel : BaseWindow
{
	public UIPanel panel;
	public UITexture textureStartBg;

	void OnEnable()
	{
		if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.English)
		{
			// Background alpha goes from 1 to 0 over 1 second, then the whole panel's alpha from 1
			// to 0 over 2 seconds, so the handoff starts after about 3 seconds.
			DOTween.To(alpha =>
			{
				textureStartBg.color = new Color(0, 0, 0, alpha);
			}, 1, 0, 1).OnComplete(() =>
			{
				DOTween.To(value =>
				{
					panel.alpha = value;
				}, 1, 0, 2).OnComplete(() =>
				{
					showMainPanel();

				});
			});
		}
		else
		{
			showMainPanel();
		}
	}

	private void showMainPanel()
	{
		// This window is closed only from the callback passed to the main scene transition.
		ISingleton<CutScenesPanelMgr>.Instance().ShowMainScenePanelWithAlphaAnim(() =>
		{
			ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_TIPS_PANEL, true, true);
		});
	}

	private void OnDisable()
	{
	}
}
