/*
 * Rebuilds the shop grid each time it is enabled, with one ShopTellFareItem per TellFareType
 * value. CreateItem clears the grid and clones the item template for every enum value. It fills a
 * ShopTellFareInfo from the amount and price tables, hands it to SetData, then asks the UIGrid to
 * lay out again. Start sets the scroll view's panel one depth above the root panel so the list
 * draws over it. The listener flag pair only tracks state and registers no handlers.
 */
using System;
using UnityEngine;

public class ShopTellFareWidget : MonoBehaviour
{
	public GameObject goRoot;
	public GameObject goGrid;
	public GameObject goItem;
	public UIScrollView scrollView;

	private bool _bInitListener = false;

	private void Start()
	{
		UIPanel root = goRoot.transform.GetComponent<UIPanel>();
		if (root != null)
		{
			scrollView.panel.depth = root.depth + 1;
		}
	}

	private void OnEnable()
	{
		AddListener();
		CreateItem();
	}

	private void OnDisable()
	{
		RemoveListener();
	}

	private void AddListener()
	{
		if (_bInitListener) return;
		_bInitListener = true;
	}

	private void RemoveListener()
	{
		if (!_bInitListener) return;
		_bInitListener = false;
	}

	private void CreateItem()
	{
		// Clearing first keeps repeated enables from stacking duplicate rows.
		NGUITools.DestroyChildren(goGrid.transform);
		// Enum.GetValues returns values in ascending numeric order, so rows follow the enum order.
		Array types = Enum.GetValues(typeof (TellFareType));
		foreach (TellFareType tellType in types)
		{
			GameObject go = NGUITools.AddChild(goGrid, goItem);
			if (go != null)
			{
				ShopTellFareItem item = go.GetComponent<ShopTellFareItem>();
				if (item != null)
				{
					ShopTellFareInfo info = new ShopTellFareInfo();
					info.nNum = getTellFareNum(tellType);
					info.propType = tellType;
					info.fCost = getTellFareCost(tellType);
					// Same threshold as the item's sprite choice: types 5 and above count as
					// traffic.
					info.getType = (int)tellType >= 5 ? GetPropType.kTraffic : GetPropType.kTellFare;
					item.SetData(info);
				}
			}
		}

		// Setting repositionNow makes the grid lay out the newly added children on its next
		// update.
		goGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Diamond price for each type, for example k10RMB costs 9000; a type missing from the switch
	/// costs 0.
	/// </summary>
	private int getTellFareCost(TellFareType tellType)
	{
		int result = 0;
		switch (tellType)
		{
			case TellFareType.k5RMB:
				result = 5000;
				break;
			case TellFareType.k10RMB:
				result = 9000;
				break;
			case TellFareType.k30RMB:
				result = 25000;
				break;
			case TellFareType.k50RMB:
				result = 40000;
				break;
			case TellFareType.k10Traffic:
				result = 1000;
				break;
			case TellFareType.k100Traffic:
				result = 9000;
				break;
			case TellFareType.k300Traffic:
				result = 25000;
				break;
			case TellFareType.k500Traffic:
				result = 40000;
				break;
		}
		return result;
	}

	/// <summary>
	/// Amount granted for each type, for example k100Traffic grants 100; a type missing from the
	/// switch grants 0.
	/// </summary>
	private int getTellFareNum(TellFareType tellType) {
		int result = 0;
		switch (tellType)
		{
			case TellFareType.k5RMB:
				result = 5;
				break;
			case TellFareType.k10RMB:
				result = 10;
				break;
			case TellFareType.k30RMB:
				result = 30;
				break;
			case TellFareType.k50RMB:
				result = 50;
				break;
			case TellFareType.k10Traffic:
				result = 10;
				break;
			case TellFareType.k100Traffic:
				result = 100;
				break;
			case TellFareType.k300Traffic:
				result = 300;
				break;
			case TellFareType.k500Traffic:
				result = 500;
				break;
		}
		return result;
	}
}
