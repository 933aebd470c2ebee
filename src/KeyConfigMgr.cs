/*
 * Reads the key price table from Data/KeyConfig once DownLoadResources hands back the asset. The
 * first two lines are skipped as headers, and each other non-empty line becomes a KeyConfig keyed
 * by nID. After every row is in, EN_CONFIG_COMPLETE is broadcast with this manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// One way to buy boss-level keys: nNum keys for nDiamond diamonds.
/// </summary>
public class KeyConfig
{
    public int nID;
    public int nNum;
    public int nDiamond;
}

//钥匙配置表
public class KeyConfigMgr : ISingleton<KeyConfigMgr>
{
    private Dictionary<int, KeyConfig> _table;

    public string _strAssetPath = "KeyConfig";

    public KeyConfigMgr()
    {
        _table = new Dictionary<int, KeyConfig>();
    }

    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/", _strAssetPath, LoadResourceConfig);
    }

    void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // A failed or missing download leaves the table as it was and broadcasts nothing.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        // A reload replaces all rows rather than merging them.
        _table.Clear();
        TextAsset textasset = (TextAsset)asset;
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
            // Columns: nID, nNum, nDiamond.
            string[] strArray = strLine.Split(',');
            KeyConfig config = new KeyConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nNum = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nDiamond = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            // A repeated nID, or a row with fewer than three cells, throws, which stops the load
            // before the broadcast.
            _table.Add(config.nID, config);
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }
}
