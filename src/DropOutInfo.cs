/*
 * Collects every direct child of this object as a drop-out entry and saves the set as JSON text
 * named after ID. Each child's DropOutType supplies the entry id, and its local position, scale
 * and rotation are copied into a DropOutItem and added to a DropOutJson container, which LitJson
 * then serializes and writes to a file.
 */
using UnityEngine;
using SimpleJSON;
using System.IO;
using System.Text;

public class DropOutInfo : MonoBehaviour
{
    public int ID = 1;

    /// <summary>
    /// 生成文件
    /// </summary>
    public void BuildDropOut()
    {
        DropOutJson gm = new DropOutJson();
        // Each direct child is expected to carry a DropOutType; children whose ID is zero or less
        // are logged and left out.
        int nCount = transform.childCount;
        for (int i = 0; i < nCount; ++i)
        {
            Transform item = transform.GetChild(i);
            DropOutType type = item.GetComponent<DropOutType>();
            if (type.ID > 0)
            {
                DropOutItem gi = new DropOutItem();
                gi.id = type.ID;
                gi.px = type.transform.localPosition.x;
                gi.py = type.transform.localPosition.y;
                gi.pz = type.transform.localPosition.z;
                gi.sx = type.transform.localScale.x;
                gi.sy = type.transform.localScale.y;
                gi.sz = type.transform.localScale.z;
                // Rotation is stored as the four quaternion components, not as Euler angles.
                gi.rw = type.transform.localRotation.w;
                gi.rx = type.transform.localRotation.x;
                gi.ry = type.transform.localRotation.y;
                gi.rz = type.transform.localRotation.z;
                gm.DropOutItemList.Add(gi);
            }
            else
            {
                Debug.LogError("ID不存在");
            }
        }

        string szItemText = LitJson.JsonMapper.ToJson(gm);
        // With ID 1 the output is DropOut1.txt directly under Application.dataPath.
        string szFilePath = Application.dataPath + "/DropOut" + ID + ".txt";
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
        gm.DropOutItemList.Clear();
    }
}
