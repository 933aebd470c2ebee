/*
 * Parses the power purchase table into BuyPowerConfig objects keyed by id, with five columns per
 * row. LoadResource downloads the text asset from "Data/", and LoadResourceConfig fills the
 * dictionary and broadcasts EN_CONFIG_COMPLETE. LoadConfig reads the same rows from an AssetBundle
 * and unloads it. Unlike the diamond manager, this one never localizes the asset name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.IO;

/// <summary>
/// Same layout as BuyDiamondConfig without the percent column: id, nNum, nGive, nCost and image
/// name.
/// </summary>
public class BuyPowerConfig
{
    public int nID;
    public int nNum;
    public int nGive;
    public int nCost;
    public string strImage = string.Empty;
}

public class BuyPowerConfigMgr : ISingleton<BuyPowerConfigMgr>
{
    private Dictionary<int, BuyPowerConfig> _table;
    public string _strAssetPath = "BuyPowerConfig";

	public BuyPowerConfigMgr()
	{
		_table = new Dictionary<int, BuyPowerConfig>();
	}
    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/", _strAssetPath, LoadResourceConfig);
    }
    private void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // Both checks must pass; a null asset or any result other than DRT_SUCCEED leaves the
        // previous table in place and sends no event.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
        {
            return;
        }
        _table.Clear();
        // The as cast yields null for an object that is not a TextAsset, and text.bytes then
        // throws before any row is read.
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
            // Example: the line "3,60,10,6,icon" gives nID 3, nNum 60, nGive 10, nCost 6 and
            // strImage "icon".
            string[] values = csvStrLine.Split(',');
            BuyPowerConfig config = new BuyPowerConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nNum = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nGive = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nCost = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.strImage = UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]);
            
            _table.Add(config.nID, config);
        }

        // Every table manager here sends the same event type, and only the payload, this instance,
        // differs between them.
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
            BuyPowerConfig config = new BuyPowerConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nNum = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nGive = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nCost = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.strImage = UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]);
            
            _table.Add(config.nID, config);
        }
        // Unloads only after parsing, because the TextAsset belongs to the bundle and Unload(true)
        // destroys it.
        asset.Unload(true);
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// The dictionary is empty until the first successful load and is cleared at the start of each
    /// reload.
    /// </summary>
    public Dictionary<int, BuyPowerConfig> GetBuyPowerConfigDict()
    {
        return _table;
    }
}
