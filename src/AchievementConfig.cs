/*
 * Reads the achievement CSV table into a dictionary keyed by id and tells listeners when it is
 * ready. LoadResource asks DownLoadResources for the asset under "Data/" and passes
 * LoadResourceConfig as the callback. That callback clears the table, parses every data row into
 * an AchievementConfig and broadcasts EN_CONFIG_COMPLETE with the manager as sender. LoadConfig
 * runs the same parse on a text asset taken from an AssetBundle and then unloads the bundle.
 * GetAchievementConfig stays empty until a load has finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.IO;

/// <summary>
/// One CSV row: id, title, content and nDiamond, in that column order.
/// </summary>
public class AchievementConfig
{
    public int nID;
    public int nDiamond;
    public string strTitle = string.Empty;
    public string strContent = string.Empty;
}

public class AchievementConfigMgr : ISingleton<AchievementConfigMgr>
{
    private Dictionary<int, AchievementConfig> _table;
    public string _strAssetPath = "AchievementConfig";

	public AchievementConfigMgr()
	{
		_table = new Dictionary<int, AchievementConfig>();
        // For English, the asset name becomes whatever the localization lookup returns for the key
        // "AchievementConfig"; any other language keeps the default name.
        if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.English)
        {
            _strAssetPath = ISingleton<LocalizationMgr>.Instance().GetString("AchievementConfig");
        }
	}
    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/", _strAssetPath, LoadResourceConfig);
    }
    private void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // A failed download or a null asset returns early, so the old table stays and no
        // completion event is sent.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
        {
            return;
        }
        _table.Clear();
        TextAsset text = asset as TextAsset;
        MemoryStream ms = new MemoryStream(text.bytes);
        StreamReader sr = new StreamReader(ms, System.Text.Encoding.UTF8); //设置为utf-8
        sr.ReadLine();//标题
        sr.ReadLine();//表头 暂时无用

        while (!sr.EndOfStream)
        {
            string csvStrLine = sr.ReadLine();
            if (csvStrLine == null || csvStrLine == string.Empty || csvStrLine.Length == 0)
            {
                continue;
            }

            int valueIndex = 0;
            string[] values = csvStrLine.Split(',');
            AchievementConfig config = new AchievementConfig();
            // Each line is split on every comma, so text cells cannot hold commas. An empty cell
            // is turned into "0" first: an empty id reads as 0 and an empty title becomes the text
            // "0". A non-numeric id throws, which ends the load before the broadcast.
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.strTitle = UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]);
            config.strContent = UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]);
            config.nDiamond = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));

            // Add throws on a repeated id, so ids must be unique within the table.
            _table.Add(config.nID, config);
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
        {
            return;
        }
        _table.Clear();
        TextAsset text = asset.LoadAsset(_strAssetPath, typeof(TextAsset)) as TextAsset;
        MemoryStream ms = new MemoryStream(text.bytes);
        StreamReader sr = new StreamReader(ms, System.Text.Encoding.UTF8); //设置为utf-8
        sr.ReadLine();//标题
        sr.ReadLine();//表头 暂时无用

        while (!sr.EndOfStream)
        {
            string csvStrLine = sr.ReadLine();
            if (csvStrLine == null || csvStrLine == string.Empty || csvStrLine.Length == 0)
            {
                continue;
            }

            int valueIndex = 0;
            string[] values = csvStrLine.Split(',');
            AchievementConfig config = new AchievementConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.strTitle = UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]);
            config.strContent = UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]);
            config.nDiamond = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));

            _table.Add(config.nID, config);
        }
        asset.Unload(true);
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }
    public Dictionary<int, AchievementConfig> GetAchievementConfig()
    {
        return _table;
    }
}
