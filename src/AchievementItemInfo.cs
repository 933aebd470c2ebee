/// <summary>
/// One row of the achievement book: the configured entry and the player's state of it.
/// </summary>
public class AchievementItemInfo
{
    public int nID;
    public int nDiamond;
    public string strTitle = string.Empty;
    public string strContent = string.Empty;
    public AchievementGetType eState = AchievementGetType.kNoGet;
}
