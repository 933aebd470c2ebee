/*
 * Fills the diamond shop page with one item per entry in the buy-diamond configuration, and
 * scrolls that list with previous and next buttons. Start raises the scroll view's panel depth
 * above the root panel. Each OnEnable attaches the button listeners and rebuilds the list from
 * scratch. OnDisable detaches the listeners again.
 */
using UnityEngine;

using System.Collections.Generic;

public class ShopDiamondWidget : MonoBehaviour 
{
	public GameObject goRoot;
	public GameObject goGrid;
	public GameObject goItem;
	public UIButton btnPrevious;
	public UIButton btnNext;
	public UIScrollView scrollView;
	public UIScrollBar scrollbar;
	
	private EventDelegate _edClickPrevious;
	private EventDelegate _edClickNext;
	
	private bool _bInitListener = false;
	#region Unity Function
	
	/// <summary>
	/// 初始化
	/// </summary>
	private void Awake()
	{
		InitData();
	}
	
	/// <summary>
	/// 第一次启动
	/// </summary>
	private void Start () 
	{
		UIPanel panel = goRoot.transform.GetComponent<UIPanel>();
		if(panel != null)
		{
			// One above the root panel's depth, so the scrolled items draw over the page behind
			// them. With no UIPanel on goRoot, the depth is left unchanged.
			scrollView.panel.depth = panel.depth + 1;
		}
		
	}
	
	/// <summary>
	/// 显示窗体
	/// </summary>
	private void OnEnable()
	{
		AddListener();
		GetData();
	}
		
	/// <summary>
	/// 隐藏窗体
	/// </summary>
	private void OnDisable()
	{
		RemoveListener();
	}
	
	#endregion
	
	#region Panel Function
	
	/// <summary>
	/// 初始化面板数据
	/// </summary>
	private void InitData()
	{
		_edClickPrevious = new EventDelegate(OnClickPrevious);
		_edClickNext = new EventDelegate(OnClickNext);
	}
	
	/// <summary>
	/// 添加listener
	/// </summary>
	private void AddListener()
	{
		if(_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		
		EventDelegate.Add(btnPrevious.onClick, _edClickPrevious);
		EventDelegate.Add(btnNext.onClick, _edClickNext);
	}
	
	
	/// <summary>
	/// 移除listener
	/// </summary>
	private void RemoveListener()
	{
		if(!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		
		EventDelegate.Remove(btnPrevious.onClick, _edClickPrevious);
		EventDelegate.Remove(btnNext.onClick, _edClickNext);
	}
	
	/// <summary>
	/// 根据Config，构造界面物品
	/// </summary>
	private void GetData()
	{
		// Old rows are destroyed first. Without this, each re-enable would add another full set of
		// items.
		NGUITools.DestroyChildren(goGrid.transform);
		Dictionary<int, BuyDiamondConfig> dict = ISingleton<BuyDiamondConfigMgr>.Instance().GetBuyDiamondConfigDict();
		foreach(KeyValuePair<int, BuyDiamondConfig> pair in dict)
		{
			BuyDiamondConfig config = pair.Value;
			
			// Config fields are copied into a separate info object, so each item receives its own
			// BuyDiamondItemInfo instance.
			BuyDiamondItemInfo info = new BuyDiamondItemInfo();
			info.nID = config.nID;
			info.nGive = config.nGive;
			info.nCost = config.nCost;
			info.nNum = config.nNum;
			info.strImage = config.strImage;
			info.fGivePercent = config.fGivePercent;
			
			GameObject go = NGUITools.AddChild(goGrid, goItem);
			if(go != null)
			{
				BuyDiamondItem item = go.GetComponent<BuyDiamondItem>();
				if(item != null)
				{
					item.SetData(info);
				}
			}
		}
		// The list is reset to the start, and the grid is flagged to lay out the new children on
		// its next update.
		scrollbar.value = 0;
		goGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// 响应点击前翻按钮
	/// </summary>
	private void OnClickPrevious()
	{
		// Each click moves a tenth of the scrollbar's 0–1 range. For example, 0.3 becomes 0.2.
		scrollbar.value -= 0.1f;
	}
	
	/// <summary>
	/// 响应点击后翻按钮
	/// </summary>
	private void OnClickNext()
	{
		scrollbar.value += 0.1f;
	}
	
	
	#endregion
}
