/*
 * Loads one detail row per chest type from a comma-separated text asset into a dictionary keyed by
 * ChestType. LoadResource asks DownLoadResources for the asset with LoadResourceConfig as the
 * callback, and LoadConfig parses the same layout from an AssetBundle. A successful parse replaces
 * the table and broadcasts EN_CONFIG_COMPLETE. GetChestDetailConfigDict then exposes the table
 * directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class ChestDetailConfig
{
    public int nID;
    public ChestType eType;
    public int nDiamond;
    public string strDetail;
    public string strChestName = string.Empty;
}

//箱子配置表
public class ChestDetailConfigMgr : ISingleton<ChestDetailConfigMgr>
{
    /// <summary>
    /// Holds one entry per chest type. A second row with the same type makes Add throw and stops
    /// the load at that row.
    /// </summary>
    private Dictionary<ChestType, ChestDetailConfig> _table;

    public string _strAssetPath = "ChestDetailConfig";

    public ChestDetailConfigMgr()
    {
        _table = new Dictionary<ChestType, ChestDetailConfig>();
    }

    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/",_strAssetPath, LoadResourceConfig);
    }

    void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // On failure the old entries stay and no completion event is sent.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        // The table is emptied before parsing. If a row throws, only the rows before it remain and
        // no event is sent.
        _table.Clear();
        TextAsset textasset = (TextAsset)asset;
        MemoryStream ms = new MemoryStream(textasset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // Two header lines are skipped.
        sr.ReadLine();
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            int nIdx = 0;
            // Columns are ID, type, name, diamonds and detail, with the type before the name in
            // this table. The detail text cannot contain a comma, because it would be cut at that
            // comma.
            string[] strArray = strLine.Split(',');
            ChestDetailConfig config = new ChestDetailConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            // Any integer casts to ChestType, including numbers with no named value.
            config.eType = (ChestType)(int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++])));
            config.strChestName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.nDiamond = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strDetail = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            _table.Add(config.eType, config);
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
            ChestDetailConfig config = new ChestDetailConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.eType = (ChestType)(int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++])));
            config.strChestName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.nDiamond = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strDetail = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            _table.Add(config.eType, config);
        }
        // Unload(true) destroys the text asset as well, so it must follow the loop.
        asset.Unload(true);

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so a reload clears and refills what callers
    /// hold.
    /// </summary>
    public Dictionary<ChestType, ChestDetailConfig> GetChestDetailConfigDict()
    {
        return _table;
    }
}
