/*
 * Fills the prop shop page with one ShopPropItem per PropType value. Each item grants 1 unit for a
 * cost of 10, and the list is rebuilt on every enable. Start raises the scroll view's panel depth
 * above the root panel. The listener methods here only flip their flag.
 */
using UnityEngine;


public class ShopPropWidget : MonoBehaviour 
{
	public GameObject goRoot;
	public GameObject goGrid;
	public GameObject goItem;
	public UIScrollView scrollView;
	
	/// <summary>
	/// 是否初始化过
	/// </summary>
	private bool _bInitListener = false;
	#region Unity Function
	
	/// <summary>
	/// 第一次启动
	/// </summary>
	private void Start () 
	{
		//设置panel的depth
		UIPanel panel = goRoot.transform.GetComponent<UIPanel>();
		if(panel != null)
		{
			scrollView.panel.depth = panel.depth + 1;
		}
		
	}
	
	/// <summary>
	/// 显示窗体
	/// </summary>
	private void OnEnable()
	{
		AddListener();
		CreateItem();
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
	/// 添加listener
	/// </summary>
	private void AddListener()
	{
		if(_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		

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
		
	}

	/// <summary>
	/// 根据Config，构造界面物品
	/// </summary>
	private void CreateItem()
	{
		NGUITools.DestroyChildren(goGrid.transform);
				
		// Enum.GetValues yields every PropType value, so adding one to the enum adds a shop row.
		// The new row also needs a matching title entry and sprite.
		foreach(PropType type in System.Enum.GetValues(typeof(PropType)))
		{
			GameObject go = NGUITools.AddChild(goGrid, goItem);
			if(go != null)
			{
				ShopPropItem item = go.GetComponent<ShopPropItem>();
				if(item != null)
				{
					PropItemInfo info = new PropItemInfo();
					info.propType = type;
					info.nNum = 1;
					info.fCost = 10f;
					item.SetData(info);
				}
			}
		}
		// The grid is flagged to lay out the newly added items on its next update.
		goGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	#endregion
}
