/*
 * Singleton that indexes hero abilities two ways: by ability id in _table, and by hero id in
 * _heroAbilityConfigByHeroIDDict. Both indexes are filled in the same pass over a comma-separated
 * table and share the same HeroAbilityConfig objects. The constructor picks the asset name by
 * language, and LoadResource fetches it. LoadResourceConfig, or the AssetBundle-based LoadConfig,
 * skips two header lines, parses the rows and broadcasts EN_CONFIG_COMPLETE. The getters read
 * these indexes, so a row changed through one lookup is seen through the other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class HeroAbilityConfigMgr: ISingleton<HeroAbilityConfigMgr> {  

    private Dictionary<int, HeroAbilityConfig> _table;

    //根据英雄ID存储他所拥有的HeroAbilityConfig
    private Dictionary<int, List<HeroAbilityConfig>> _heroAbilityConfigByHeroIDDict;

    public string _strAssetPath = "HeroAbilityConfig";

    public HeroAbilityConfigMgr()
    {
        _table = new Dictionary<int, HeroAbilityConfig>();
        _heroAbilityConfigByHeroIDDict = new Dictionary<int, List<HeroAbilityConfig>>();
        // For English, the asset name is taken from LocalizationMgr under the key
        // "HeroAbilityConfig"; every other language keeps the default name. This is decided once
        // here, so a later language switch does not change which file LoadResource requests.
        if (LocalizationMgr.Instance().GetLanguageType() == LanguageType.English)
        {
            _strAssetPath = LocalizationMgr.Instance().GetString("HeroAbilityConfig");
        }
    }

    //加载编辑器下的Resouce中的文件
    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/", _strAssetPath, LoadResourceConfig);
    }
    
    private void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED) return;

        // Clearing makes a reload replace the id table and the per-hero lists. A repeated nID in
        // the file makes Add throw.
        _table.Clear();
        _heroAbilityConfigByHeroIDDict.Clear();
        TextAsset textText = (TextAsset)asset;

        MemoryStream ms = new MemoryStream(textText.bytes);
        StreamReader reader = new StreamReader(ms, System.Text.Encoding.UTF8);
        //第1行
        reader.ReadLine();
        //第2行
        reader.ReadLine();
        //读取文件
        while (!reader.EndOfStream)
        {
            string str = reader.ReadLine();
            // Blank lines are skipped. Every other row needs at least four fields, or the indexing
            // below throws.
            if (str == null || str == string.Empty || str.Length == 0) continue;

            int nSequence = 0;
            // 预处理
            string[] split = str.Split(',');

            //构造HeroAbilityConfig
            HeroAbilityConfig data = new HeroAbilityConfig();
            data.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.nHeroID = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.strAbilityDetail = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            // The purchase flag is true only when the column parses to 1. A 0, a 2 or any other
            // integer gives false, and non-numbers throw.
            data.bNeedBuy = (int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++])) == 1);
            //end

            _table.Add(data.nID, data);

            // _table.Add runs first, so a row rejected for a repeated nID never reaches the
            // per-hero list. The first row for a hero creates its list, and later rows append to
            // it.
            if (_heroAbilityConfigByHeroIDDict.ContainsKey(data.nHeroID))
            {
                _heroAbilityConfigByHeroIDDict[data.nHeroID].Add(data); 
            }
            else
            {
                List<HeroAbilityConfig> lstHeroAbilityConfig = new List<HeroAbilityConfig>();
                lstHeroAbilityConfig.Add(data);
                _heroAbilityConfigByHeroIDDict.Add(data.nHeroID, lstHeroAbilityConfig);
            }
        }
        // Sends this instance as the payload, so listeners can tell which config finished loading.
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED) return;

        _table.Clear();
        _heroAbilityConfigByHeroIDDict.Clear();
        TextAsset textText = (TextAsset)asset.LoadAsset(_strAssetPath, typeof(TextAsset));

        MemoryStream ms = new MemoryStream(textText.bytes);
        StreamReader reader = new StreamReader(ms, System.Text.Encoding.UTF8);
        //第1行
        reader.ReadLine();
        //第2行
        reader.ReadLine();
        //读取文件
        while (!reader.EndOfStream)
        {
            string str = reader.ReadLine();
            if (str == null || str == string.Empty || str.Length == 0) continue;

            int nSequence = 0;
            // 预处理
            string[] split = str.Split(',');

            //构造HeroAbilityConfig
            HeroAbilityConfig data = new HeroAbilityConfig();
            data.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.nHeroID = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.strAbilityDetail = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.bNeedBuy = (int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++])) == 1);
            //end

            _table.Add(data.nID, data);

            if (_heroAbilityConfigByHeroIDDict.ContainsKey(data.nHeroID))
            {
                _heroAbilityConfigByHeroIDDict[data.nHeroID].Add(data);
            }
            else
            {
                List<HeroAbilityConfig> lstHeroAbilityConfig = new List<HeroAbilityConfig>();
                lstHeroAbilityConfig.Add(data);
                _heroAbilityConfigByHeroIDDict.Add(data.nHeroID, lstHeroAbilityConfig);
            }
        }
        // Unload(true) also destroys the TextAsset taken from the bundle; both indexes are already
        // built by then.
        asset.Unload(true);
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    public HeroAbilityConfig GetHeroAbilityConfigByID(int nID)
    {
        if (_table == null) return null;
        //查看是否包含
        if (_table.ContainsKey(nID))
        {
            //找到了
            return _table[nID];
        }
        else
        {
            //没有找到
            Logger.w("the nID " + nID + " is error!");
            // An unknown ability id logs a warning and yields null.
            return null;
        }
    }

    public List<HeroAbilityConfig> GetHeroAbilityConfigByHeroID(int nHeroID)
    {
        // Returns the stored list itself, so changing it changes the cached index. A hero with no
        // rows yields null without any log, so callers must check for it.
        if( _heroAbilityConfigByHeroIDDict.ContainsKey(nHeroID) )
        {
            return _heroAbilityConfigByHeroIDDict[nHeroID];
        }

        return null;
    }

    //获得需要购买的技能列表
    public List<HeroAbilityConfig> GetHeroAbilityConfigByNeedBuy()
    {
        // A new list is built on every call by scanning all abilities. Its order follows
        // dictionary enumeration, not grouping by hero.
        List<HeroAbilityConfig> lstHeroAbilityConfig = new List<HeroAbilityConfig>();
        foreach (KeyValuePair<int, HeroAbilityConfig> item in _table)
        {
            HeroAbilityConfig model = item.Value;
            if( model.bNeedBuy == true )
            {
                lstHeroAbilityConfig.Add(model);
            }
        }

        return lstHeroAbilityConfig;
    }

}
