using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;

//选关路径点配置表
public class LevelLinesConfig : ISingleton<LevelLinesConfig>
{
    /// <summary>
    /// Path points of each level, keyed by level id and then by point type: type 0 is the path to
    /// the next level, type k the path to the level's k-th side level.
    /// </summary>
    private Dictionary<int, Dictionary<int, List<LevelPathItemInfo>>> _table;

    public string _strAssetPath = "LevelLineConfig";

    public LevelLinesConfig()
    {
        _table = new Dictionary<int, Dictionary<int, List<LevelPathItemInfo>>>();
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
        TextAsset textasset = (TextAsset)asset;
        MemoryStream ms = new MemoryStream(textasset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // No header lines: the file is LevelLineConfig.txt as SelectLevelPanelDeveloper writes
        // it, one object per level whose value is the point list as a JSON string, for example
        // {"1":"[{\"px\":60,\"py\":60,\"pz\":0,\"type\":0}]"}.
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            JsonData jd = JsonMapper.ToObject(strLine);
            foreach (string strLevelID in jd.Keys)
            {
                List<LevelPathItemInfo> listPoint = JsonMapper.ToObject<List<LevelPathItemInfo>>((string)jd[strLevelID]);
                // Points are grouped by type in file order. A level repeated on another line
                // throws, which stops the load before the broadcast.
                Dictionary<int, List<LevelPathItemInfo>> dictLines = new Dictionary<int, List<LevelPathItemInfo>>();
                for (int i = 0; i < listPoint.Count; i++)
                {
                    if (!dictLines.ContainsKey(listPoint[i].type))
                    {
                        dictLines.Add(listPoint[i].type, new List<LevelPathItemInfo>());
                    }
                    dictLines[listPoint[i].type].Add(listPoint[i]);
                }
                _table.Add(int.Parse(strLevelID), dictLines);
            }
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// All paths of a level by type. A level with no line gets an empty dictionary, because the
    /// caller walks the result without a null check.
    /// </summary>
    public Dictionary<int, List<LevelPathItemInfo>> GetLevelLines(int nLevelID)
    {
        if (_table.ContainsKey(nLevelID))
        {
            return _table[nLevelID];
        }
        return new Dictionary<int, List<LevelPathItemInfo>>();
    }

    /// <summary>
    /// One path of a level: index 0 is the path to the next level, index k the path to its k-th
    /// side level. Returns null when there is none.
    /// </summary>
    public List<LevelPathItemInfo> GetLevelLines(int nLevelID, int nIndex)
    {
        if (_table.ContainsKey(nLevelID) && _table[nLevelID].ContainsKey(nIndex))
        {
            return _table[nLevelID][nIndex];
        }
        return null;
    }
}
