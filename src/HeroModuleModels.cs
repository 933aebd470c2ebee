using LitJson;

/// <summary>
/// 英雄自有信息
/// </summary>
public class HeroOwnInfo
{
    public int nHeroID;
    public bool bGet;
    /// <summary>
    /// Count of the prop with nPropID; nothing here keeps it non-negative.
    /// </summary>
    public bool bFreeTrial;
}

/// <summary>
/// 相册信息
/// </summary>
public class AlbumInfo
{
    public bool bUnlock;
    public bool bRead;
}

/// <summary>
/// 已解锁剧情
/// </summary>
public class ChapterUnlockInfo
{
    public bool bUnlock;
    public int nChapter;
};

/// <summary>
/// 道具信息
/// </summary>
public class PropInfo
{
    public int nPropID;
    public int nNum;
}
