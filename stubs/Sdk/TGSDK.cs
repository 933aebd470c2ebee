// Stand-in for the Yomob TGSDK ad SDK (Together.TGSDK): no ad network here, so no ad is ever ready.
namespace Together
{
    public static class TGSDK
    {
        public static bool CouldShowAd(string sceneId) { return false; }
    }
}
