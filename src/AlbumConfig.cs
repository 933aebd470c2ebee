/*
 * Loads the album table into a dictionary keyed by id and broadcasts EN_CONFIG_COMPLETE once it is
 * parsed. Each row holds two integer columns, id and piece count. LoadResource starts the download
 * with LoadResourceConfig as the callback, and LoadConfig parses the same layout from an
 * AssetBundle and then unloads the bundle. GetAlbumPiece and GetAlbumCount read the table and find
 * nothing until a load has finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.IO;

public class AlbumConfig
{
    public int nID;
    public int nPiece;
}

public class AlbumConfigMgr : ISingleton<AlbumConfigMgr>
{
    private Dictionary<int, AlbumConfig> _table;
    public string _strAssetPath = "AlbumConfig";

    public AlbumConfigMgr()
    {
        _table = new Dictionary<int, AlbumConfig>();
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
        _table.Clear();
        TextAsset text = asset as TextAsset;
        MemoryStream ms = new MemoryStream(text.bytes);
        StreamReader sr = new StreamReader(ms, System.Text.Encoding.UTF8); //设置为utf-8
        sr.ReadLine();//标题
        sr.ReadLine();//表头 暂时无用

        // Blank lines are skipped, but a row with fewer than two cells throws
        // IndexOutOfRangeException.
        while (!sr.EndOfStream)
        {
            string csvStrLine = sr.ReadLine();
            if (csvStrLine == null || csvStrLine == string.Empty || csvStrLine.Length == 0)
            {
                continue;
            }

            int valueIndex = 0;
            string[] values = csvStrLine.Split(',');
            AlbumConfig config = new AlbumConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            // Columns after the second are ignored, and an empty piece cell reads as 0 through
            // StringIsNullOrEmpty.
            config.nPiece = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));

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
            AlbumConfig config = new AlbumConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));
            config.nPiece = int.Parse(UtilityFunction.StringIsNullOrEmpty(values[valueIndex++]));

            _table.Add(config.nID, config);
        }
        // Unload(true) also destroys objects loaded from the bundle, including the TextAsset, so
        // it runs only after every row has been read.
        asset.Unload(true);
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns 0 for an id that is not in the table, the same value an empty piece cell gives, so a
    /// caller cannot tell the two cases apart from the result.
    /// </summary>
    public int GetAlbumPiece(int nID)
    {
        if (_table.ContainsKey(nID))
        {
            return _table[nID].nPiece;
        }
        return 0;
    }

    /// <summary>
    /// Counts the loaded rows, and is 0 before the first successful load; ids need not be
    /// contiguous.
    /// </summary>
    public int GetAlbumCount()
    {
        return _table.Count;
    }
}
