using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

//音效配置表
public class SoundConfig : ISingleton<SoundConfig>
{
    //所有音乐和音效的名字，按表中顺序
    private List<string> _listSoundName;

    public string _strAssetPath = "SoundConfig";

    public SoundConfig()
    {
        _listSoundName = new List<string>();
    }

    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/", _strAssetPath, LoadResourceConfig);
    }

    void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        _listSoundName.Clear();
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
            // One column, strName: the clip's asset name under "Sound/" and the name the game
            // plays it by, such as "music_mainscene" or "effect_click_btn".
            string[] strArray = strLine.Split(',');
            _listSoundName.Add(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// The names SoundManager.Init loads, one clip each.
    /// </summary>
    public List<string> GetSoundNameList()
    {
        return _listSoundName;
    }
}
