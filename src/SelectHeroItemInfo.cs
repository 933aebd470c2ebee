/*
 * Plain data for one selectable hero: its display name and icon, id, lock state, type, price and
 * the list of its ability rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectHeroItemInfo{
    public string strHeroName = string.Empty;
    public string strHeroIcon = string.Empty;
    public string strHeroNameSprite = string.Empty;
    public int nHeroID;
    public bool bLock;
    public SelectHeroType eHeroType;
    public int nPrice;
    public List<SelectHeroAbilityItemInfo> listSelectHeroAbilityItemInfo = new List<SelectHeroAbilityItemInfo>();

    public SelectHeroItemInfo()
    {
    }
}
