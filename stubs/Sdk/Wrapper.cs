// Stand-in for the namespaces of three native SDK wrappers that GameMain, GameInit, BuyKeyPanel and BuyPowerPanel import and do not call (ArkCrossEngine, DY_UNITYSDK_WRAPPER, UW).
namespace ArkCrossEngine
{
    internal static class NamespaceAnchor { }
}

namespace DY_UNITYSDK_WRAPPER
{
    internal static class NamespaceAnchor { }
}

namespace UW
{
    internal static class NamespaceAnchor { }
}
