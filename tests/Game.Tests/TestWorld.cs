using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>A fresh scene for each test: no objects, no listeners, no singletons, an empty save folder.</summary>
static class TestWorld
{
	internal static void Reset(bool bKeepSave = false)
	{
		EngineLoop.Reset();
		Messenger.Cleanup();
		foreach (Type type in typeof(ISingleton<>).Assembly.GetTypes())
		{
			Type baseType = type.BaseType;
			if (baseType != null && baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(ISingleton<>))
			{
				baseType.GetMethod("Destroy").Invoke(null, null);
			}
		}
		if (!bKeepSave)
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		}
		EngineLoop.Reset();
	}
}
