/*
 * Singleton holding fragment-type rows read from a comma-separated text table and keyed by id.
 * LoadResource requests the asset. LoadResourceConfig, or the AssetBundle-based LoadConfig, skips
 * two header lines, parses each row into _table and then broadcasts EN_CONFIG_COMPLETE.
 * GetFragmentTypeConfig returns that same dictionary to callers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class FragmentTypeConfigMgr: ISingleton<FragmentTypeConfigMgr> {  

	/// <summary>
	/// Keyed by nID. A repeated id makes Add throw, which ends the load early without the
	/// completion broadcast.
	/// </summary>
	private Dictionary<int, FragmentTypeConfig> _table;
    public string _strAssetPath = "FragmentTypeConfig";

    public FragmentTypeConfigMgr()
    {
        _table = new Dictionary<int, FragmentTypeConfig>();
    }

    public void LoadResource()
    {
        // The result arrives in LoadResourceConfig, so the table is only ready after
        // EN_CONFIG_COMPLETE.
        DownLoadResources.Instance().ResourcesDownload("Data/", _strAssetPath, LoadResourceConfig);
    }

    private void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // A missing asset or a failed download keeps the old rows and sends no event.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED) return;

        _table.Clear();
        TextAsset textText = (TextAsset)asset;

        MemoryStream ms = new MemoryStream(textText.bytes);
        StreamReader reader = new StreamReader(ms, System.Text.Encoding.UTF8);
        //第1行
        reader.ReadLine();
        //第2行
        reader.ReadLine();
        //读取文件
        while (!reader.EndOfStream)
        {
            string str = reader.ReadLine();
            // Blank lines are skipped. Other rows need at least four fields: id, name, type number
            // and probability.
            if (str == null || str == string.Empty || str.Length == 0) continue;

            int nSequence = 0;
            // 预处理
            string[] split = str.Split(',');

            //构造FragmentTypeConfig
            FragmentTypeConfig data = new FragmentTypeConfig();
            data.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.strTypeName = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            // The integer is cast to SelectHeroType without a range check, so a number matching no
            // named member still loads.
            data.eType = (SelectHeroType)int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            // Read invariantly: the table writes decimals with a point.
            data.fProbability = float.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]), CultureInfo.InvariantCulture);
            _table.Add(data.nID, data);
        }
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED) return;

        _table.Clear();
        TextAsset textText = (TextAsset)asset.LoadAsset(_strAssetPath, typeof(TextAsset));

        MemoryStream ms = new MemoryStream(textText.bytes);
        StreamReader reader = new StreamReader(ms, System.Text.Encoding.UTF8);
        //第1行
        reader.ReadLine();
        //第2行
        reader.ReadLine();
        //读取文件
        while (!reader.EndOfStream)
        {
            string str = reader.ReadLine();
            if (str == null || str == string.Empty || str.Length == 0) continue;

            int nSequence = 0;
            // 预处理
            string[] split = str.Split(',');

            //构造FragmentTypeConfig
            FragmentTypeConfig data = new FragmentTypeConfig();
            data.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.strTypeName = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.eType = (SelectHeroType)int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.fProbability = float.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]), CultureInfo.InvariantCulture);
            _table.Add(data.nID, data);
        }
        // Unload(true) also destroys the TextAsset loaded from the bundle; it runs once all rows
        // are parsed.
        asset.Unload(true);
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the cached dictionary itself. Changes made through it affect every other user, and a
    /// reload refills the same instance.
    /// </summary>
    public Dictionary<int, FragmentTypeConfig> GetFragmentTypeConfig()
    {
        return _table;
    }
}
