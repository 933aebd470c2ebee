/*
 * Root serialized by MapInfo, keeping exported entries split by AIType into three lists.
 */
using System.Collections.Generic;
public class MapJson
{
	public List<LevelItem> EnemyItemList = new List<LevelItem>();  // 怪物
    public List<LevelItem> GoodsItemList = new List<LevelItem>(); // 金条
    public List<LevelItem> NatureItemList = new List<LevelItem>(); // 陷阱
}
