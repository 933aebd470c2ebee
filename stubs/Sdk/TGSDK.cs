// Stand-in for the Yomob TGSDK ad SDK (Together.TGSDK): no ad network here, so no ad is ever ready or shown.
using UnityEngine;

namespace Together
{
    public static class TGSDK
    {
        public static void Initialize()
        {
            Debug.Log("TGSDK: no ad network");
        }

        public static bool CouldShowAd(string sceneId) { return false; }

        public static void ShowAdScene(string sceneId)
        {
            Debug.Log("TGSDK: ad scene " + sceneId);
        }

        // No ad is ready, so nothing is shown and no ad's end is ever reported.
        public static void ShowAd(string sceneId)
        {
            Debug.Log("TGSDK: no ad ready for " + sceneId);
        }

        public static void ReportAdRejected(string sceneId)
        {
            Debug.Log("TGSDK: ad rejected in " + sceneId);
        }
    }
}
