using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The reward of one sign-in day: diamonds and props. The day-2 hero is added by LoginRewardItem
/// itself, not by this table.
/// </summary>
public class LoginRewardConfig
{
    public int nDay;
    public int nDiamond;
    public List<PropInfo> propList;
}

//登录奖励配置表
public class LoginRewardConfigMgr : ISingleton<LoginRewardConfigMgr>
{
    private Dictionary<int, LoginRewardConfig> _table;

    public string _strAssetPath = "LoginRewardConfig";

    public LoginRewardConfigMgr()
    {
        _table = new Dictionary<int, LoginRewardConfig>();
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
            // Columns: nDay, nDiamond, props. Props read "propID:num&propID:num", for example
            // "1:2&4:1"; "0" (or an empty cell) means none. Pieces without exactly one colon are
            // dropped.
            string[] strArray = strLine.Split(',');
            LoginRewardConfig config = new LoginRewardConfig();
            config.nDay = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nDiamond = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.propList = new List<PropInfo>();
            string[] propStrings = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]).Split('&');
            for (int i = 0; i < propStrings.Length; i++)
            {
                string[] idAndNum = propStrings[i].Split(':');
                if (idAndNum.Length == 2)
                {
                    PropInfo prop = new PropInfo();
                    prop.nPropID = int.Parse(idAndNum[0]);
                    prop.nNum = int.Parse(idAndNum[1]);
                    config.propList.Add(prop);
                }
            }
            // A repeated day throws, which stops the load before the broadcast.
            _table.Add(config.nDay, config);
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Keyed by day (1 to 7); the sign-in window builds one item per day from it.
    /// </summary>
    public Dictionary<int, LoginRewardConfig> GetLoginRewardConfigDict()
    {
        return _table;
    }
}
