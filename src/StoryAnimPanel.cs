/*
 * Plays the story animation chosen in StoryAnimPanelMgr.Type when shown, then closes the window
 * and broadcasts EN_UI_STORYANIM_FINISH.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class StoryAnimPanel : BaseWindow
{
	public GameObject goStoryAnim1;

	private void OnEnable()
	{
		Play();
	}

	private void Play()
	{
		StoryAnimType type = ISingleton<StoryAnimPanelMgr>.Instance().Type;
		// Only StoryAnim1 is handled; for any other type nothing completes, so the window stays
		// open and no finish event is sent.
		switch (type)
		{
			case StoryAnimType.StoryAnim1:
				goStoryAnim1.transform.DOScale(2f, 2f);
				// Scale and rotation both last 2 seconds, but only the rotation tween's completion
				// triggers the finish.
				goStoryAnim1.transform.DORotate(new Vector3(0, 0, 180f), 2, RotateMode.LocalAxisAdd).OnComplete(() =>
				{
					StoryAnimFinish();
				});
				break;
		}
	}

	private void StoryAnimFinish()
	{
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_STORYANIM_PANEL, true, true);
		Messenger.Broadcast(UIEventType.EN_UI_STORYANIM_FINISH);
	}
}
