/*
 * Wraps Unity's Social API to sign in to Game Center, open the leaderboard screen and post two
 * kinds of scores, acting only when running as an iPhone player, so elsewhere each call does
 * nothing and no callback fires. Showing or reporting first checks Social.localUser.authenticated.
 * If the user is not signed in, the request is dropped and Authenticate is started without a
 * callback, so the caller's callback never runs and the score is not resent.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterMgr : ISingleton<GameCenterMgr>
{
    //认证
    public void Authenticate(System.Action<bool> callback = null)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Sign-in finishes asynchronously; the result is logged and then passed to the
            // optional callback.
            Social.localUser.Authenticate((bool bSuccess) =>
            {
                if (bSuccess)
                {
                    FYDebug.Log("GameCenter认证成功");
                }
                else
                {
                    FYDebug.Log("GameCenter认证失败");
                }

                if (callback != null)
                {
                    callback(bSuccess);
                }
            });
        }
    }


   

    //排行榜展示界面
    public void ShowLeaderboardUI()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Social.localUser.authenticated)
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                FYDebug.Log("没有认证，重新认证");
                // The retry passes no callback, so nothing reopens the leaderboard after sign-in
                // succeeds.
                Authenticate();
            }
        }
    }

    //上传当前玩家总分到GameCenter
    public void ReportTotalScore(long score, System.Action<bool> callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Social.localUser.authenticated)
            {
				// Posts to the leaderboard id "_scoreRank"; only success is logged, but both
				// outcomes reach the callback.
				Social.ReportScore(score, "_scoreRank", (bool bSuccess) =>
                {
                    if (bSuccess)
                    {
                        FYDebug.Log("GameCenter分数上传成功");
                    }

                    if (callback != null)
                    {
                        callback(bSuccess);
                    }
                });
            }
            else
            {
                FYDebug.Log("没有认证，重新认证");
                Authenticate();
            }
        }
    }


    //上传当前玩家最高关卡数到GameCenter
	public void ReportLevelNum(long levelNum, System.Action<bool> callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Social.localUser.authenticated)
            {
                // Same flow as ReportTotalScore, with the level count sent as a score to
                // "_levelRank".
                Social.ReportScore(levelNum, "_levelRank", (bool bSuccess) =>
                    {
                        if (bSuccess)
                        {
                            FYDebug.Log("GameCenter关卡数上传成功");
                        }

                        if (callback != null)
                        {
                            callback(bSuccess);
                        }
                    });
            }
            else
            {
                FYDebug.Log("没有认证，重新认证");
                Authenticate();
            }
        }
    }
}
