/*
 * Plain data for one ability row: its id, a flag and its detail text.
 */
using UnityEngine;
/// <summary>
/// 属性子物体的信息
/// </summary>
public class SelectHeroAbilityItemInfo {
    public int nAbilityID;
    public bool bCan;
    public string strDetail = string.Empty;

    public SelectHeroAbilityItemInfo()
    {
    }
}
