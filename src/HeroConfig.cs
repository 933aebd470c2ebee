/*
 * Singleton cache of hero definitions read from a comma-separated text table and stored as
 * HeroModel objects keyed by id. The constructor picks a localized asset name for English, and
 * LoadResource requests it. LoadResourceConfig, or the AssetBundle-based LoadConfig, skips two
 * header lines, parses eleven columns per row including an effect list, and then broadcasts
 * EN_CONFIG_COMPLETE. GetHeroByItemID reads the finished table and returns null for ids it lacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class HeroConfig : ISingleton<HeroConfig>
{
    /// <summary>
    /// Keyed by model.Id. A repeated id in the file makes Add throw, which leaves the table partly
    /// filled and skips the broadcast.
    /// </summary>
    private Dictionary<int, HeroModel>	Table_;			    //英雄的模型集合
    /// <summary>
    /// Public asset name that the constructor may replace. Assigning it before LoadResource selects
    /// another table.
    /// </summary>
    public string strAssetPath_ = "HeroConfig";

    //构造函数
    public HeroConfig()
    {
        Table_ = new Dictionary<int, HeroModel>( );
        // Only English swaps in the name LocalizationMgr returns for "HeroConfig". This runs once
        // at construction, so a later language change does not affect which file loads.
        if (LocalizationMgr.Instance().GetLanguageType() == LanguageType.English)
        {
            strAssetPath_ = LocalizationMgr.Instance().GetString("HeroConfig");
        }
    }

    //加载编辑器下的Resouce中的文件
    public void LoadResource()
    {
        // The table fills in the callback, so wait for EN_CONFIG_COMPLETE before calling
        // GetHeroByItemID.
        DownLoadResources.Instance().ResourcesDownload("Data/", strAssetPath_, LoadResourceConfig);
    }
    
    private void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // Failure is silent: no log, the old table is kept, and no event is sent.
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
            // Blank lines are skipped; any other row must carry at least eleven comma-separated
            // fields.
            if (str == null || str == string.Empty || str.Length == 0) continue;

            int nSequence = 0;
            // 预处理
            string[] split = str.Split(',');

            //构造HeroStruct
            HeroStruct data;
            data.id = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.name = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.prefabName = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            // Both enum columns are cast from integers without a range check, so a value matching
            // no named member still loads.
            data.attackMode = (HeroAttackMode)int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.speciality = (HeroSpeciality)int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.speed = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.jump = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            // Skill columns are stored as plain integers; nothing here checks that they match an
            // ability id.
            data.skill_1 = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.skill_2 = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.skill_3 = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            Dictionary<GALNELOR.OperationStateCode, int> effectFXs = new Dictionary<GALNELOR.OperationStateCode, int>();
            // The effect column holds '&'-separated "code:value" pairs. For example, "2:40&6:9"
            // gives OperationStateCode 2 → 40 and OperationStateCode 6 → 9.
            string[] effectFXsString = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]).Split('&');
            for (int i = 0; i < effectFXsString.Length; i++)
            {
                string[] keyAndvalue = effectFXsString[i].Split(':');
                // Pieces that do not split into exactly two parts, including an empty column, are
                // skipped. A repeated code throws on Add.
                if (keyAndvalue.Length == 2)
                {
                    GALNELOR.OperationStateCode key = (GALNELOR.OperationStateCode)int.Parse(keyAndvalue[0]);
                    effectFXs.Add(key, int.Parse(keyAndvalue[1]));
                }
            }
            data.effectFXs = effectFXs;
            //end

            //生成Hero模型
            HeroModel model = new HeroModel(data);
            //加载到全部Hero集合中
            Table_.Add(model.Id, model);
        }
        // This instance is the payload, so listeners sharing the event type can tell which config
        // is done.
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED) return;

        Table_.Clear();
        // Pulls the TextAsset named strAssetPath_ out of the bundle, so the localized name must
        // also match the bundle's asset name.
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

            //构造HeroStruct
            HeroStruct data;
            data.id = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.name = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.prefabName = UtilityFunction.StringIsNullOrEmpty(split[nSequence++]);
            data.attackMode = (HeroAttackMode)int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.speciality = (HeroSpeciality)int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.speed = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.jump = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.skill_1 = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.skill_2 = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
            data.skill_3 = int.Parse(UtilityFunction.StringIsNullOrEmpty(split[nSequence++]));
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

            //生成Hero模型
            HeroModel model = new HeroModel(data);
            //加载到全部Hero集合中
            Table_.Add(model.Id, model);
        }
        // Unload(true) also destroys the TextAsset taken from the bundle; every row has already
        // been copied into HeroModel objects.
        asset.Unload(true);
        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    //根据唯一ID获得HeroModel
    public HeroModel GetHeroByItemID(int itemId)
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
