/*
 * Records which story animation to play and queues the story animation window, whose panel reads
 * Type on enable. CloseStoryAnimPanel closes that window directly.
 */
using System;

public class StoryAnimPanelMgr : ISingleton<StoryAnimPanelMgr>
{
	public StoryAnimType Type;

	public void ShowStoryAnimPanel(StoryAnimType type)
	{
		Type = type;
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_STORYANIM_PANEL, 0, false, true);
	}

	public void CloseStoryAnimPanel()
	{
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_STORYANIM_PANEL, true, true);
	}
}
