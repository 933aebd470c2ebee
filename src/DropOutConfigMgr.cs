/*
 * Loads drop-out layouts from a tab-separated text asset into a dictionary keyed by ID. Each row
 * carries a resource name and a JSON list of items, and every item becomes a GoodsData with a
 * position, rotation and scale. LoadResource fetches the asset through DownLoadResources with
 * LoadResourceConfig as the callback, and LoadConfig reads the same layout from an AssetBundle.
 * Each successful load rebuilds _table and broadcasts EN_CONFIG_COMPLETE. GetDropOutConfig then
 * looks entries up by level ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;

public class DropOutConfig
{
    public int nID;
    public List<GoodsData> GoodsList;
    public string strResourceName = string.Empty;
}

//掉落物配置表
public class DropOutConfigMgr : ISingleton<DropOutConfigMgr>
{
    /// <summary>
    /// Keyed by the row ID, which GetDropOutConfig takes as a level ID. A duplicate ID makes Add
    /// throw.
    /// </summary>
    private  Dictionary<int, DropOutConfig> _table;

    public string _strAssetPath = "DropOutConfig";

    public DropOutConfigMgr()
    {
        _table = new Dictionary<int, DropOutConfig>();
    }

    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/",_strAssetPath, LoadResourceConfig);
    }

    void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // On failure the previous table stays and no event is sent.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;
        // Cleared before parsing, so a failing row leaves only the rows read before it.
        _table.Clear();
        TextAsset textasset = (TextAsset)asset;
        MemoryStream ms = new MemoryStream(textasset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // Only one header line here, unlike the comma-separated tables, which skip two.
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            int nIdx = 0;
            // Fields are split on tabs so the JSON column can contain commas. Columns are ID,
            // resource name and JSON.
            string[] strArray = strLine.Split('\t');
            DropOutConfig config = new DropOutConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strResourceName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            // LitJson maps the JSON text onto DropOutJson. Malformed JSON throws, which ends the
            // load with the table only partly filled.
            DropOutJson goodsList = JsonMapper.ToObject<DropOutJson>(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.GoodsList = new List<GoodsData>();
            for (int i = 0; i < goodsList.DropOutItemList.Count; i++)
            {
                DropOutItem dropoutItem = goodsList.DropOutItemList[i];
                GoodsData goods = new GoodsData();
                goods.id = dropoutItem.id;
                // Position and scale take x, y and z. The rotation takes x, y, z and w in that
                // order and is used as given, without normalizing.
                goods.Position = new Vector3(dropoutItem.px, dropoutItem.py, dropoutItem.pz);
                goods.Rotation = new Quaternion(dropoutItem.rx, dropoutItem.ry, dropoutItem.rz, dropoutItem.rw);
                goods.Scale = new Vector3(dropoutItem.sx, dropoutItem.sy, dropoutItem.sz);
                config.GoodsList.Add(goods);
            }
            // The parsed item list is emptied once its items are copied, so config keeps only the
            // GoodsData copies.
            goodsList.DropOutItemList.Clear();
            _table.Add(config.nID, config);
        }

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
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            int nIdx = 0;
            string[] strArray = strLine.Split('\t');
            DropOutConfig config = new DropOutConfig();
            config.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.strResourceName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            DropOutJson goodsList = JsonMapper.ToObject<DropOutJson>(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.GoodsList = new List<GoodsData>();
            for (int i = 0; i < goodsList.DropOutItemList.Count; i++)
            {
                DropOutItem dropoutItem = goodsList.DropOutItemList[i];
                GoodsData goods = new GoodsData();
                goods.id = dropoutItem.id;
                goods.Position = new Vector3(dropoutItem.px, dropoutItem.py, dropoutItem.pz);
                goods.Rotation = new Quaternion(dropoutItem.rx, dropoutItem.ry, dropoutItem.rz, dropoutItem.rw);
                goods.Scale = new Vector3(dropoutItem.sx, dropoutItem.sy, dropoutItem.sz);
                config.GoodsList.Add(goods);
            }
            goodsList.DropOutItemList.Clear();
            _table.Add(config.nID, config);
        }
        // Unload(true) destroys the text asset too, so it follows the loop.
        asset.Unload(true);

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns null for a level with no row.
    /// </summary>
    public DropOutConfig GetDropOutConfig(int nLevelID)
    {
        if (_table.ContainsKey(nLevelID))
        {
            return _table[nLevelID];
        }
        return null;
    }
}
