/*
 * One prop row of the shop, together with the PropItemInfo it displays. SetData shows the cost, an
 * icon named from the prop type, and a localized title with the owned count. Buying disables the
 * button and checks diamonds. It then either opens the buy-diamond panel or deducts the cost and
 * shows the reward through the get panel. ResetButtonState runs again on the path that opens the
 * buy-diamond panel, and is passed to the get panel on the path that grants the prop.
 */
using UnityEngine;

/// <summary>
/// Row data: which prop, how many one purchase grants, and its diamond cost.
/// </summary>
public class PropItemInfo 
{
	public PropType propType = PropType.kCover;
	public int nNum = 0;
	public float fCost = 0f;
}

public class ShopPropItem : MonoBehaviour 
{
	public UILabel labTitle;
	public UISprite sprIcon;
	public UILabel labCost;
	public UIButton btnBuy;
	
	public PropItemInfo _itemInfo;
	
	/// <summary>
	/// 是否初始化过
	/// </summary>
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
	/// 显示
	/// </summary>
	private void OnEnable()
	{
		AddListener();
	}
	
	/// <summary>
	/// 隐藏
	/// </summary>
	private void OnDisable()
	{
		RemoveListener();
	}
	
	#endregion
	
	#region Panel Function
	
	/// <summary>
	/// 初始化数据
	/// </summary>
	private void InitData()
	{
		
		
	}
	
	/// <summary>
	/// 初始化监听组件
	/// </summary>
	private void AddListener()
	{
		if(_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		
		UtilityFunction.AddButtonClickListener(
			btnBuy, 
			OnClickBuy,
			"effect_click_btn"
			);
	}
	
	/// <summary>
	/// 移除监听组件
	/// </summary>
	private void RemoveListener()
	{
		if(!_bInitListener)
		{
			return;
		}
		_bInitListener = false;
		
		UtilityFunction.RemoveButtonClickListener(btnBuy);
	}
	#endregion
	
	/// <summary>
	/// 响应点击购买
	/// </summary>
	/// <param name="go"></param>
	private void OnClickBuy(GameObject go)
	{
		// The button is disabled at once, so further clicks do nothing until ResetButtonState
		// runs.
		btnBuy.isEnabled = false;
		if(ISingleton<UserInfoMgr>.Instance().Diamond < _itemInfo.fCost)
		{
			ResetButtonState();
			ISingleton<BuyDiamondPanelMgr>.Instance().ShowBuyDiamondPanel();
		}
		else
		{
			// The comparison uses the float cost but the deduction truncates it. A cost of 10.5
			// passes with 10.5 diamonds and removes 10.
			ISingleton<UserInfoMgr>.Instance().Diamond -= (int)_itemInfo.fCost;
			GetInfo cGetInfo = new GetInfo();
            cGetInfo.nNum = _itemInfo.nNum;
            cGetInfo.eType = getGetPanelType(_itemInfo.propType);
			System.Collections.Generic.List<GetInfo> listinfo = new System.Collections.Generic.List<GetInfo>();
			listinfo.Add(cGetInfo);
            // ResetButtonState is given to the get panel as its callback, and the button stays
            // disabled until that callback runs.
            ISingleton<GetPanelMgr>.Instance().ShowGetPanel(listinfo, ResetButtonState);
		}
	}
	
	/// <summary>
	/// 转换为GetPanel类型
	/// </summary>
	private GetPropType getGetPanelType(PropType type)
	{
		// kCover is the starting value, so any PropType not listed below also maps to kCover.
		GetPropType eType = GetPropType.kCover;
		switch(type)
		{
		case PropType.kCover:
			eType = GetPropType.kCover;
			break;
		case PropType.kInvincible:
			eType = GetPropType.kInvincible;
			break;
		case PropType.kMagnet:
			eType = GetPropType.kMagnet;
			break;
		case PropType.kRevive:
			eType = GetPropType.kRevive;
			break;
		}
		return eType;
	}
	
	/// <summary>
	/// 重置按钮状态
	/// </summary>
	private void ResetButtonState()
	{
		btnBuy.isEnabled = true;
	}
	#region Panel Function
	
	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="info">Info.</param>
	public void SetData(PropItemInfo info)
	{
		if(info == null)
		{
			return;
		}
		
		_itemInfo = info;
		
		// The cost is wrapped in NGUI's [b]…[-] markup to show it in bold.
		labCost.text = "[b]" + info.fCost + "[-]";
		sprIcon.spriteName = "prop_" + ( int )info.propType;
        string str = string.Empty;
        // The owned-count suffix is added only when the stored count is 0 or more.
        if (ISingleton<UserInfoMgr>.Instance().GetPropInfo((int)_itemInfo.propType).nNum >= 0)
        {
            str = string.Format("(拥有:{0})", ISingleton<UserInfoMgr>.Instance().GetPropInfo((int)_itemInfo.propType).nNum);
        }
         // The localized text is a comma-separated list indexed by prop value minus one. A type
         // whose int value is 2 takes the second entry, so the list needs at least as many entries
         // as the highest value.
         labTitle.text = ISingleton<LocalizationMgr>.Instance().GetString("ShopPanel_Prop").Split(',')[((int)info.propType - 1)] + str;

		//激活
		gameObject.SetActive(true);
	}
	#endregion
}
