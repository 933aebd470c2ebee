// Stand-in for Unity's Social API on Game Center, and the namespace UnityEngine.SocialPlatforms.GameCenter that GameCenterMgr imports: no sign-in service here, so the player is never authenticated and nothing is reported.
using System;

namespace UnityEngine.SocialPlatforms.GameCenter
{
    internal static class NamespaceAnchor { }
}

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get { return false; } }

        public void Authenticate(Action<bool> callback) { callback(false); }
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ShowLeaderboardUI() { }

        public static void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
    }
}
