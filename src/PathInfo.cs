/*
 * Shows and exports the paths defined by PathType objects in the scene. In the editor it draws
 * each path as red segments joining its points. BuildPath writes one JSON object that maps each
 * PathType's ID to its point list and saves it under this component's ID. Both read the points
 * through PathType.GetPathItemList.
 */
using UnityEngine;
using SimpleJSON;
using System.IO;
using System;
using System.Text;
using System.Collections.Generic;

public class PathInfo : MonoBehaviour
{
    public int ID = 1;

    /// <summary>
    /// 辅助线
    /// </summary>
    void OnDrawGizmos()
    {
        PathType[] pathList = FindObjectsOfType<PathType>();
        for (int i = 0; i < pathList.Length; i++)
        {
            List<PathItemInfo> list = pathList[i].GetPathItemList();
            for (int k = 0; k < list.Count; k++)
            {
                // Only neighbouring points are joined: a path with n points gets n − 1 segments,
                // and a path with zero or one point draws nothing.
                if (k + 1 < list.Count)
                {
                    Gizmos.color = Color.red;
                    Vector3 from = new Vector3(list[k].px, list[k].py, list[k].pz);
                    Vector3 to = new Vector3(list[k + 1].px, list[k + 1].py, list[k + 1].pz);
                    Gizmos.DrawLine(from, to);
                }
            }
        }
    }

    /// <summary>
    /// 生成路径文件
    /// </summary>
    public void BuildPath()
    {
        PathType[] pathList = FindObjectsOfType<PathType>();
        LitJson.JsonWriter w = new LitJson.JsonWriter();
        w.WriteObjectStart();
        for (int i = 0; i < pathList.Length; ++i)
        {
            List<PathItemInfo> list = pathList[i].GetPathItemList();
            w.WritePropertyName(pathList[i].ID.ToString());
            // The list is serialized first and passed in as a string, so each property value is
            // the array's JSON text written as a string value.
            w.Write(LitJson.JsonMapper.ToJson(list));
        }
        w.WriteObjectEnd();

        string szItemText = w.ToString();
        string szFilePath = Application.dataPath + "/Path" + ID + ".txt";
        if (File.Exists(szFilePath))
        {
            File.Delete(szFilePath);
        }
        FileStream fileStream = new FileStream(szFilePath, FileMode.Create);
        if (fileStream != null)
        {
            fileStream.Seek(0, SeekOrigin.Begin);
            byte[] bytes = System.Text.Encoding.Default.GetBytes(szItemText);
            fileStream.Write(bytes, 0, bytes.Length);
            Logger.Info("写入成功");
        }
        fileStream.Close();
    }
}
