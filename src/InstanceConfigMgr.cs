using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Kind of an instance. No caller names a member; the config casts the number it reads.
/// </summary>
public enum InstanceType
{
}

//副本配置表
public class InstanceConfigMgr : ISingleton<InstanceConfigMgr>
{
    /// <summary>
    /// Keyed by the instance's scene id.
    /// </summary>
    private Dictionary<int, InstanceConfig> _table;

    public string _strAssetPath = "InstanceConfig";

    public InstanceConfigMgr()
    {
        _table = new Dictionary<int, InstanceConfig>();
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
        sr.ReadLine();
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            int nIdx = 0;
            // Columns: sceneID, eType, strParam, strDetail. strParam is the time limit in whole
            // seconds; the battle HUD int.Parses it for its countdown.
            string[] strArray = strLine.Split(',');
            InstanceConfig config = new InstanceConfig();
            config.sceneModel = new SceneModel();
            config.sceneModel.id = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.eType = (InstanceType)int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strParam = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.strDetail = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            // A repeated scene id throws, which stops the load before the broadcast.
            _table.Add(config.sceneModel.id, config);
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns null for a scene that is not an instance.
    /// </summary>
    public InstanceConfig GetInstanceByItemID(int nSceneID)
    {
        if (_table.ContainsKey(nSceneID))
        {
            return _table[nSceneID];
        }
        return null;
    }
}
