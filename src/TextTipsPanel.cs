/*
 * Copies the text and position stored by TextTipsPanelMgr.ShowTips onto the tip label each time
 * the panel is enabled.
 */
using UnityEngine;

public class TextTipsPanel : BaseWindow
{
	public GameObject goTextTips;
	public UILabel labTextTips;

	void OnEnable()
	{
		goTextTips.transform.localPosition = ISingleton<TextTipsPanelMgr>.Instance().v2Position;
		labTextTips.text = ISingleton<TextTipsPanelMgr>.Instance().strTextTips;
	}
}
