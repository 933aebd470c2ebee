/*
 * Loads chest rows from a comma-separated text asset and groups them by chest type, so each type
 * maps to a list of its rows in file order. LoadResource hands the asset name to DownLoadResources
 * with LoadResourceConfig as the callback, and LoadConfig does the same parse on an asset taken
 * from an AssetBundle. Each successful load rebuilds _table and broadcasts EN_CONFIG_COMPLETE.
 * After that, GetChestConfigListByType returns the rows for one type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class ChestConfig
{
    public int nID;
    public ChestType eChestType;
    public int nFragmentLevel;
    public float fProbability;
    public string strChestName = string.Empty;
}

//箱子配置表
public class ChestConfigMgr : ISingleton<ChestConfigMgr>
{
    /// <summary>
    /// Holds one list per type. Rows are appended rather than keyed by nID, so repeated IDs are all
    /// kept.
    /// </summary>
    private Dictionary<ChestType, List<ChestConfig>> _table;

    public string _strAssetPath = "ChestConfig";

    public ChestConfigMgr()
    {
        _table = new Dictionary<ChestType, List<ChestConfig>>();

    }

    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/",_strAssetPath, LoadResourceConfig);
    }

    void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // A failed download leaves the earlier groups in place and sends no event.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        // Clearing first means a reload replaces every group. A row that fails to parse leaves
        // only the rows read before it.
        _table.Clear();
        TextAsset textasset = (TextAsset)asset;
        MemoryStream ms = new MemoryStream(textasset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // Two header lines precede the data.
        sr.ReadLine();
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            int nIdx = 0;
            // Columns are ID, name, type, fragment level and probability, with the name before the
            // type. Fewer than five fields throw IndexOutOfRangeException.
            string[] strArray = strLine.Split(',');
            ChestConfig config = new ChestConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strChestName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            // The cast accepts any integer, so a type number with no named ChestType value still
            // forms its own group.
            config.eChestType = (ChestType)(int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++])));
            config.nFragmentLevel = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            // Read invariantly, so "0.5" is a half whatever the device locale.
            config.fProbability = float.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]), CultureInfo.InvariantCulture);
            // The first row of a type creates its list and later rows of that type append. Rows of
            // types 1, 2, 1 give type 1 two entries, kept in that order.
            if(_table.ContainsKey(config.eChestType))
            {
                _table[config.eChestType].Add(config);
            }
            else
            {
                List<ChestConfig> configList = new List<ChestConfig>();
                configList.Add(config);
                _table.Add(config.eChestType, configList);
            }
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig(AssetBundle asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        _table.Clear();
        TextAsset textasset = (TextAsset)asset.LoadAsset(_strAssetPath, typeof(TextAsset));
        MemoryStream ms = new MemoryStream(textasset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        sr.ReadLine();
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            int nIdx = 0;
            string[] strArray = strLine.Split(',');
            ChestConfig config = new ChestConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strChestName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.eChestType = (ChestType)(int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++])));
            config.nFragmentLevel = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.fProbability = float.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]), CultureInfo.InvariantCulture);
            if (_table.ContainsKey(config.eChestType))
            {
                _table[config.eChestType].Add(config);
            }
            else
            {
                List<ChestConfig> configList = new List<ChestConfig>();
                configList.Add(config);
                _table.Add(config.eChestType, configList);
            }
        }
        // Unload(true) destroys the loaded text asset too, so it comes after the parse.
        asset.Unload(true);

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the stored list itself, so a caller's changes alter the table. Returns null when no
    /// row had that type.
    /// </summary>
    public List<ChestConfig> GetChestConfigListByType(ChestType type)
    {
        if (_table.ContainsKey(type))
        {
            return _table[type];
        }
        return null;
    }
}
