/*
 * Singleton cache of enemy definitions read from a comma-separated text table and keyed by id.
 * LoadResource asks DownLoadResources for the asset under "Data/", and the download result is
 * handed to LoadResourceConfig. LoadConfig parses the same layout from an AssetBundle instead.
 * Each parse clears Table_, skips the two header lines, builds an EnemyStruct per row, wraps it in
 * an EnemyModel and then broadcasts EN_CONFIG_COMPLETE. Until a parse has run, the table is empty,
 * so GetEnemyByItemID logs a warning and returns null for every id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class EnemyConfig : ISingleton<EnemyConfig>
{
    /// <summary>
    /// Filled only by the two parsers and keyed by model.Id, so a repeated id in the file makes Add
    /// throw partway through the load.
    /// </summary>
    private Dictionary<int, EnemyModel>	Table_;			    //敌人的模型集合
    /// <summary>
    /// Asset name passed both to the downloader and to AssetBundle.LoadAsset. It is public, so
    /// assigning it before loading selects a different table.
    /// </summary>
    public string strAssetPath_ = "EnemyConfig";

    //构造函数
    public EnemyConfig()
    {
        Table_ = new Dictionary<int, EnemyModel>( );
    }

    //加载编辑器下的Resouce中的文件
    public void LoadResource()
    {
        // The table is filled in the callback, not here, so readers should wait for
        // EN_CONFIG_COMPLETE rather than query right after this call.
        DownLoadResources.Instance().ResourcesDownload("Data/", strAssetPath_, LoadResourceConfig);
    }
    
    private void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // A missing asset or a failed download returns without logging anything. The previous
        // table is kept and no completion event is sent, so listeners waiting for it are never
        // notified.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED) return;

        Table_.Clear( );
        TextAsset textText = (TextAsset)asset;

        MemoryStream ms = new MemoryStream(textText.bytes);
        StreamReader reader = new StreamReader(ms, System.Text.Encoding.UTF8);
        //第1行
        reader.ReadLine( );
        //第2行
        reader.ReadLine( );
        //读取文件
        while (!reader.EndOfStream)
        {
            string str = reader.ReadLine( );
            // Blank lines, such as a trailing newline at the end of the file, are skipped instead
            // of parsed.
            if (str == null || str == string.Empty || str.Length == 0) continue;

            // Columns are read strictly by position through nSequence++, so the file's column
            // order must match the assignments below. A row with fewer than ten fields throws
            // IndexOutOfRangeException.
            int nSequence = 0;
            // 预处理
            string[] split = str.Split(',');

            //构造EnemyStruct
            EnemyStruct data;
            data.id = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.name = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.prefabName = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.type = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.damage = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.blood = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.speed = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.score = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            // Text columns cannot contain commas: the whole row was split on ',', and an extra
            // comma shifts every later column.
            data.describe = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            Dictionary<GALNELOR.OperationStateCode, int> effectFXs = new Dictionary<GALNELOR.OperationStateCode, int>();
            // The effect column holds "code:value" pairs joined by '&'. For example, "3:12&5:7"
            // gives OperationStateCode 3 → 12 and OperationStateCode 5 → 7.
            string[] effectFXsString = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]).Split('&');
            for (int i = 0; i < effectFXsString.Length; i++)
            {
                string[] keyAndvalue = effectFXsString[i].Split(':');
                // Pieces that do not split into exactly two parts, such as an empty column, are
                // ignored. A repeated code in one row makes Add throw, and a non-numeric part
                // makes int.Parse throw.
                if (keyAndvalue.Length == 2)
                {
                    GALNELOR.OperationStateCode key = (GALNELOR.OperationStateCode)int.Parse(keyAndvalue[0]);
                    effectFXs.Add(key, int.Parse(keyAndvalue[1]));
                }
            }
            data.effectFXs = effectFXs;
            //end

            //生成Enemy模型
            EnemyModel model = new EnemyModel(data);
            //加载到全部Enemy集合中
            Table_.Add(model.Id, model);
        }
        // This instance is sent as the payload so that listeners sharing this event type can tell
        // which config finished. If any row throws, the broadcast is never reached and the table
        // stays partly filled.
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// AssetBundle variant of LoadResourceConfig. It takes the TextAsset named strAssetPath_ out of
    /// the bundle and applies the same row parsing.
    /// </summary>
    private void LoadConfig(AssetBundle asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED) return;

        Table_.Clear();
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

            //构造EnemyStruct
            EnemyStruct data;
            data.id = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.name = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.prefabName = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.type = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.damage = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.blood = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.speed = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.score = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.describe = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            Dictionary<GALNELOR.OperationStateCode, int> effectFXs = new Dictionary<GALNELOR.OperationStateCode, int>();
            string[] effectFXsString = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]).Split('&');
            for (int i = 0; i < effectFXsString.Length; i++)
            {
                string[] keyAndvalue = effectFXsString[i].Split(':');
                if (keyAndvalue.Length == 2)
                {
                    GALNELOR.OperationStateCode key = (GALNELOR.OperationStateCode)int.Parse(keyAndvalue[0]);
                    effectFXs.Add(key, int.Parse(keyAndvalue[1]));
                }
            }
            data.effectFXs = effectFXs;
            //end

            //生成Enemy模型
            EnemyModel model = new EnemyModel(data);
            //加载到全部Enemy集合中
            Table_.Add(model.Id, model);
        }
        // Unload(true) also destroys objects already loaded from the bundle, including textText.
        // It runs only after every row has been parsed into EnemyModel objects.
        asset.Unload(true);
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    //根据唯一ID获得EnemyModel
    public EnemyModel GetEnemyByItemID(int itemId)
    {
        if (Table_ == null) return null;
        //查看是否包含
        if (Table_.ContainsKey(itemId))
        {
            //找到了
            return Table_[itemId];
        }
        else
        {
            //没有找到
            Logger.w("the Model" + itemId + " is error!");
            // An unknown id logs a warning and yields null, so callers must check the result.
            return null;
        }

    }
}
