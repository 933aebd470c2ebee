using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;

//路径配置表
public class PathConfigMgr : ISingleton<PathConfigMgr>
{
    /// <summary>
    /// Points of each path, keyed by path id.
    /// </summary>
    private Dictionary<int, List<PathItemInfo>> _table;

    public string _strAssetPath = "PathConfig";

    public PathConfigMgr()
    {
        _table = new Dictionary<int, List<PathItemInfo>>();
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
        // No header lines: each line is one Path{ID}.txt as PathInfo.BuildPath writes it, an
        // object keyed by path id whose values are the point lists as JSON strings, for example
        // {"7":"[{\"px\":1.5,\"py\":-2,\"pz\":0}]","8":"[...]"}.
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            JsonData jd = JsonMapper.ToObject(strLine);
            foreach (string strPathID in jd.Keys)
            {
                List<PathItemInfo> list = JsonMapper.ToObject<List<PathItemInfo>>((string)jd[strPathID]);
                // A path id repeated on any line throws, which stops the load before the
                // broadcast.
                _table.Add(int.Parse(strPathID), list);
            }
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }
}
