/*
 * Builds the hero shop page from the select-hero configuration and scrolls it with previous and
 * next buttons. Entries with no positive price are skipped. Each remaining entry gets an
 * instantiated item that receives a filled ShopHeroItemInfo through SetData. Start raises the
 * scroll view's panel depth above the root panel. Each OnEnable attaches the button listeners and
 * rebuilds the whole list, and OnDisable detaches them.
 */
using UnityEngine;

using System.Collections.Generic;

public class ShopHeroWidget : MonoBehaviour 
{
	public GameObject goRoot;
	public GameObject goGrid;
	public GameObject goItem;
	public UIScrollBar scrollbar;
	public UIScrollView scrollView;
	public UIButton btnPrevious;
	public UIButton btnNext;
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
		
		// The handlers take a GameObject because they are attached through UIEventListener.
		// Removal uses equal delegates on the same methods.
		UIEventListener.Get(btnNext.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickNext);
		UIEventListener.Get(btnPrevious.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickPrevious);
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
		
		UIEventListener.Get(btnNext.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickNext);
		UIEventListener.Get(btnPrevious.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickPrevious);
	}


	/// <summary>
	/// 根据Config，构造界面物品
	/// </summary>
	private void CreateItem()
	{
		// Existing rows are cleared, so each enable shows exactly one item per priced hero.
		NGUITools.DestroyChildren(goGrid.transform);

        Dictionary<int, SelectHeroConfig> mapSelectHero = ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigDict();
        foreach (KeyValuePair<int, SelectHeroConfig> kvSelectHero in mapSelectHero)
		{
            // Heroes priced at 0 or below never appear in the shop.
            if (kvSelectHero.Value.nPrice <= 0)
			{
				continue;
			}
			GameObject go = NGUITools.AddChild(goGrid, goItem);
			if(go != null)
			{
				ShopHeroItem item = go.GetComponent<ShopHeroItem>();
				if(item != null)
				{
					ShopHeroItemInfo info = new ShopHeroItemInfo();
                    info.nID = kvSelectHero.Value.nHeroID;
                    info.nPrice = kvSelectHero.Value.nPrice;
                    info.strHeroName = kvSelectHero.Value.strHeroName;
					// Ability entries are looked up by hero ID and passed along, so the detail
					// panel opened from the item can show them.
					info.strDetailList = ISingleton<HeroAbilityConfigMgr>.Instance().GetHeroAbilityConfigByHeroID( kvSelectHero.Value.nHeroID );
                    info.strHeroIcon = kvSelectHero.Value.strHeroIcon;
					info.nBuyType = kvSelectHero.Value.nBuyType;

                    info._eHeroType = kvSelectHero.Value.eHeroType;
					
					// SetData also activates the item and refreshes its buy button from the
					// player's current ownership.
					item.SetData(info);
				}
			}
		}
		scrollbar.value = 0;
		goGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	
	/// <summary>
	/// 响应点击前翻按钮
	/// </summary>
	private void OnClickPrevious(GameObject go)
	{
		// The step is a tenth of the 0–1 scrollbar range per click.
		scrollbar.value -= 0.1f;
	}
	
	/// <summary>
	/// 响应点击后翻按钮
	/// </summary>
	private void OnClickNext(GameObject go)
	{
		scrollbar.value += 0.1f;
	}
	#endregion
}
