using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConfigTests
{
	// Loads a table through DownLoadResources and its own parser; returns what EN_CONFIG_COMPLETE carried.
	internal static object Load(Action loadResource)
	{
		object broadcast = null;
		Callback<object> listener = config => broadcast = config;
		Messenger.AddListener<object>(listener, SystemEventType.EN_CONFIG_COMPLETE);
		try
		{
			loadResource();
		}
		finally
		{
			Messenger.RemoveListener<object>(listener, SystemEventType.EN_CONFIG_COMPLETE);
		}
		return broadcast;
	}

	[Fact]
	public void HeroTablesLoadAndBroadcast()
	{
		HeroConfig hero = new HeroConfig();
		HeroAbilityConfigMgr ability = new HeroAbilityConfigMgr();
		EffectConfig effect = new EffectConfig();
		EnemyConfig enemy = new EnemyConfig();
		GoodsConfig goods = new GoodsConfig();
		Assert.Same(hero, Load(hero.LoadResource));
		Assert.Same(ability, Load(ability.LoadResource));
		Assert.Same(effect, Load(effect.LoadResource));
		Assert.Same(enemy, Load(enemy.LoadResource));
		Assert.Same(goods, Load(goods.LoadResource));
		for (int id = 1001; id <= 1012; id++)
		{
			Assert.Equal(id, hero.GetHeroByItemID(id).Id);
			Assert.NotEmpty(ability.GetHeroAbilityConfigByHeroID(id));
		}
		Assert.Null(hero.GetHeroByItemID(999));
		Assert.Equal("fx_tree_destroy", effect.GetEffectByItemID(7022).PrefabName);
	}

	[Fact]
	public void ShopAndRewardTablesLoadAndBroadcast()
	{
		BuyDiamondConfigMgr diamond = new BuyDiamondConfigMgr();
		BuyPowerConfigMgr power = new BuyPowerConfigMgr();
		AchievementConfigMgr achievement = new AchievementConfigMgr();
		AlbumConfigMgr album = new AlbumConfigMgr();
		Assert.Same(diamond, Load(diamond.LoadResource));
		Assert.Same(power, Load(power.LoadResource));
		Assert.Same(achievement, Load(achievement.LoadResource));
		Assert.Same(album, Load(album.LoadResource));
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, diamond.GetBuyDiamondConfigDict().Keys);
		Assert.Equal(15, achievement.GetAchievementConfig().Count);
		Assert.Equal(4, album.GetAlbumCount());
		Assert.Equal(12, album.GetAlbumPiece(2));
	}

	[Fact]
	public void LevelAndChestTablesLoadAndBroadcast()
	{
		ChapterConfigMgr chapter = new ChapterConfigMgr();
		ChestConfigMgr chest = new ChestConfigMgr();
		ChestDetailConfigMgr chestDetail = new ChestDetailConfigMgr();
		ChestNormalConfigMgr chestNormal = new ChestNormalConfigMgr();
		DropOutConfigMgr dropOut = new DropOutConfigMgr();
		FragmentNumConfigMgr fragmentNum = new FragmentNumConfigMgr();
		FragmentTypeConfigMgr fragmentType = new FragmentTypeConfigMgr();
		Assert.Same(chapter, Load(chapter.LoadResource));
		Assert.Same(chest, Load(chest.LoadResource));
		Assert.Same(chestDetail, Load(chestDetail.LoadResource));
		Assert.Same(chestNormal, Load(chestNormal.LoadResource));
		Assert.Same(dropOut, Load(dropOut.LoadResource));
		Assert.Same(fragmentNum, Load(fragmentNum.LoadResource));
		Assert.Same(fragmentType, Load(fragmentType.LoadResource));
		Assert.Equal(15, chapter.GetChapterNeedStarByCID(2));
		Assert.Equal(0, chestNormal.GetScoreByLevelID(99999));
	}

	[Fact]
	public void ARowThatDoesNotParseStopsTheChain()
	{
		HeroConfig hero = new HeroConfig();
		MethodInfo parser = typeof(HeroConfig).GetMethod("LoadResourceConfig", BindingFlags.Instance | BindingFlags.NonPublic);
		TextAsset bad = new TextAsset("title\nheader\n1001,Hero,Hero_1001,zero,0,5,5,1,2,3,0\n");
		object broadcast = null;
		Callback<object> listener = config => broadcast = config;
		Messenger.AddListener<object>(listener, SystemEventType.EN_CONFIG_COMPLETE);
		Assert.Throws<TargetInvocationException>(() => parser.Invoke(hero, new object[] { bad, DownLoadResult.Success }));
		Messenger.RemoveListener<object>(listener, SystemEventType.EN_CONFIG_COMPLETE);
		Assert.Null(broadcast);
	}
}
