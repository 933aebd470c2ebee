using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// One scene (map). GameControl.SceneData and InstanceConfig.sceneModel hold one; only its id is
/// read.
/// </summary>
public class SceneModel
{
    public int id;
}

//场景配置表
public class SceneConfig : ISingleton<SceneConfig>
{
    private Dictionary<int, SceneModel> _table;

    public string _strAssetPath = "SceneConfig";

    public SceneConfig()
    {
        _table = new Dictionary<int, SceneModel>();
    }

    /// <summary>
    /// First step of the config chain: GameInit calls this when the loading panel starts.
    /// </summary>
    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/", _strAssetPath, LoadResourceConfig);
    }

    void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // On failure nothing is broadcast, so the config chain stops here.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        _table.Clear();
        TextAsset textasset = (TextAsset)asset;
        MemoryStream ms = new MemoryStream(textasset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // Two header lines: a title and the column names.
        sr.ReadLine();
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            int nIdx = 0;
            string[] strArray = strLine.Split(',');
            SceneModel model = new SceneModel();
            model.id = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            // A repeated id throws, which stops the load before the broadcast.
            _table.Add(model.id, model);
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }
}
