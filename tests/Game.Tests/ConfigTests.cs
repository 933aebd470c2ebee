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
