/*
 * Holds one table of text per language, rebuilds it from scratch whenever the language changes,
 * and answers lookups against whichever table is loaded. The constructor and SetLanguageType both
 * go through InitLocalization, which empties the shared dictionary and refills it from the branch
 * matching _Type. The two GetString overloads only read that dictionary. Every lookup sees only
 * the table from the last rebuild, so the language must be set before text is fetched, and strings
 * fetched earlier keep their old language. A key with no entry, or any key when _Type matches
 * neither branch, returns an empty string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stored language and the table built for it change together only through SetLanguageType,
/// which assigns _Type and then rebuilds the dictionary in the same call.
/// </summary>
public class LocalizationMgr : ISingleton<LocalizationMgr>
{
	/// <summary>
	/// Nothing assigns _Type before the constructor runs InitLocalization, so the first table is
	/// built for the enum's default value, the member equal to zero. If that member is neither
	/// Chinese nor English, the table stays empty until SetLanguageType is called.
	/// </summary>
	private LanguageType _Type;
	/// <summary>
	/// One dictionary instance lasts for the object's whole life; a rebuild clears and refills it
	/// in place rather than replacing it. Keys use the default ordinal, case-sensitive comparer, so
	/// "PausePanel_Title" would not find "PausePanel_title".
	/// </summary>
	private Dictionary<string, string> _localizationDict = new Dictionary<string, string>();
	
	/// <summary>
	/// Builds the table for the default _Type at once, so GetString works right after construction
	/// without a separate setup call.
	/// </summary>
	public LocalizationMgr()
	{
		InitLocalization();
	}
	
	/// <summary>
	/// The assignment must come before the rebuild because InitLocalization reads _Type to choose
	/// its branch; reversing the two lines would reload the previous language. Setting the same
	/// language again still clears and refills every entry.
	/// </summary>
	public void SetLanguageType(LanguageType type)
	{
		_Type = type;
		InitLocalization();
	}
	
	/// <summary>
	/// Returns the stored value only; it does not check that a table for that language was actually
	/// loaded.
	/// </summary>
	public LanguageType GetLanguageType()
	{
		return _Type;
	}
	
	/// <summary>
	/// Returns the stored value with no formatting, so placeholders come back literally: with
	/// English active, "LoginRewardPanel_Day" gives "Day {0}". A missing key yields string.Empty
	/// rather than the key, so a misspelt key shows as blank text. A null key makes the dictionary
	/// throw ArgumentNullException.
	/// </summary>
	public string GetString(string strKey)
	{
		// The ContainsKey check keeps the indexer from throwing KeyNotFoundException on an absent
		// key, at the cost of a second hash lookup for a present one.
		if (_localizationDict.ContainsKey(strKey))
		{
			return _localizationDict[strKey];
		}
		else
		{
			return string.Empty;
		}
	}
	
	/// <summary>
	/// A call that passes only a key binds to the overload above, because a non-params match is
	/// preferred. This overload runs when at least one extra argument is given and treats the
	/// stored value as a composite format string. With English active, GetString("GetPanel_KeyNum",
	/// 3) gives "Key+3".
	/// </summary>
	public string GetString(string strKey, params object[] args)
	{
		if(_localizationDict.ContainsKey(strKey))
		{
			// string.Format throws FormatException when the stored text names an index beyond the
			// supplied arguments. "TimesMgr_TimeToString_Colon" uses {0} to {3}, so it needs four
			// arguments, and three would throw. Extra arguments are ignored, and a value with no
			// placeholders comes back unchanged. A literal brace in a stored value must be written
			// doubled, or Format rejects it.
			return string.Format(_localizationDict[strKey], args);
		}
		else
		{
			// A missing key returns before any formatting, so wrong arguments for a key absent
			// from the current table raise no error.
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Refills the whole table from literals. Only Chinese and English have branches, so any other
	/// LanguageType leaves the dictionary empty after the Clear. Add throws ArgumentException when
	/// a key repeats within one branch, so each new key must be unique inside its branch. The same
	/// key in both branches is expected, since only one branch runs per rebuild.
	/// </summary>
	private void InitLocalization()
	{
		// Clearing first lets the branch below reuse keys already loaded for the other language;
		// without it, switching languages would throw on the first Add of an existing key.
		_localizationDict.Clear();
		// One table mixes three kinds of value: display text, format strings with numbered
		// placeholders for the formatting overload, and identifier-like names that are returned as
		// they are. Both GetString methods treat all three alike.
		if (_Type == LanguageType.Chinese)
		{
			// These config keys map to names rather than readable text. This branch returns the
			// key's own spelling, while the English branch adds an "Eng" suffix, so the same key
			// gives a different name per language.
			_localizationDict.Add("HeroConfig", "HeroConfig");
			_localizationDict.Add("ChapterConfig", "ChapterConfig");
			_localizationDict.Add("AchievementConfig", "AchievementConfig");
			_localizationDict.Add("HeroAbilityConfig", "HeroAbilityConfig");
			_localizationDict.Add("SelectHeroConfig", "SelectHeroConfig");
			_localizationDict.Add("BuyDiamondConfig", "BuyDiamondConfig");
			_localizationDict.Add("CutScenes_Text1", "在茂密的森林深处，住着一群爱听音乐的小伙伴，他们快乐的生活在这里。");
			_localizationDict.Add("CutScenes_Text21", "他们就这样开心的唱着歌... ...");
			_localizationDict.Add("CutScenes_Text22", "夜幕慢慢降临，森林的另一边传来了可怕的笑声...");
			// Line breaks are stored inside the values as escape sequences and returned untouched,
			// so text meant to span lines must carry its own break characters.
			_localizationDict.Add("CutScenes_Text23", "谁在唱歌？\n是谁？！");
			_localizationDict.Add("CutScenes_Text31", "嘭的一声，\n\r可恶的大魔王拿着吸尘器,\n\r把所有人都吸进去了！");
			_localizationDict.Add("CutScenes_Text32", "让你们瞧瞧我的厉害！");
			_localizationDict.Add("CutScenes_Text33", "啊！！");
			_localizationDict.Add("CutScenes_Text34", "救命啊！");
			_localizationDict.Add("CutScenes_Text35", "该死！");
			_localizationDict.Add("CutScenes_Text4", "故事仍在继续... ...");
			// The image entries also map to names that differ per language: here CutScenes_5 and
			// CutScenes_6, and in the English branch CutScenes_7 and CutScenes_8.
			_localizationDict.Add("CutScenes_img1", "CutScenes_5");
			_localizationDict.Add("CutScenes_img2", "CutScenes_6");
			_localizationDict.Add("ResultPanel_ScoreT", "分数:");
			_localizationDict.Add("ResultPanel_RewardT", "奖励:");
			_localizationDict.Add("ResultPanel_NextLevel", "下一关");
			_localizationDict.Add("ResultPanel_NextChapter", "下一章");
			_localizationDict.Add("ResultPanel_Revive", "存档复活");
			_localizationDict.Add("ResultPanel_Victory", "result_victory");
			_localizationDict.Add("ResultPanel_Failed", "result_failed");
			_localizationDict.Add("ResultPanel_NewRecord", "result_newresult");
			// Guide keys count from 1 within each level, while the values run on one sequence
			// across levels. ScenesLevel1Guide1 gives Guide04, ScenesLevel2Guide1 gives Guide10,
			// and ScenesLevel4Guide1 gives Guide18.
			_localizationDict.Add("ScenesLevel1Guide1", "Guide04");
			_localizationDict.Add("ScenesLevel1Guide2", "Guide05");
			_localizationDict.Add("ScenesLevel1Guide3", "Guide06");
			_localizationDict.Add("ScenesLevel1Guide4", "Guide07");
			_localizationDict.Add("ScenesLevel1Guide5", "Guide08");
			_localizationDict.Add("ScenesLevel1Guide6", "Guide09");
			_localizationDict.Add("ScenesLevel2Guide1", "Guide10");
			_localizationDict.Add("ScenesLevel2Guide2", "Guide11");
			_localizationDict.Add("ScenesLevel2Guide3", "Guide12");
			_localizationDict.Add("ScenesLevel2Guide4", "Guide13");
			_localizationDict.Add("ScenesLevel2Guide5", "Guide14");
			_localizationDict.Add("ScenesLevel2Guide6", "Guide15");
			_localizationDict.Add("ScenesLevel3Guide1", "Guide16");
			_localizationDict.Add("ScenesLevel3Guide2", "Guide17");
			_localizationDict.Add("ScenesLevel4Guide1", "Guide18");
			// Each menu label comes as a Normal and Select pair with two separate entries, so
			// adding a menu item means adding both keys in each branch.
			_localizationDict.Add("MainMenuPanel_labSelectHeroNormal", "mainmenu_label_selecthero_normal");
			_localizationDict.Add("MainMenuPanel_labSelectHeroSelect", "mainmenu_label_selecthero_select");
			_localizationDict.Add("MainMenuPanel_labShopNormal", "mainmenu_label_shop_normal");
			_localizationDict.Add("MainMenuPanel_labShopSelect", "mainmenu_label_shop_select");
			_localizationDict.Add("MainMenuPanel_labAchieveNormal", "mainmenu_label_achievement_normal");
			_localizationDict.Add("MainMenuPanel_labAchieveSelect", "mainmenu_label_achievement_select");
			_localizationDict.Add("MainMenuPanel_labAdventureNormal", "mainmenu_label_selectlevel_normal");
			_localizationDict.Add("MainMenuPanel_labAdventureSelect", "mainmenu_label_selectlevel_select");
			_localizationDict.Add("MainMenuPanel_labAtlasNormal", "mainmenu_label_album_normal");
			_localizationDict.Add("MainMenuPanel_labAtlasSelect", "mainmenu_label_album_select");
			// The arguments fill the slots in the order the text lays them out, so 1, 2, 3, 4
			// gives "1天2小时3分4秒". The NoDay variant has only three slots.
			_localizationDict.Add("TimesMgr_TimeToString_Chinese", "{0}天{1}小时{2}分{3}秒");
			_localizationDict.Add("TimesMgr_TimeToString_ChineseNoDay", "{0}小时{1}分{2}秒");
			// The colon layouts are the same in both branches. With 1, 2, 3, 4 the result is
			// "1:2:3:4". No padding is applied here, so 5 prints as "5", not "05", unless the
			// caller pads it.
			_localizationDict.Add("TimesMgr_TimeToString_Colon", "{0}:{1}:{2}:{3}");
			_localizationDict.Add("TimesMgr_TimeToString_Colon_NoDay", "{0}:{1}:{2}");
			_localizationDict.Add("TimesMgr_TimeToString_Colon_NoHour", "{0}:{1}");
			// Each +{0} entry puts the count directly after the plus sign with no space; a count
			// of 3 gives "角色碎片+3".
			_localizationDict.Add("GetPanel_FragmentNum", "角色碎片+{0}");
			_localizationDict.Add("GetPanel_AlbumNum", "图册图片+{0}");
			_localizationDict.Add("GetPanel_KeyNum", "钥匙+{0}");
			_localizationDict.Add("GetPanel_DiamondNum", "钻石+{0}");
			_localizationDict.Add("GetPanel_PowerNum", "体力+{0}");
			_localizationDict.Add("GetPanel_FragmentTips", "角色碎片达到上限，自动转化为{0}");
			_localizationDict.Add("GetPanel_AlbumTips", "已获得该图片，自动转化为{0}");
			// string.Format treats square brackets as plain characters and returns them around the
			// number, so 5 gives "[b]+5[-]"; only the braced index is replaced.
			_localizationDict.Add("GetPanel_GetNum", "[b]+{0}[-]");
			_localizationDict.Add("GetPanel_TitleText", "get_title_text");

			_localizationDict.Add("UnlockPanel_Title", "解锁关卡");
			_localizationDict.Add("UnlockPanel_UnLock", "解锁");
			// The Chinese form wraps the argument in book-title marks, so a name X passed as {0}
			// appears as 《X》. The English form inserts it bare.
			_localizationDict.Add("UnlockPanel_Content", "解锁关卡《{0}》需要：");

			_localizationDict.Add("SelectHeroPanel_Unlock_1", "第1关解锁");
			_localizationDict.Add("SelectHeroPanel_Unlock_2", "第2关解锁");
			_localizationDict.Add("SelectHeroPanel_LeftTog1", "战士");
			_localizationDict.Add("SelectHeroPanel_LeftTog2", "射手");
			_localizationDict.Add("SelectHeroPanel_LeftTog3", "法师");
			_localizationDict.Add("SelectHeroPanel_Boss", "魔王");
			_localizationDict.Add("SelectHeroPanel_labUse", "使用");
			_localizationDict.Add("SelectHeroPanel_labBuy", "购买");
			_localizationDict.Add("SelectHeroPanel_ModelFragment", "碎片：");
			_localizationDict.Add("SelectHeroPanel_ButtonDemo", "试玩");

			// This entry comes before the diamond names here but after ShopPanel_HeroPanel_text1
			// in English. The order of Add calls does not affect lookups.
			_localizationDict.Add("ShopPanel_HeroPanel_text2", "免费使用");
			// This value is one string of comma-separated item names. It holds five names in both
			// languages, and the English list follows the same order as the Chinese one.
			_localizationDict.Add("ShopPanel_Diamond","小袋钻石,中袋钻石,大袋钻石,中箱钻石,大箱钻石");

			_localizationDict.Add("ShopPanel_title", "商城");
			_localizationDict.Add("ShopPanel_LeftToggle1", "角色");
			_localizationDict.Add("ShopPanel_LeftToggle2", "道具");
			_localizationDict.Add("ShopPanel_LeftToggle3", "钻石");
			_localizationDict.Add("ShopPanel_LeftToggle4", "话费");
			_localizationDict.Add("ShopPanel_HeroPanel_text1", "已获得");
			// This format takes two arguments: 100 and 10 give "购买100钻石，赠送10钻石".
			_localizationDict.Add("ShopPanel_Diamond_Desc", "购买{0}钻石，赠送{1}钻石");
			// One string packs four comma-separated prop names, in the same order as the English
			// list.
			_localizationDict.Add("ShopPanel_Prop","护盾,磁铁,复活,无敌");
			// Eight comma-separated entries that match the English list one for one, in the same
			// order.
			_localizationDict.Add("ShopPanel_TellFare","5元话费,10元话费,30元话费,50元话费,10M流量,100M流量,300M流量,500M流量");

			_localizationDict.Add("AchievementPanel_Sign1", "领取");
			_localizationDict.Add("AchievementPanel_Sign2", "已领取");
			_localizationDict.Add("AchievementPanel_RewardTitle", "奖励");
			_localizationDict.Add("AlbumPanel_text1", "新");
			_localizationDict.Add("BuyDiamondPanel_text1", "元");
			_localizationDict.Add("BuyDiamondPanel_title", "购买钻石");
			_localizationDict.Add("BuyKeyPanel_text1", "购买钥匙");
			_localizationDict.Add("BuyKeyPanel_text2", "免费领取");
			_localizationDict.Add("BuyPowerPanel_title", "购买体力");
			_localizationDict.Add("CutScenesPanel_text", "跳过");
			_localizationDict.Add("HeroDetailPanel_text1", "已获得");
			_localizationDict.Add("HeroDetailPanel_text2", "内容：");
			_localizationDict.Add("HeroDetailPanel_text3", "免费使用");
			_localizationDict.Add("LoginRewardPanel_Title", "登录奖励");
			_localizationDict.Add("LoginRewardPanel_Tips", "连续登录天数越多，获得的奖励越丰厚！");
			// With 3 this reads "第3天"; the English entry gives "Day 3".
			_localizationDict.Add("LoginRewardPanel_Day", "第{0}天");
			_localizationDict.Add("LoginRewardPanel_RewardDay", "每日奖励");
			_localizationDict.Add("LoginRewardPanel_SprReward", "loginreward_icon_got");
			_localizationDict.Add("NewBeeGuidePanel_MoveAndJumpTitle", "移动&跳跃");
			_localizationDict.Add("NewBeeGuidePanel_MoveAndJumpContent", "方向键控制角色移动，跳跃键控制角色跳跃");
			_localizationDict.Add("NewBeeGuidePanel_TrapTitle", "陷 阱");
			_localizationDict.Add("NewBeeGuidePanel_TrapContent", "掉落陷阱会使角色受伤");
			_localizationDict.Add("NewBeeGuidePanel_AttackAndDestoryTitle", "攻击&破坏");
			_localizationDict.Add("NewBeeGuidePanel_AttackAndDestoryContent", "攻击键破坏障碍，消灭怪物");
			_localizationDict.Add("NewBeeGuidePanel_PushStoneTitle", "推箱子");
			_localizationDict.Add("NewBeeGuidePanel_PushStoneContent", "方向键推动木箱");
			_localizationDict.Add("NewBeeGuidePanel_CannonTitle", "大炮发射器");
			_localizationDict.Add("NewBeeGuidePanel_CannonContent", "大炮发射器将角色发射出去");
			_localizationDict.Add("NewBeeGuidePanel_GearTitle", "机  关");
			_localizationDict.Add("NewBeeGuidePanel_GearContent", "触碰开关，开启机关门");
			_localizationDict.Add("NewBeeGuidePanel_AttackTitle", "攻 击");
			_localizationDict.Add("NewBeeGuidePanel_AttackContent", "发射炮弹攻击");
			_localizationDict.Add("NewBeeGuidePanel_RopeTitle", "荡绳索");
			_localizationDict.Add("NewBeeGuidePanel_RopeContent", "跳跃勾住绳索荡起，再次跳跃松开绳索");

			_localizationDict.Add("NewBeeGuidePanel_DropOutTitle", "掉落陷阱");
			_localizationDict.Add("NewBeeGuidePanel_DropOutContent", "小心会掉落的陷阱");
			_localizationDict.Add("NewBeeGuidePanel_MagicTitle", "魔 法");
			_localizationDict.Add("NewBeeGuidePanel_MagicContent", "魔法创造一个物体");
			_localizationDict.Add("NewBeeGuidePanel_ChangeHeroTitle", "切换角色");
			_localizationDict.Add("NewBeeGuidePanel_ChangeHeroContent", "切换键切换角色");

			_localizationDict.Add("NewBeeGuidePanel_ContinueRopeTitle", "连续荡绳索");
			_localizationDict.Add("NewBeeGuidePanel_ContinueRopeContent", "跳跃勾住绳索荡起，再次跳跃松开绳索");

			_localizationDict.Add("NewBeeGuidePanel_labBtnContinue", "继 续");
			_localizationDict.Add("NewBeeGuidePanelUI_Content1", "大魔王抓走了我们的同伴，扰乱了星光的秩序，快去阻止他们！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content2", "让我们开始第一场冒险吧！");
			// Values may repeat, as Content3 and Content9 do here; only keys must be unique.
			_localizationDict.Add("NewBeeGuidePanelUI_Content3", "恭喜您获得了新的小伙伴，点击查看角色！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content4", "点击射手标签！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content5", "点击角色头像！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content6", "点击使用角色！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content7", "使用新角色开始一场新的冒险吧！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content8", "点击进入第2关！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content9", "恭喜您获得了新的小伙伴，点击查看角色！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content10", "点击法师标签！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content11", "点击角色头像！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content12", "点击使用角色！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content13", "使用新的角色开始一场新的冒险吧！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content14", "点击进入第3关！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content15", "三个小伙伴需要相互配合，才能更好地通过冒险！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content16", "让我们一起强强联合，踏上新的冒险吧！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content17", "更多新角色可以试玩体验，点击查看角色！");
			_localizationDict.Add("NewBeeGuidePanelUI_Content18", "点击角色头像！");
			// The angle brackets are literal text, not a placeholder; only braces are interpreted
			// by the formatting overload.
			_localizationDict.Add("NewBeeGuidePanelUI_Content19", "点击<试玩>按钮，进入试玩关卡！");
			_localizationDict.Add("PausePanel_title", "暂停");
			_localizationDict.Add("PausePanel_text1", "继 续");
			_localizationDict.Add("PausePanel_text2", "重新开始");
			_localizationDict.Add("PausePanel_text3", "退出关卡");

			_localizationDict.Add("LoadingPanel_sprLogo", "loading_logo");
			_localizationDict.Add("SettingPanel_Title", "游戏设置");
			_localizationDict.Add("SettingPanel_buttonReset", "重置数据");
			_localizationDict.Add("UIBabbtlePanel_CouldNotSwitchTips", "当前状态不能切换");
			
			_localizationDict.Add("UILoginPanel_LoginIn", "登 录");
			_localizationDict.Add("UILoginPanel_LoginOut", "切换账号");
			_localizationDict.Add("UILoginPanel_LoginInSuccess", "登录成功!");
			_localizationDict.Add("UILoginPanel_LoginInFailed", "登录失败!");
			_localizationDict.Add("UILoginPanel_SwitchAccountSuccess", "切换帐号成功!");
		}
		else if (_Type == LanguageType.English)
		{
			// This branch runs only when _Type is English and refills the same emptied dictionary.
			// Each config name adds "Eng" to the Chinese spelling.
			_localizationDict.Add("HeroConfig", "HeroConfigEng");
			_localizationDict.Add("ChapterConfig", "ChapterConfigEng");
			_localizationDict.Add("AchievementConfig", "AchievementConfigEng");
			_localizationDict.Add("HeroAbilityConfig", "HeroAbilityConfigEng");
			_localizationDict.Add("SelectHeroConfig", "SelectHeroConfigEng");
			_localizationDict.Add("BuyDiamondConfig", "BuyDiamondConfigEng");
			_localizationDict.Add("CutScenes_Text1", "Deep in the dense forest, there lived a group ofsmall partners loving to listen to music. They live there happily.");
			_localizationDict.Add("CutScenes_Text21", "And so they sang hapily...");
			_localizationDict.Add("CutScenes_Text22", "With night coming on slowly,the other side of forest came a terible laughter...");
			// The break characters here come in the opposite order from the \n\r pair in the
			// Chinese CutScenes_Text31. Both pairs are returned exactly as written.
			_localizationDict.Add("CutScenes_Text23", "Who is singing?\r\nWho is it?! ");
			_localizationDict.Add("CutScenes_Text31", "Bang,the hateful big devil came,holding the vacuum cleaner,sucking everyone into it.");
			_localizationDict.Add("CutScenes_Text32", "Let you see how strong i am!");
			_localizationDict.Add("CutScenes_Text33", "Ah ah!!");
			_localizationDict.Add("CutScenes_Text34", "Help!");
			_localizationDict.Add("CutScenes_Text35", "Damn!");
			_localizationDict.Add("CutScenes_Text4", "The story continues......");
			_localizationDict.Add("CutScenes_img1", "CutScenes_7");
			_localizationDict.Add("CutScenes_img2", "CutScenes_8");
			_localizationDict.Add("ResultPanel_ScoreT", "Scores:");
			_localizationDict.Add("ResultPanel_RewardT", "Rewards:");
			_localizationDict.Add("ResultPanel_NextLevel", "Next level");
			_localizationDict.Add("ResultPanel_NextChapter", "Next chapter");
			_localizationDict.Add("ResultPanel_Revive", "resurrect");
			_localizationDict.Add("ResultPanel_Victory", "result_victoryEng");
			_localizationDict.Add("ResultPanel_Failed", "result_failedEng");
			_localizationDict.Add("ResultPanel_NewRecord", "result_newresultEng");
			_localizationDict.Add("ScenesLevel1Guide1", "Guide04Eng");
			_localizationDict.Add("ScenesLevel1Guide2", "Guide05Eng");
			_localizationDict.Add("ScenesLevel1Guide3", "Guide06Eng");
			_localizationDict.Add("ScenesLevel1Guide4", "Guide07Eng");
			_localizationDict.Add("ScenesLevel1Guide5", "Guide08Eng");
			_localizationDict.Add("ScenesLevel1Guide6", "Guide09Eng");
			_localizationDict.Add("ScenesLevel2Guide1", "Guide10Eng");
			_localizationDict.Add("ScenesLevel2Guide2", "Guide11Eng");
			_localizationDict.Add("ScenesLevel2Guide3", "Guide12Eng");
			_localizationDict.Add("ScenesLevel2Guide4", "Guide13Eng");
			_localizationDict.Add("ScenesLevel2Guide5", "Guide14Eng");
			_localizationDict.Add("ScenesLevel2Guide6", "Guide15Eng");
			_localizationDict.Add("ScenesLevel3Guide1", "Guide16Eng");
			_localizationDict.Add("ScenesLevel3Guide2", "Guide17Eng");
			_localizationDict.Add("ScenesLevel4Guide1", "Guide18Eng");
			_localizationDict.Add("MainMenuPanel_labSelectHeroNormal", "mainmenu_label_selecthero_normalEng");
			_localizationDict.Add("MainMenuPanel_labSelectHeroSelect", "mainmenu_label_selecthero_selectEng");
			_localizationDict.Add("MainMenuPanel_labShopNormal", "mainmenu_label_shop_normalEng");
			_localizationDict.Add("MainMenuPanel_labShopSelect", "mainmenu_label_shop_selectEng");
			_localizationDict.Add("MainMenuPanel_labAchieveNormal", "mainmenu_label_achievement_normalEng");
			_localizationDict.Add("MainMenuPanel_labAchieveSelect", "mainmenu_label_achievement_selectEng");
			_localizationDict.Add("MainMenuPanel_labAdventureNormal", "mainmenu_label_selectlevel_normalEng");
			_localizationDict.Add("MainMenuPanel_labAdventureSelect", "mainmenu_label_selectlevel_selectEng");
			_localizationDict.Add("MainMenuPanel_labAtlasNormal", "mainmenu_label_album_normalEng");
			_localizationDict.Add("MainMenuPanel_labAtlasSelect", "mainmenu_label_album_selectEng");
			// The key names still say Chinese, but this branch stores English unit words with no
			// spaces: 1, 2, 3, 4 gives "1days2hours3minutes4seconds". The unit words are fixed, so
			// a count of 1 still reads "days".
			_localizationDict.Add("TimesMgr_TimeToString_Chinese", "{0}days{1}hours{2}minutes{3}seconds");
			_localizationDict.Add("TimesMgr_TimeToString_ChineseNoDay", "{0}hours{1}minutes{2}seconds");
			_localizationDict.Add("TimesMgr_TimeToString_Colon", "{0}:{1}:{2}:{3}");
			_localizationDict.Add("TimesMgr_TimeToString_Colon_NoDay", "{0}:{1}:{2}");
			_localizationDict.Add("TimesMgr_TimeToString_Colon_NoHour", "{0}:{1}");
			_localizationDict.Add("GetPanel_FragmentNum", "Role piece+{0}");
			_localizationDict.Add("GetPanel_AlbumNum", "Image+{0}");
			_localizationDict.Add("GetPanel_KeyNum", "Key+{0}");
			_localizationDict.Add("GetPanel_DiamondNum", "Diamond+{0}");
			_localizationDict.Add("GetPanel_PowerNum", "Power+{0}");
			_localizationDict.Add("GetPanel_FragmentTips", "Role pieces reach the upper limit,automatically converted to {0}");
			_localizationDict.Add("GetPanel_AlbumTips", "The picture has been obtained, automatically converted to {0}");
			// This matches the Chinese value, because it holds only the bracket markers and a
			// placeholder.
			_localizationDict.Add("GetPanel_GetNum", "[b]+{0}[-]");
			_localizationDict.Add("GetPanel_TitleText", "get_title_textEng");
			
			_localizationDict.Add("UnlockPanel_Title", "Unlock levels");
			_localizationDict.Add("UnlockPanel_UnLock", "Unlock");
			// Passing X gives "Unlock levels X required:".
			_localizationDict.Add("UnlockPanel_Content", "Unlock levels {0} required:");
			
			_localizationDict.Add("SelectHeroPanel_Unlock_1", "unlock levels 1");
			_localizationDict.Add("SelectHeroPanel_Unlock_2", "unlock levels 2");
			_localizationDict.Add("SelectHeroPanel_LeftTog1", "Warrior");
			_localizationDict.Add("SelectHeroPanel_LeftTog2", "Archer");
			_localizationDict.Add("SelectHeroPanel_LeftTog3", "Master");
			_localizationDict.Add("SelectHeroPanel_Boss", "Devil");
			_localizationDict.Add("SelectHeroPanel_labUse", "Use");
			_localizationDict.Add("SelectHeroPanel_labBuy", "Buy");
			_localizationDict.Add("SelectHeroPanel_ModelFragment", "Pieces:");
			_localizationDict.Add("SelectHeroPanel_ButtonDemo", "Trial");
			
			// The same five items as the Chinese list, comma-separated and in the same order.
			_localizationDict.Add("ShopPanel_Diamond","Small bag,medium bag,large bag,medium box,large box");
			
			_localizationDict.Add("ShopPanel_title", "Shop");
			_localizationDict.Add("ShopPanel_LeftToggle1", "Role");
			_localizationDict.Add("ShopPanel_LeftToggle2", "Prop");
			_localizationDict.Add("ShopPanel_LeftToggle3", "Diamond");
			_localizationDict.Add("ShopPanel_LeftToggle4", "Phone bill");
			_localizationDict.Add("ShopPanel_HeroPanel_text1", "Received");
			_localizationDict.Add("ShopPanel_HeroPanel_text2", "Free to use");
			// The separator after the first placeholder is a full-width comma, so it is plain text
			// and not a list separator. Passing 100 and 10 gives "buy 100 diamonds，more 10
			// diamonds".
			_localizationDict.Add("ShopPanel_Diamond_Desc", "buy {0} diamonds，more {1} diamonds");
			// Four names, in the same order as the Chinese prop list.
			_localizationDict.Add("ShopPanel_Prop","Shield,Magnet,Resurrect,Invincible");
			// Eight entries in the same order as the Chinese list; none of the names contains a
			// comma of its own.
			_localizationDict.Add("ShopPanel_TellFare","5RMB phone bill,10RMB phone bill,30RMB phone bill,50RMB phone bill,10M traffic,100M traffic,300M traffic,500M traffic");
			
			_localizationDict.Add("AchievementPanel_Sign1", "Receive");
			_localizationDict.Add("AchievementPanel_Sign2", "Received");
			_localizationDict.Add("AchievementPanel_RewardTitle", "Reward");
			_localizationDict.Add("AlbumPanel_text1", "Hot");
			_localizationDict.Add("BuyDiamondPanel_text1", "RMB");
			_localizationDict.Add("BuyDiamondPanel_title", "Buy diamonds");
			_localizationDict.Add("BuyKeyPanel_text1", "Buy keys");
			_localizationDict.Add("BuyKeyPanel_text2", "Receive free");
			_localizationDict.Add("BuyPowerPanel_title", "Buy power");
			_localizationDict.Add("CutScenesPanel_text", "Pass");
			_localizationDict.Add("HeroDetailPanel_text1", "Received");
			_localizationDict.Add("HeroDetailPanel_text2", "Content: ");
			_localizationDict.Add("HeroDetailPanel_text3", "Free to use");
			_localizationDict.Add("LoginRewardPanel_Title", "Login rewards");
			_localizationDict.Add("LoginRewardPanel_Tips", "More continuous days you log in, better rewards you get!");
			_localizationDict.Add("LoginRewardPanel_Day", "Day {0}");
			_localizationDict.Add("LoginRewardPanel_RewardDay", "Daily reward");
			// The login-reward icon name also takes the "Eng" suffix, so the name returned for
			// this key changes with the language.
			_localizationDict.Add("LoginRewardPanel_SprReward", "loginreward_icon_gotEng");
			_localizationDict.Add("NewBeeGuidePanel_MoveAndJumpTitle", "Move&Jump");
			_localizationDict.Add("NewBeeGuidePanel_MoveAndJumpContent", "Arrow key to control movement,Jump key to control jump");
			_localizationDict.Add("NewBeeGuidePanel_TrapTitle", "Trap");
			_localizationDict.Add("NewBeeGuidePanel_TrapContent", "Dropping trap causes role's injuries");
			_localizationDict.Add("NewBeeGuidePanel_AttackAndDestoryTitle", "Attack & Destroy");
			_localizationDict.Add("NewBeeGuidePanel_AttackAndDestoryContent", "Attack key to destroy the obstacles");
			_localizationDict.Add("NewBeeGuidePanel_PushStoneTitle", "Push box");
			_localizationDict.Add("NewBeeGuidePanel_PushStoneContent", "Arrow keys to push Wooden box");
			_localizationDict.Add("NewBeeGuidePanel_CannonTitle", "Cannon launcher");
			_localizationDict.Add("NewBeeGuidePanel_CannonContent", "The cannon launcher launches the role.");
			_localizationDict.Add("NewBeeGuidePanel_GearTitle", "Gear");
			_localizationDict.Add("NewBeeGuidePanel_GearContent", "Touch switch to open the door");
			_localizationDict.Add("NewBeeGuidePanel_AttackTitle", "Attack");
			_localizationDict.Add("NewBeeGuidePanel_AttackContent", "Fired the cannon to attack");
			_localizationDict.Add("NewBeeGuidePanel_RopeTitle", "Rope swing");
			_localizationDict.Add("NewBeeGuidePanel_RopeContent", "Jump and hook the rope,swing,jump again and loosen the rope");
			_localizationDict.Add("NewBeeGuidePanel_DropOutTitle", "Drop trap");
			_localizationDict.Add("NewBeeGuidePanel_DropOutContent", "Be careful of traps that will fall");
			_localizationDict.Add("NewBeeGuidePanel_MagicTitle", "Magic");
			_localizationDict.Add("NewBeeGuidePanel_MagicContent", "Magic creats an object");
			_localizationDict.Add("NewBeeGuidePanel_ChangeHeroTitle", "Switch roles");
			_localizationDict.Add("NewBeeGuidePanel_ChangeHeroContent", "Switch key to switch roles");
			_localizationDict.Add("NewBeeGuidePanel_ContinueRopeTitle", "Swing rope continuously");
			_localizationDict.Add("NewBeeGuidePanel_ContinueRopeContent", "Jump rings and hook the rope,jump again and loosen the rope");
			_localizationDict.Add("NewBeeGuidePanel_labBtnContinue", "Continue");
			// This is the first of the nineteen guide lines. While English is active, each
			// NewBeeGuidePanelUI_ContentN key resolves here rather than to the Chinese text.
			_localizationDict.Add("NewBeeGuidePanelUI_Content1", "Big devil took our partner away,disturbed the orders of the star.go and stop them!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content2", "Let's start the first adventure!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content3", "Congratulations on getting your new small partner.");
			_localizationDict.Add("NewBeeGuidePanelUI_Content4", "click on the Archer tag!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content5", "click on the role portrait!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content6", "click to use the role!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content7", "Use new role to start a new adventure!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content8", "Click to enter the level 2");
			_localizationDict.Add("NewBeeGuidePanelUI_Content9", "Congratulations on getting your new small partner and click to check the role!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content10", "click on the Master tag!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content11", "click on the role portrait ");
			_localizationDict.Add("NewBeeGuidePanelUI_Content12", "click to use the role  ");
			_localizationDict.Add("NewBeeGuidePanelUI_Content13", "Use new role to start a new adventure!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content14", "Click to enter the level 3!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content15", "Three small partners need to work together to pass the adventure better!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content16", "let's make a powerful combination.embark on a new adventure!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content17", "More new roles can be tried out, click to check the roles!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content18", "click on the role portrait!");
			_localizationDict.Add("NewBeeGuidePanelUI_Content19", "Click the <Trial> button to enter the trial level!");
			_localizationDict.Add("PausePanel_title", "Pause");
			_localizationDict.Add("PausePanel_text1", "Resume");
			_localizationDict.Add("PausePanel_text2", "Restart");
			_localizationDict.Add("PausePanel_text3", "Quit");
			_localizationDict.Add("LoadingPanel_sprLogo", "loading_logoEng");
			_localizationDict.Add("SettingPanel_Title", "Setting");
			_localizationDict.Add("SettingPanel_buttonReset", "Reset Data");
			_localizationDict.Add("UIBabbtlePanel_CouldNotSwitchTips", "You can't switch in the current position");
			_localizationDict.Add("UILoginPanel_LoginIn", "LoginIn");
			_localizationDict.Add("UILoginPanel_LoginOut", "LoginOut");
			_localizationDict.Add("UILoginPanel_LoginInSuccess", "Login succeeded!");
			_localizationDict.Add("UILoginPanel_LoginInFailed", "Login failed!");
			// Last entry of the English branch. A key added to only one branch returns an empty
			// string while the other language is active.
			_localizationDict.Add("UILoginPanel_SwitchAccountSuccess", "Account switched!");
		}
	}


}
