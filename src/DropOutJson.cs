/*
 * Root object serialized by DropOutInfo, holding the list of saved drop-out entries.
 */
using System.Collections.Generic;
public class DropOutJson
{
	public List<DropOutItem> DropOutItemList = new List<DropOutItem>(); // 掉落物品
}
