/// <summary>
/// Loads an asset with Resources.Load on folder plus name and calls the callback before
/// ResourcesDownload returns, with DRT_FAILED and a null asset when nothing is found; the shorter
/// overload wraps its callback and drops param. So a BaseObject's DownloadCompleteHandleEvent
/// already runs inside InitObj, which EffectObject and EnemyObject call from their constructors.
/// </summary>
public enum DownLoadResult
{
	DRT_SUCCEED = 0,
	DRT_FAILED = 1,
}

public delegate void DownLoadCallBack(UnityEngine.Object obj, DownLoadResult result);
public delegate void DownLoadParamCallBack(UnityEngine.Object obj, DownLoadResult result, object param);

/// <summary>
/// Loads folder + name through Resources and hands the asset to the callback at once.
/// </summary>
public class DownLoadResources
{
	private static DownLoadResources _instance;

	public static DownLoadResources Instance()
	{
		if (_instance == null)
		{
			_instance = new DownLoadResources();
		}
		return _instance;
	}

	public void ResourcesDownload(string folder, string name, DownLoadCallBack callback)
	{
		ResourcesDownload(folder, name, null, (obj, result, param) => callback(obj, result));
	}

	public void ResourcesDownload(string folder, string name, object param, DownLoadParamCallBack callback)
	{
		UnityEngine.Object obj = UnityEngine.Resources.Load(folder + name);
		callback(obj, obj == null ? DownLoadResult.DRT_FAILED : DownLoadResult.DRT_SUCCEED, param);
	}
}
