/*
 * Stores the outcome of the last finished level and opens the shared result window. The result
 * window can read Win, Score, Star and ChestType, so ShowWinPanel sets them before calling
 * ShowWindow. A win also marks achievements as ready to claim, based on the current level number
 * and on a running count of feeder-level wins kept in the user data. A loss only clears the win
 * flag, so Score, Star and ChestType keep the values from the last win.
 */
using UnityEngine;
public class ResultPanelMgr : ISingleton<ResultPanelMgr>
{
    private bool _bWin;
    private int _nScore;
    private int _nStar;
    /// <summary>
    /// Stays kNormal until the first win sets it.
    /// </summary>
    private ChestType _eChestType = ChestType.kNormal;

    public bool Win
    {
        get
        {
            return _bWin;
        }
    }

    public int Score
    {
        get
        {
            return _nScore;
        }
    }

    public int Star
    {
        get
        {
            return _nStar;
        }
    }

    public ChestType ChestType
    {
        get
        {
            return _eChestType;
        }
    }

    public void ShowWinPanel(int nScore, int nStar, ChestType eChestType)
    {
        _bWin = true;
        _nScore = nScore;
        _nStar = nStar;
        _eChestType = eChestType;
        ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_RESULT_PANEL,true,false,true,true);

        // Every fifth level up to 30 makes achievement level/5 claimable; for example, level 15
        // gives achievement 3.
        if(ISingleton<UserInfoMgr>.Instance().CurrLevelID %5 == 0 && ISingleton<UserInfoMgr>.Instance().CurrLevelID <= 30)
        {
            ISingleton<UserInfoMgr>.Instance().SetAchievementState(ISingleton<UserInfoMgr>.Instance().CurrLevelID /5,AchievementGetType.kCanGet);
        }

        if(ISingleton<UserInfoMgr>.Instance().bCurFeederLevel)
        {
            // The count is raised before the check, so the fifth feeder win is the first that
            // qualifies. Counts 5 to 30 map to achievements 7 to 12; for example, count 10 gives 6
            // + 10/5 = 8.
            ISingleton<UserInfoMgr>.Instance().nFeederLevelCount ++;
            if(ISingleton<UserInfoMgr>.Instance().nFeederLevelCount >=5 && ISingleton<UserInfoMgr>.Instance().nFeederLevelCount <=30 && ISingleton<UserInfoMgr>.Instance().nFeederLevelCount %5 == 0)
            {
                ISingleton<UserInfoMgr>.Instance().SetAchievementState(6 + ISingleton<UserInfoMgr>.Instance().nFeederLevelCount /5,AchievementGetType.kCanGet);
            }
        }
    }

    public void ShowLosePanel()
    {
        _bWin = false;
        ISingleton<UIWindowManager>.Instance().ShowWindow(UIWindowID.EN_UIWID_RESULT_PANEL,true,false,true,true);
    }
}
