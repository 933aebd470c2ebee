/*
 * Loads the chapter table from a comma-separated text asset into a dictionary keyed by chapter ID,
 * and answers lookups on it. The constructor fixes the asset name. LoadResource passes that name
 * to DownLoadResources, with LoadResourceConfig as the callback that fills _table and broadcasts
 * EN_CONFIG_COMPLETE. LoadConfig runs the same parse on a text asset taken from an AssetBundle.
 * The getters read _table as it stands, so before a load succeeds they see an empty table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

//章节配置表
public class ChapterConfigMgr : ISingleton<ChapterConfigMgr>
{
    /// <summary>
    /// Keyed by nCID. A second row with the same ID makes Add throw, which ends the load at that
    /// row.
    /// </summary>
    private Dictionary<int, ChapterConfig> _table;

    public string _strAssetPath = "ChapterConfig";

    public ChapterConfigMgr()
    {
        _table = new Dictionary<int, ChapterConfig>();


        // The name is chosen once, here. For English it becomes whatever LocalizationMgr returns
        // for the key "ChapterConfig"; otherwise the default name above stays.
        if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.English)//默认为中文
        {
            _strAssetPath = ISingleton<LocalizationMgr>.Instance().GetString("ChapterConfig");
        }

    }

    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/",_strAssetPath, LoadResourceConfig);
    }

    void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // On a failed download the previous table stays as it was and no completion event is sent.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        // Clearing first makes a reload replace the rows. If a later row throws, the table keeps
        // only the rows read before it and no event is sent.
        _table.Clear();
        TextAsset textasset = (TextAsset)asset;
        MemoryStream ms = new MemoryStream(textasset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // The first two lines are header rows and are skipped.
        sr.ReadLine();
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            int nIdx = 0;
            // Columns are ID, name, stars and diamonds. A comma inside the name would shift every
            // later column, and a line with fewer than four fields throws
            // IndexOutOfRangeException.
            string[] strArray = strLine.Split(',');
            ChapterConfig config = new ChapterConfig();
            config.nCID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.nNeedStar = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nNeedDiamond = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            _table.Add(config.nCID, config);
        }

        // Passing this lets listeners tell which table finished loading.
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
            ChapterConfig config = new ChapterConfig();
            config.nCID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.nNeedStar = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nNeedDiamond = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            _table.Add(config.nCID, config);
        }
        // Unload(true) also destroys objects loaded from the bundle, including this text asset, so
        // it runs only after every row is read.
        asset.Unload(true);

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    public Dictionary<int, ChapterConfig> GetChapterConfigDict()
    {
        return _table;
    }

    /// <summary>
    /// Returns 0 for an unknown chapter, which looks the same as a chapter that needs no stars.
    /// </summary>
    public int GetChapterNeedStarByCID(int nCID)
    {
        if (_table.ContainsKey(nCID))
        {
            return _table[nCID].nNeedStar;
        }
        return 0;
    }

    public ChapterConfig GetChapterConfigByCID(int nCID)
    {
        if (_table.ContainsKey(nCID))
        {
            return _table[nCID];
        }
        return null;
    }

    public int GetMaxChapterID()
    {
        // Starting at 0 means an empty table, or one holding only negative IDs, returns 0. For IDs
        // 1, 3 and 2 the loop ends at 3.
        int nCID = 0;
        foreach(var chapter in _table)
        {
            if(chapter.Value.nCID>nCID)
            {
                nCID = chapter.Value.nCID;
            }
        }

        return nCID;
    }
}
