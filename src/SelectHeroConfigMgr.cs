using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// One hero of the roster and the shop. nBuyType 1 means the price is in diamonds and 2 means it
/// is in money (yuan); a price of 0 or less means the hero is not sold.
/// </summary>
public class SelectHeroConfig
{
    public int nHeroID;
    public string strHeroName = string.Empty;
    public string strHeroIcon = string.Empty;
    public string strHeroNameSprite = string.Empty;
    public SelectHeroType eHeroType;
    public int nPrice;
    public int nBuyType;
    public int nNeedFragmentNum;
}

//选择英雄配置表
public class SelectHeroConfigMgr : ISingleton<SelectHeroConfigMgr>
{
    private Dictionary<int, SelectHeroConfig> _table;

    //根据英雄类型存储的SelectHeroConfig
    private Dictionary<SelectHeroType, List<SelectHeroConfig>> _selectHeroConfigByTypeDict;

    public string _strAssetPath = "SelectHeroConfig";

    public SelectHeroConfigMgr()
    {
        _table = new Dictionary<int, SelectHeroConfig>();
        _selectHeroConfigByTypeDict = new Dictionary<SelectHeroType, List<SelectHeroConfig>>();
        // In English the asset name comes from localization ("SelectHeroConfigEng").
        if (ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.English)
        {
            _strAssetPath = ISingleton<LocalizationMgr>.Instance().GetString("SelectHeroConfig");
        }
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
        _selectHeroConfigByTypeDict.Clear();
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
            // Columns: nHeroID, strHeroName, strHeroIcon, strHeroNameSprite, eHeroType, nPrice,
            // nBuyType, nNeedFragmentNum. An empty icon or name sprite cell becomes "0", which
            // still counts as set.
            string[] strArray = strLine.Split(',');
            SelectHeroConfig config = new SelectHeroConfig();
            config.nHeroID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strHeroName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.strHeroIcon = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.strHeroNameSprite = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.eHeroType = (SelectHeroType)int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nPrice = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nBuyType = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.nNeedFragmentNum = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            // A repeated hero id throws, which stops the load before the broadcast.
            _table.Add(config.nHeroID, config);

            // Each type's list keeps heroes in file order, which is the order the roster shows.
            if (!_selectHeroConfigByTypeDict.ContainsKey(config.eHeroType))
            {
                _selectHeroConfigByTypeDict.Add(config.eHeroType, new List<SelectHeroConfig>());
            }
            _selectHeroConfigByTypeDict[config.eHeroType].Add(config);
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    public Dictionary<int, SelectHeroConfig> GetSelectHeroConfigDict()
    {
        return _table;
    }

    /// <summary>
    /// Returns null for an unknown hero id.
    /// </summary>
    public SelectHeroConfig GetSelectHeroConfigByHeroID(int nHeroID)
    {
        if (_table.ContainsKey(nHeroID))
        {
            return _table[nHeroID];
        }
        return null;
    }

    /// <summary>
    /// Returns null for a type with no hero in the table.
    /// </summary>
    public List<SelectHeroConfig> GetSelectHeroConfigByType(SelectHeroType eType)
    {
        if (_selectHeroConfigByTypeDict.ContainsKey(eType))
        {
            return _selectHeroConfigByTypeDict[eType];
        }
        return null;
    }
}
