/*
 * Singleton cache of goods definitions read from a comma-separated text table and stored as
 * GoodsModel objects keyed by id. LoadResource requests the asset. LoadResourceConfig, or the
 * AssetBundle-based LoadConfig, skips two header lines, parses nine columns per row and then
 * broadcasts EN_CONFIG_COMPLETE. Afterwards GetItems exposes the whole table, and GetGoodsByItemID
 * looks up a single entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class GoodsConfig : ISingleton<GoodsConfig>
{
    /// <summary>
    /// Keyed by model.Id. A repeated id in the file makes Add throw and stops the load before the
    /// broadcast.
    /// </summary>
    private Dictionary<int, GoodsModel> ItemTable_;				//物品的模全集合

    /// <summary>
    /// Read-only, unlike the public asset paths of the other configs here, so the table name cannot
    /// be changed before loading.
    /// </summary>
    private readonly string strAssetPath_ = "GoodsConfig";

    //构造函数
    public GoodsConfig()
    {
        ItemTable_ = new Dictionary<int, GoodsModel>();
    }

    //加载编辑器下的Resouce中的文件
    public void LoadResource()
    {
        // Filling happens in the callback, so the items are only available after
        // EN_CONFIG_COMPLETE.
        DownLoadResources.Instance().ResourcesDownload("Data/", strAssetPath_, LoadResourceConfig);
    }

    private void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
        {
            // Unlike the enemy and hero loaders, this one logs an error on failure. It then
            // returns with the previous items intact and sends no event.
            Logger.e("没有找到文件" + strAssetPath_);
            return;
        }

        ItemTable_.Clear();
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
            if (str == null || str == string.Empty || str.Length == 0) continue;

            // Fields are consumed by position: id, name, prefab, type, score, three flags and
            // description. A row with fewer than nine fields throws.
            int nSequence = 0;
            // 预处理
            string[] split = str.Split(',');

            //构造Data
            GoodsStruct data;
            data.id = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.name = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.prefabName = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.type = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.score = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            // Each flag is true only when the column's value equals "TRUE" exactly (ordinal,
            // case-sensitive), so "true" or "1" gives false.
            data.isDestroy = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]).Equals("TRUE");
            data.isPickup = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]).Equals("TRUE");
            data.isPush = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]).Equals("TRUE");
            // Descriptions cannot contain commas, because the row was split on ','.
            data.describe = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);

            //生成Item模型
            GoodsModel model = new GoodsModel(data);
            //加载到全部Item集合中
            ItemTable_.Add(model.Id, model);
        }
        // Passes this instance so listeners can tell which config completed.
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
        {
            Logger.e("没有找到文件" + strAssetPath_);
            return;
        }

        ItemTable_.Clear();
        TextAsset textText = (TextAsset)asset.LoadAsset(strAssetPath_, typeof(TextAsset));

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

            //构造GoodsStruct
            GoodsStruct data;
            data.id = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.name = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.prefabName = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.type = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.score = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.isDestroy = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]).Equals("TRUE");
            data.isPickup = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]).Equals("TRUE");
            data.isPush = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]).Equals("TRUE");
            data.describe = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);

            //生成Item模型
            GoodsModel model = new GoodsModel(data);
            //加载到全部Item集合中
            ItemTable_.Add(model.Id, model);
        }
        // Unload(true) also destroys the TextAsset obtained from the bundle; it runs after every
        // row has been turned into a GoodsModel.
        asset.Unload(true);
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Hands out the live dictionary rather than a copy, so edits by callers change the shared
    /// cache.
    /// </summary>
    public Dictionary<int, GoodsModel> GetItems()
    {
        return ItemTable_;
    }

    public GoodsModel GetGoodsByItemID(int itemId)
    {
        if (ItemTable_ == null) return null;
        //查看是否包含
        if (ItemTable_.ContainsKey(itemId))
        {
            //找到了
            return ItemTable_[itemId];
        }
        else
        {
            //没有找到
            Logger.e("the Scene " + itemId + " is error!");
            // An unknown id is logged as an error, not a warning, and yields null.
            return null;
        }
    }
}
