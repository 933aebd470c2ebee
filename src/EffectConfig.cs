/*
 * Loads effect definitions from a comma-separated text asset. Each row is wrapped in an
 * EffectModel and stored by the model's Id. LoadResource requests the asset from DownLoadResources
 * with LoadResourceConfig as the callback, and LoadConfig parses the same layout from an
 * AssetBundle. Each successful load replaces Table_ and broadcasts EN_CONFIG_COMPLETE.
 * GetEffectByItemID and GetEffectTable read from that table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class EffectConfig : ISingleton<EffectConfig>
{
    /// <summary>
    /// Keyed by EffectModel.Id. A repeated key makes Add throw and stops the load.
    /// </summary>
    private Dictionary<int, EffectModel> Table_;

    public string strAssetPath_ = "EffectConfig";

    public EffectConfig()
    {
        Table_ = new Dictionary<int, EffectModel>();
    }

    public void LoadResource()
    {
        DownLoadResources.Instance().ResourcesDownload("Data/",strAssetPath_, LoadResourceConfig);
    }

    void LoadResourceConfig(UnityEngine.Object asset, DownLoadResult reuslt)
    {
        // A failed download keeps the old effects and sends no completion event.
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        // Cleared before parsing, so a row that throws leaves only the effects read before it.
        Table_.Clear();
        TextAsset textasset = (TextAsset)asset;
        
        MemoryStream ms = new MemoryStream(textasset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // The first two lines are header rows.
        sr.ReadLine();
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == string.Empty || strLine.Length == 0)
                continue;

            int nIdx = 0;
            // Columns are id, name, prefab name, character ID, mount name, mount position, end
            // time and delay. Fewer than eight fields throw IndexOutOfRangeException.
            string[] strArray = strLine.Split(',');
            EffectStruct config = new EffectStruct();
            config.id = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.name = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.prefabName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.CharacterId = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.MountName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            // The mount position sits in one field with its parts joined by '&', so the comma
            // split leaves it whole. For example, "0&1.5&-2" gives (0, 1.5, -2).
            string[] pos = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]).Split('&');
            // Any other part count, such as "1&2", falls back to Vector3.zero instead of throwing.
            if (pos.Length == 3)
            {
                config.MountPosition = new Vector3
                {
                    x = float.Parse(pos[0], CultureInfo.InvariantCulture),
                    y = float.Parse(pos[1], CultureInfo.InvariantCulture),
                    z = float.Parse(pos[2], CultureInfo.InvariantCulture)
                };                
            }
            else
                config.MountPosition = Vector3.zero;
            config.EndTime = float.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]), CultureInfo.InvariantCulture);
            // delay is parsed as an integer, so a value such as "0.5" throws FormatException,
            // unlike EndTime.
            config.delay = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            EffectModel model = new EffectModel(config);

            // The key is the Id the model reports, taken after construction rather than from
            // config.id.
            Table_.Add(model.Id, model);
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }
    
    void LoadConfig(AssetBundle asset, DownLoadResult reuslt)
    {
        if (asset == null || reuslt != DownLoadResult.DRT_SUCCEED)
            return;

        Table_.Clear();
        TextAsset textasset = (TextAsset)asset.LoadAsset(strAssetPath_, typeof(TextAsset));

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
            string[] strArray = strLine.Split(',');
            EffectStruct config = new EffectStruct();
            config.id = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.name = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.prefabName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            config.CharacterId = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            config.MountName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            string[] pos = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]).Split('&');
            if (pos.Length == 3)
            {
                config.MountPosition = new Vector3
                {
                    x = float.Parse(pos[0], CultureInfo.InvariantCulture),
                    y = float.Parse(pos[1], CultureInfo.InvariantCulture),
                    z = float.Parse(pos[2], CultureInfo.InvariantCulture)
                };
            }
            else
                config.MountPosition = Vector3.zero;
            config.EndTime = float.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]), CultureInfo.InvariantCulture);
            config.delay = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            EffectModel model = new EffectModel(config);

            Table_.Add(model.Id, model);
        }
        // Unload(true) also destroys the loaded text asset, so it runs after the parse.
        asset.Unload(true);

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }
    public EffectModel GetEffectByItemID(int itemId)
    {
        if(Table_ == null)
            return null;

        // A missing ID logs a warning and returns null, so callers must check the result.
        if (Table_.ContainsKey(itemId))
        {
            return Table_[itemId];
        }

        Logger.w("the Model" + itemId + " is error!");
        return null;
    }

    /// <summary>
    /// Returns the live dictionary, which a reload clears and refills in place.
    /// </summary>
    public Dictionary<int, EffectModel> GetEffectTable()
    {
        return Table_;
    }
}
