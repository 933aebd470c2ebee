/*
 * Data holder for a TellFare shop entry: its type, count, cost, and the GetPropType it grants,
 * which defaults to kTellFare.
 */
using UnityEngine;
using LitJson;

public class ShopTellFareInfo
{
    public TellFareType propType = TellFareType.k5RMB;
    public int nNum;
    public float fCost;
    public GetPropType getType = GetPropType.kTellFare;
}
