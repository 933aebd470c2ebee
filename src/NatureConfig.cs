using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The class a level's scene object is made with (GameControl).
/// </summary>
public enum NatureType
{
    Tree,
    Spring,
    Stone,
    Trap,
    Obstacle,
    PingPong,
    SingleLoop,
    LassoBolt,
}

/// <summary>
/// One kind of scene object (tree, spring, stone, trap, obstacle, moving platform, rope bolt).
/// Arg1..Arg3 mean different things per kind: for the moving kinds Arg1 is the speed, Arg2 the
/// direction in degrees and Arg3 the period in tenths of a second; for a spring Arg1 is the force
/// and Arg2 the charge time in tenths of a second.
/// </summary>
public class NatureModel
{
    public NatureType Type;
    public string PrefabName = string.Empty;
    public bool IsDestroy;
    public bool IsPush;
    public int EffectID;
    public int Arg1;
    public int Arg2;
    public int Arg3;
}

/// <summary>
/// Where a level's map places one scene object, local to GameControl.NatureRoot.
/// </summary>
public class NatureData
{
    public Vector3 Position;
    public Quaternion Rotation;
    public Vector3 Scale;
}

//自然物体配置表
public class NatureConfig : ISingleton<NatureConfig>
{
    private Dictionary<int, NatureModel> _table;

    public string _strAssetPath = "NatureConfig";

    public NatureConfig()
    {
        _table = new Dictionary<int, NatureModel>();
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
            // Columns: id, prefabName, type (a NatureType number), isDestroy, isPush, effectID,
            // arg1, arg2, arg3. The two flags are 1 for true and any other number for false.
            string[] strArray = strLine.Split(',');
            int nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            NatureModel model = new NatureModel();
            model.PrefabName = UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]);
            model.Type = (NatureType)int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            model.IsDestroy = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++])) == 1;
            model.IsPush = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++])) == 1;
            model.EffectID = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            model.Arg1 = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            model.Arg2 = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            model.Arg3 = int.Parse(UtilityFunction.StringIsNullOrEmpty(strArray[nIdx++]));
            _table.Add(nID, model);
        }

        Messenger.Broadcast<object>(SystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Null for an id without a row.
    /// </summary>
    public NatureModel GetNatureByItemID(int nID)
    {
        if (_table.ContainsKey(nID))
        {
            return _table[nID];
        }
        return null;
    }
}
