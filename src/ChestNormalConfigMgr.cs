/*
 * Loads per-level chest settings from a comma-separated text asset into a dictionary keyed by the
 * row ID: score, fragment level and two probabilities. LoadResource goes through DownLoadResources
 * with LoadResourceConfig as the callback, and LoadConfig parses the same layout from an
 * AssetBundle. Each successful load replaces _table and broadcasts EN_CONFIG_COMPLETE.
 * GetScoreByLevelID then reads scores from that table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class ChestNormalConfig
{
    public int nID;
    public int nScore;
    public int nFragmentLevel;
    public float fFragmentProbability;
    public float fKeyProbability;
}

//普通箱子随机概率表
public class ChestNormalConfigMgr : ISingleton<ChestNormalConfigMgr>
{
    /// <summary>
    /// Keyed by nID, which GetScoreByLevelID treats as a level ID.
    /// </summary>
    private Dictionary<int, ChestNormalConfig> _table;

    public string _strAssetPath = "ChestNormalConfig";

    public ChestNormalConfigMgr()
    {
        _table = new Dictionary<int, ChestNormalConfig>();

    }

    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/",_strAssetPath, LoadResourceConfig);
    }

    void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // A failed download keeps the earlier rows and sends no event.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        // Cleared before parsing, so a row that throws leaves the table holding only the rows read
        // before it.
        _table.Clear();
        TextAsset textasset = (TextAsset)asset;
        MemoryStream ms = new MemoryStream(textasset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // The first two lines are headers.
        sr.ReadLine();
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            int nIdx = 0;
            // Columns are ID, score, fragment level, fragment probability and key probability. The
            // probabilities are stored exactly as read.
            string[] strArray = strLine.Split(',');
            ChestNormalConfig config = new ChestNormalConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nScore = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nFragmentLevel = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.fFragmentProbability = float.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]), CultureInfo.InvariantCulture);
            // With the invariant culture, "0.25" reads as 0.25 even on a device whose locale uses
            // a decimal comma.
            config.fKeyProbability = float.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]), CultureInfo.InvariantCulture);
            // A repeated ID makes Add throw and ends the load.
            _table.Add(config.nID, config);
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
            ChestNormalConfig config = new ChestNormalConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nScore = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nFragmentLevel = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.fFragmentProbability = float.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]), CultureInfo.InvariantCulture);
            config.fKeyProbability = float.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]), CultureInfo.InvariantCulture);
            _table.Add(config.nID, config);
        }
        // Unload(true) destroys the loaded text asset, so it runs after every row is read.
        asset.Unload(true);

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the live dictionary, not a copy.
    /// </summary>
    public Dictionary<int, ChestNormalConfig> GetChestNormalConfigDict()
    {
        return _table;
    }

    /// <summary>
    /// The level ID is looked up as the row ID. An unknown level returns 0, the same as a stored
    /// score of 0.
    /// </summary>
    public int GetScoreByLevelID(int nLevelID)
    {
        if (_table.ContainsKey(nLevelID))
        {
            return _table[nLevelID].nScore;
        }
        return 0;
    }
}
