/*
 * Edit-time tool for laying out level path data. LoadListLevelPoints reads the SelectLevelConfig
 * text asset, places one marker item for each level of a chapter and records the markers per
 * chapter. SaveLevelPathData walks each recorded level's InversePosition children, converts their
 * path waypoints to parent-local points and writes them to LevelLineConfig.txt under the project's
 * data folder. Loading another chapter parks the current markers under ItemHideParent instead of
 * destroying them, so they stay recorded and are still saved. Saving relies on edit mode, since
 * InversePosition.Inverse does nothing while playing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using UnityEngine;
using LitJson;

public class SelectLevelPanelDeveloper : MonoBehaviour {

    public GameObject Item;
    public GameObject ItemParent;
    public GameObject ItemHideParent;
    public GameObject itemPoint;
    public GameObject itemPointParent;
    /// <summary>
    /// The chapter loaded last; SaveLevelPathData draws preview points only for this chapter.
    /// </summary>
    public int nChapterID;

    /// <summary>
    /// Maps chapter id to a map of level id to marker object, for every chapter loaded since the
    /// last Clear.
    /// </summary>
    private Dictionary<int, Dictionary<int, GameObject>> _LevelItems
       = new Dictionary<int, Dictionary<int, GameObject>>();

    public void LoadListLevelPoints(int nChapterId)
    {
        nChapterID = nChapterId;
        // Hides the previous chapter's markers before the new ones are created under ItemParent.
        moveItem();
        Dictionary<int, GameObject> dictLevelItem = new Dictionary<int, GameObject>();
        UnityEngine.Object rawData = Resources.Load("Data/" + "SelectLevelConfig");
        TextAsset textAssetTemp = (TextAsset)rawData;
        MemoryStream ms = new MemoryStream(textAssetTemp.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        sr.ReadLine(); //前面两个空行，所以读两次
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            string strLine = sr.ReadLine();
            if (strLine == null || strLine == "" || strLine.Length == 0)
            {
                continue;
            }
            int nIndex = 0;
            // Each line needs at least seven comma-separated fields in this order: level id,
            // chapter id, level number text, type, x, y, star count; extra fields are ignored.
            string[] items = strLine.Split(new char[] { ',' });
            SelectLevelConfig data = new SelectLevelConfig();
            data.nID = int.Parse(UtilityFunction.StringIsNullOrEmpty(items[nIndex++]));
            data.nCID = int.Parse(UtilityFunction.StringIsNullOrEmpty(items[nIndex++]));
            data.strNum = UtilityFunction.StringIsNullOrEmpty(items[nIndex++]);
            data.eType = (LevelType)(int.Parse(UtilityFunction.StringIsNullOrEmpty(items[nIndex++])));
            data.nPosX = int.Parse(UtilityFunction.StringIsNullOrEmpty(items[nIndex++]));
            data.nPosY = int.Parse(UtilityFunction.StringIsNullOrEmpty(items[nIndex++]));
            data.nStarNum = int.Parse(UtilityFunction.StringIsNullOrEmpty(items[nIndex++]));
            // Only levels of the requested chapter get a marker, labelled with the level id and
            // placed at its configured position.
            if (data.nCID == nChapterId)
            {
                GameObject item = GameObject.Instantiate(Item);
                item.transform.parent = ItemParent.transform;
                item.transform.localPosition = new Vector3(data.nPosX, data.nPosY);
                item.transform.FindChild("labLevel").GetComponent<UILabel>().text = data.nID.ToString();
                item.SetActive(true);
                dictLevelItem[data.nID] = item;
            }
        }
        // Reloading a chapter replaces its entry with the new markers; the markers from the
        // earlier load stay under ItemHideParent.
        if (!_LevelItems.ContainsKey(nChapterId))
            _LevelItems.Add(nChapterId, dictLevelItem);
        else
            _LevelItems[nChapterId] = dictLevelItem;

        Debug.Log("章节列表长度"+ _LevelItems.Count);
    }

    public void GetLevelPathData()
    {

    }

    public void Clear()
    {
        _LevelItems.Clear();

        // Destroys child 0 until none are left, because DestroyImmediate removes each child at
        // once; the next two loops work the same way.
        while (ItemParent.transform.childCount != 0)
        {
            Transform child = ItemParent.transform.GetChild(0);
            DestroyImmediate(child.gameObject);
        }

        while (ItemHideParent.transform.childCount != 0)
        {
            Transform child = ItemHideParent.transform.GetChild(0);
            DestroyImmediate(child.gameObject);
        }
       
        while (itemPointParent.transform.childCount != 0)
        {
            Transform child = itemPointParent.transform.GetChild(0);
            DestroyImmediate(child.gameObject);
        }
 
    }

    public void moveItem()
    {
        while (ItemParent.transform.childCount != 0)
        {
            Transform child = ItemParent.transform.GetChild(0);
            // Reparenting takes the child out of ItemParent, so the loop ends once every child has
            // moved.
            child.transform.parent = ItemHideParent.transform;
            child.gameObject.SetActive(false);
        }
    }

    public void SaveLevelPathData()
    {
        Dictionary<int, List<LevelPathItemInfo>> pathData = new Dictionary<int, List<LevelPathItemInfo>>();
        // The preview markers of an earlier save are removed first, so only this save's are shown.
        while (itemPointParent.transform.childCount != 0)
        {
            Transform child = itemPointParent.transform.GetChild(0);
            DestroyImmediate(child.gameObject);
        }
        foreach (KeyValuePair<int, Dictionary<int, GameObject>> chapter in _LevelItems)
        {
            Dictionary<int, GameObject> dictLevelItem = chapter.Value;
            foreach (KeyValuePair<int, GameObject> item in dictLevelItem)//保存具体关卡的点数据
            {
                List<LevelPathItemInfo> posdata = new List<LevelPathItemInfo>();

                // Inverse refreshes each point's vecPos from its DOTweenPath before the values are
                // read below.
                InversePosition[] points = item.Value.transform.GetComponentsInChildren<InversePosition>();
                foreach (InversePosition point in points)
                {
                    point.Inverse();
                }
                for (int i = 0; i < points.Length; i++)
                {

                    List<Vector3> posList = new List<Vector3>(points[i].vecPos);
                    // Every point object needs a SelectLevelPanelDeveloperType component, because
                    // pointType is dereferenced without a check.
                    SelectLevelPanelDeveloperType pointType = points[i].transform.GetComponent<SelectLevelPanelDeveloperType>();
                    // Each waypoint becomes one record carrying the type of its point object, so a
                    // level's list joins the waypoints of all its point objects in hierarchy
                    // order.
                    for(int j = 0 ;j< posList.Count; j ++)
                    {
                        LevelPathItemInfo info = new LevelPathItemInfo();
                        info.px = posList[j].x;
                        info.py = posList[j].y;
                        info.pz = posList[j].z;
                        info.type = pointType.nType;
                        posdata.Add(info);
                        // Preview markers are drawn only for nChapterID, at the local x and y with
                        // z dropped.
                        if (nChapterID == chapter.Key)
                        {
                            GameObject pItem = GameObject.Instantiate(itemPoint);
                            Debug.Log("点位置X" + info.px+"点位置Y"+info.py);
                            pItem.transform.parent = itemPointParent.transform;
                            pItem.transform.localPosition = new Vector3(info.px, info.py, 0);
                            pItem.SetActive(true);
                        }
                    }
                   
                }
                // Keyed by level id alone, so a level id found in two chapters keeps the list
                // written last.
                pathData[item.Key] = posdata;
            }
        }

        // The old file is deleted first so the new content fully replaces it.
        string path = Application.dataPath + "/LevelLineConfig.txt";
        if (File.Exists(path))
            File.Delete(path);

        /**
         *  写入该路径一下配置信息
         */
        FileStream fs = new FileStream(path, FileMode.OpenOrCreate);
        string strTemp = String.Empty;
        foreach (KeyValuePair<int, List<LevelPathItemInfo>> item in pathData)
        {
            Debug.Log(item.Key + "关卡列表" + JsonMapper.ToJson(item.Value));
            // Each level becomes one line: a JSON object whose single property is the level id and
            // whose value is the waypoint list serialized by JsonMapper and then written as a JSON
            // string, e.g. {"101":"[...]"}. A reader must therefore parse that string a second
            // time.
            JsonWriter jw = new JsonWriter();
            jw.WriteObjectStart();
            jw.WritePropertyName(item.Key.ToString());
            jw.Write(JsonMapper.ToJson(item.Value));
            jw.WriteObjectEnd();
            strTemp += jw.ToString();
            strTemp += "\r\n";
        }
        if (fs != null)
        {
            fs.Seek(0, SeekOrigin.Begin);
            // Bytes use the platform default encoding, not the UTF-8 used to read the config.
            byte[] buff = Encoding.Default.GetBytes(strTemp);
            fs.Write(buff, 0, buff.Length);
        }
        fs.Close();
        
    }

    public void ClearList()
    {


       
    }


}

/// <summary>
/// One saved waypoint: the local coordinates of a path point plus the type taken from
/// SelectLevelPanelDeveloperType; JsonMapper writes the fields under these names.
/// </summary>
public class LevelPathItemInfo
{
    public float px;
    public float py;
    public float pz;
    public int type;
}
