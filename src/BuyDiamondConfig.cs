/*
 * Parses the diamond purchase table into BuyDiamondConfig rows keyed by id and broadcasts
 * EN_CONFIG_COMPLETE when done. The constructor picks the asset name and switches to a localized
 * one for English. LoadResource then hands that name to DownLoadResources with LoadResourceConfig
 * as the callback. LoadConfig reads the same six columns from an AssetBundle.
 * GetBuyDiamondConfigDict returns the live dictionary, so a caller holding it sees each reload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using LitJson;
using System.IO;

/// <summary>
/// Six columns in order: id, nNum, nGive, nCost, image name and fGivePercent; only fGivePercent is
/// a float.
/// </summary>
public class BuyDiamondConfig
{
    public int nID;
    public int nNum;
    public int nGive;
    public int nCost;
    public string strImage = string.Empty;
    public float fGivePercent;
}

public class BuyDiamondConfigMgr : ISingleton<BuyDiamondConfigMgr>
{
    private Dictionary<int, BuyDiamondConfig> _table;
    public string _strAssetPath = "BuyDiamondConfig";

	public BuyDiamondConfigMgr()
	{
		_table = new Dictionary<int, BuyDiamondConfig>();
        // LocalizationMgr must be usable when this singleton is first built, because the language
        // is read only here. A later language change does not rename the asset.
        if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.English)
        {
            _strAssetPath = ISingleton<LocalizationMgr>.Instance().GetString("BuyDiamondConfig");
        }
	}
    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/", _strAssetPath, LoadResourceConfig);
    }
    private void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
        {
            return;
        }
        // The table is cleared before parsing, so a load that throws part-way leaves only the rows
        // read so far.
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
            BuyDiamondConfig config = new BuyDiamondConfig();
            // Integer cells go through int.Parse with the current culture, and an empty cell
            // becomes "0", so a blank give column gives nGive = 0.
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nNum = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nGive = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nCost = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            // An empty image cell is stored as the text "0", not as an empty string.
            config.strImage = UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]);
            // Read invariantly: the table writes decimals with a point.
            config.fGivePercent = float.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]), CultureInfo.InvariantCulture);
            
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
            BuyDiamondConfig config = new BuyDiamondConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nNum = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nGive = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nCost = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.strImage = UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]);
            // Read the same way as in the resource path, so "0.5" becomes 0.5f whatever the device
            // culture is.
            config.fGivePercent = float.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]), CultureInfo.InvariantCulture);

            _table.Add(config.nID, config);
        }
        asset.Unload(true);
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Returns the manager's own dictionary, not a copy, so changes made by one caller show up in
    /// every later read.
    /// </summary>
    public Dictionary<int, BuyDiamondConfig> GetBuyDiamondConfigDict()
    {
        return _table;
    }
}
