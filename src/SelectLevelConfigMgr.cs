using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;

/// <summary>
/// Kind of a level node. The CSV stores the number, so these values are the data format.
/// </summary>
public enum LevelType
{
    kNormal = 0,
    kBoss = 1,
    kFeeder = 2,
    kFeederMartix = 3,
    kFeederDocking = 4,
}

/// <summary>
/// One level node of the level map. nCID 0 is the boss list; nStarNum is the number of star slots
/// (1 to 3).
/// </summary>
public class SelectLevelConfig
{
    public int nID;
    public int nCID;
    public string strNum = string.Empty;
    public LevelType eType;
    public int nPosX;
    public int nPosY;
    public int nStarNum;
}

//选关配置表
public class SelectLevelConfigMgr : ISingleton<SelectLevelConfigMgr>
{
    private Dictionary<int, SelectLevelConfig> _table;

    //根据章节ID存储的SelectLevelConfig
    private Dictionary<int, List<SelectLevelConfig>> _selectLevelConfigByCIDDict;

    //关卡通往的支线关卡: key 为路径序号 "1", "2", ...
    private Dictionary<int, Dictionary<string, int>> _feederLevelDict;

    public string _strAssetPath = "SelectLevelConfig";

    public SelectLevelConfigMgr()
    {
        _table = new Dictionary<int, SelectLevelConfig>();
        _selectLevelConfigByCIDDict = new Dictionary<int, List<SelectLevelConfig>>();
        _feederLevelDict = new Dictionary<int, Dictionary<string, int>>();
    }

    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/", _strAssetPath, LoadResourceConfig);
    }

    void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        _table.Clear();
        _selectLevelConfigByCIDDict.Clear();
        _feederLevelDict.Clear();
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
            // Same columns as SelectLevelPanelDeveloper reads: id, chapter, number, type, x, y,
            // stars; then the side levels the level opens once passed, as ids split by '|' (empty
            // for none).
            string[] strArray = strLine.Split(',');
            SelectLevelConfig config = new SelectLevelConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nCID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strNum = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.eType = (LevelType)int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nPosX = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nPosY = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nStarNum = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            string[] strFeederArray = strArray[nIdx++].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (strFeederArray.Length > 0)
            {
                Dictionary<string, int> dictFeeder = new Dictionary<string, int>();
                for (int i = 0; i < strFeederArray.Length; i++)
                {
                    dictFeeder.Add((i + 1).ToString(), int.Parse(strFeederArray[i]));
                }
                _feederLevelDict.Add(config.nID, dictFeeder);
            }
            // A repeated level id throws, which stops the load before the broadcast.
            _table.Add(config.nID, config);

            // Each chapter's list keeps levels in file order, which is the order the map shows.
            if (!_selectLevelConfigByCIDDict.ContainsKey(config.nCID))
            {
                _selectLevelConfigByCIDDict.Add(config.nCID, new List<SelectLevelConfig>());
            }
            _selectLevelConfigByCIDDict[config.nCID].Add(config);
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Chapter 0 gives the boss levels. Returns null for a chapter with no level in the table.
    /// </summary>
    public List<SelectLevelConfig> GetSelectLevelConfigByCID(int nCID)
    {
        if (_selectLevelConfigByCIDDict.ContainsKey(nCID))
        {
            return _selectLevelConfigByCIDDict[nCID];
        }
        return null;
    }

    /// <summary>
    /// The side levels a level leads to, keyed by their path index ("1", "2", ...) in path order;
    /// null for a level with none.
    /// </summary>
    public Dictionary<string, int> GetFeederLevelDict(int nLevelID)
    {
        if (_feederLevelDict.ContainsKey(nLevelID))
        {
            return _feederLevelDict[nLevelID];
        }
        return null;
    }

    /// <summary>
    /// Number of star slots of a level in a chapter; 0 when the chapter has no such level (for
    /// example a trial level).
    /// </summary>
    public int GetLevelStarTotalNumber(int nCID, int nLevelID)
    {
        List<SelectLevelConfig> list = GetSelectLevelConfigByCID(nCID);
        if (list == null)
            return 0;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].nID == nLevelID)
            {
                return list[i].nStarNum;
            }
        }
        return 0;
    }

    /// <summary>
    /// A new save record for every level of the table, keyed by the level id as a string:
    /// {"canplay":bool, "passed":bool, "star":int, "score":int, "lines":bool}. Only the first
    /// level of chapter 1 starts playable. A new object is built on every call, because the
    /// caller keeps it as the player's LevelData.
    /// </summary>
    public JsonData GetLevelDataConfigJD()
    {
        JsonData levelData = new JsonData();
        levelData.SetJsonType(JsonType.Object);
        List<SelectLevelConfig> listFirstChapter = GetSelectLevelConfigByCID(1);
        foreach (KeyValuePair<int, SelectLevelConfig> kvp in _table)
        {
            JsonData record = new JsonData();
            record["canplay"] = listFirstChapter != null && listFirstChapter[0] == kvp.Value;
            record["passed"] = false;
            record["star"] = 0;
            record["score"] = 0;
            record["lines"] = false;
            levelData[kvp.Key.ToString()] = record;
        }
        return levelData;
    }
}
