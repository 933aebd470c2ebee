using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Caches the loaded window prefabs by name and loads effect prefabs.
/// </summary>
public class GameResourceManager : ISingleton<GameResourceManager>
{
	private Dictionary<string, UnityEngine.Object> _uiAssets = new Dictionary<string, UnityEngine.Object>();

	public void AddUIAssetBundle(string name, UnityEngine.Object prefab)
	{
		_uiAssets[name] = prefab;
	}

	/// <summary>Null when the prefab was not loaded yet.</summary>
	public UnityEngine.Object GetUIAssetBundleObj(string name)
	{
		UnityEngine.Object obj;
		return _uiAssets.TryGetValue(name, out obj) ? obj : null;
	}

	public UnityEngine.Object GetEffectResource(string prefabName)
	{
		return Resources.Load("Prefabs/Effect/" + prefabName);
	}
}
