/*
 * Tests the table parsers by calling their private LoadResourceConfig through reflection with rows
 * given in TextAssets, and by loading the game under another culture. The assembly attribute below
 * turns off xUnit's parallel runs, as these tests share singletons, the Messenger and the current
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConfigTests
{
	// Loads a table through DownLoadResources and its own parser; returns what EN_CONFIG_COMPLETE carried.
	internal static object Load(Action loadResource)
	{
		// The listener is removed in finally, so a load that throws leaves no subscriber behind.
		// The result is the last config broadcast, or null if none came.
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
	public void ARowThatDoesNotParseStopsTheChain()
	{
		HeroConfig hero = new HeroConfig();
		MethodInfo parser = typeof(HeroConfig).GetMethod("LoadResourceConfig", BindingFlags.Instance | BindingFlags.NonPublic);
		TextAsset bad = new TextAsset("title\nheader\n1001,Hero,Hero_1001,zero,0,5,5,1,2,3,0\n");
		object broadcast = null;
		Callback<object> listener = config => broadcast = config;
		Messenger.AddListener<object>(listener, SystemEventType.EN_CONFIG_COMPLETE);
		// Invoke wraps the parser's exception in TargetInvocationException. The null broadcast
		// then shows that EN_CONFIG_COMPLETE was never sent for the row that failed.
		Assert.Throws<TargetInvocationException>(() => parser.Invoke(hero, new object[] { bad, DownLoadResult.DRT_SUCCEED }));
		Messenger.RemoveListener<object>(listener, SystemEventType.EN_CONFIG_COMPLETE);
		Assert.Null(broadcast);
	}

	[Fact]
	public void ADecimalCommaLocaleReadsTheTablesDecimalPoints()
	{
		TestWorld.Reset();
		GameScene.Load(LanguageType.Chinese);
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so values such as 0.1 and 0.05 come out right only
		// if parsing does not follow the current culture. The culture is put back in finally for
		// later tests.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			GameScene.Run(7f);
			Assert.Equal(0.1f, ISingleton<ChestNormalConfigMgr>.Instance().GetChestNormalConfigDict()[1].fFragmentProbability);
			Assert.Equal(0.05f, ISingleton<ChestNormalConfigMgr>.Instance().GetChestNormalConfigDict()[1].fKeyProbability);
			Assert.Equal(0.1f, ISingleton<BuyDiamondConfigMgr>.Instance().GetBuyDiamondConfigDict()[2].fGivePercent);

			ChestConfigMgr chest = ISingleton<ChestConfigMgr>.Instance();
			MethodInfo parser = typeof(ChestConfigMgr).GetMethod("LoadResourceConfig", BindingFlags.Instance | BindingFlags.NonPublic);
			parser.Invoke(chest, new object[] { new TextAsset("title\nheader\n1,Chest,0,1,0.5\n"), DownLoadResult.DRT_SUCCEED });
			Assert.Equal(0.5f, chest.GetChestConfigListByType(ChestType.kNormal)[0].fProbability);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}
}
