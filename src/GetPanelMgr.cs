/*
 * Stores the reward list and the close callback that GetPanel reads, then queues the get panel
 * window through UIWindowManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetPanelMgr : ISingleton<GetPanelMgr>
{
	public Action callback;
	
	//获得道具类型列表
	public List<GetInfo> getInfoList = new List<GetInfo>();
	
	//添加获得界面
	public void ShowGetPanel(List<GetInfo> list, Action _callback = null)
	{
		getInfoList = list;
		callback = _callback;
		ISingleton<UIWindowManager>.Instance().AddShowWindow(UIWindowID.EN_UIWID_GET_PANEL, 200, true);
	}
}
