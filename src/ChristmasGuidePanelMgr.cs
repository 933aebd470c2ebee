/*
 * Grants a hero as a free trial and opens its detail panel. It builds a shop item from the hero's
 * select and ability configs, records the hero as owned on trial, then shows the item.
 */
using UnityEngine;

public class ChristmasGuidePanelMgr : ISingleton<ChristmasGuidePanelMgr>
{

	public void ShowFreeHeroDetailPanel(int nID)
	{
		// Nothing is granted or shown while nReturnFromTrailLevel is zero.
		if(ISingleton<UserInfoMgr>.Instance().nReturnFromTrailLevel == 0)
		{
			return;
		}
		
		var selectHeroConfig = ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigByHeroID(nID);
		ShopHeroItemInfo itemInfo = new ShopHeroItemInfo();
		itemInfo.nID = selectHeroConfig.nHeroID;
		itemInfo.nPrice = selectHeroConfig.nPrice;
		itemInfo.strHeroName = selectHeroConfig.strHeroName;
		itemInfo.strDetailList = ISingleton<HeroAbilityConfigMgr>.Instance().GetHeroAbilityConfigByHeroID(selectHeroConfig.nHeroID);
		itemInfo.strHeroIcon = selectHeroConfig.strHeroIcon;
		itemInfo._eHeroType = selectHeroConfig.eHeroType;
		
		HeroOwnInfo ownInfo = new HeroOwnInfo();
		ownInfo.bGet = true;
		ownInfo.bFreeTrial = true;
		ownInfo.nHeroID = nID;
		// Ownership is stored before the panel opens, so the panel already sees the hero as owned.
		ISingleton<UserInfoMgr>.Instance().SetHeroOwnInfo(nID, ownInfo);
		
		ISingleton<HeroDetailPanelMgr>.Instance().ShowChestDetailPanel(itemInfo);
	}

}
