/*
 * Plain row record linking an ability to a hero, its detail text and purchase flag.
 */
using UnityEngine;

public class HeroAbilityConfig {

	public int nID;
	public int nHeroID;
	public string strAbilityDetail = string.Empty;
	public bool bNeedBuy = false;

}
