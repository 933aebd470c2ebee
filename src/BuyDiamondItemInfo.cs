/*
 * Plain data record for one diamond purchase entry: amounts, cost and image.
 */
using UnityEngine;

public class BuyDiamondItemInfo
{
	public int nID;
	public string strImage = string.Empty;
	public int nNum;
	public int nGive;
	public int nCost;
	public float fGivePercent;
}
