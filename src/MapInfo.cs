/*
 * Gathers every ItemType object in the loaded scenes and saves them as JSON for the map numbered
 * id_. Each object with a positive id becomes a LevelItem holding its local position, scale and
 * quaternion rotation, and its AIType picks which of MapJson's three lists receives it. LitJson
 * then serializes the MapJson and the text is written to a file.
 */
using UnityEngine;
using SimpleJSON;
using System.IO;
using System;
using System.Text;

[AddComponentMenu("MapEdit/MapInfo")]
public class MapInfo : MonoBehaviour
{
    public int id_; //当前生成的地图ID;

    /// <summary>
    /// 生成地图文件
    /// </summary>
    public void BuildMap()
    {
        MapJson gm = new MapJson();
        // FindObjectsOfType returns only active objects, so disabled items are left out of the
        // map.
        ItemType[] cells = FindObjectsOfType<ItemType>();
        for (int i = 0; i < cells.Length; ++i)
        {
            if (cells[i].id > 0)
            {
                LevelItem li = new LevelItem();
                li.id = cells[i].id;
                // Local values are relative to each object's own parent, so the saved numbers
                // depend on how the hierarchy is nested.
                li.px = cells[i].transform.localPosition.x;
                li.py = cells[i].transform.localPosition.y;
                li.pz = cells[i].transform.localPosition.z;
                li.s_x = cells[i].transform.localScale.x;
                li.s_y = cells[i].transform.localScale.y;
                li.s_z = cells[i].transform.localScale.z;
                li.r_w = cells[i].transform.localRotation.w;
                li.r_x = cells[i].transform.localRotation.x;
                li.r_y = cells[i].transform.localRotation.y;
                li.r_z = cells[i].transform.localRotation.z;
                // A Type other than Enemy, Goods or Nature matches no case, so such an item is
                // dropped without a log even when its id is valid.
                switch(cells[i].Type)
                {
                    case AIType.Enemy:
                        gm.EnemyItemList.Add(li);
                        break;
                    case AIType.Goods:
                        gm.GoodsItemList.Add(li);
                        break;
                    case AIType.Nature:
                        gm.NatureItemList.Add(li);
                        break;
                }
            }
            else
            {
                Debug.LogError("ID不存在");
            }
        }

        string szItemText = LitJson.JsonMapper.ToJson(gm);
        // With id_ 3 the text goes to Level3.txt directly under Application.dataPath.
        string szFilePath = Application.dataPath + "/Level"+ id_ +".txt";
        if (File.Exists(szFilePath))
        {
            File.Delete(szFilePath);
        }
        FileStream fileStream = new FileStream(szFilePath, FileMode.Create);
        if (fileStream != null)
        {
            fileStream.Seek(0, SeekOrigin.Begin);                                                                                                                                                                                                                                                                                                                                                                                                                              
            byte[] bytes = Encoding.Default.GetBytes(szItemText);
            fileStream.Write(bytes, 0, bytes.Length);
            Logger.Info("写入成功");               
        }
        fileStream.Close();
        gm.EnemyItemList.Clear();
        gm.GoodsItemList.Clear();
        gm.NatureItemList.Clear();
    }
}
