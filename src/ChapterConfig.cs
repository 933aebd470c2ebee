/*
 * Holds one chapter's id, required star and diamond counts, and name.
 */
using UnityEngine;
using LitJson;

public class ChapterConfig
{
    public int nCID;
    public int nNeedStar;
    public int nNeedDiamond;
    public string strName = string.Empty;

}
