// Stand-in for the namespaces of three native SDK wrappers that GameMain, GameInit, BuyKeyPanel and BuyPowerPanel import and do not call (ArkCrossEngine, DY_UNITYSDK_WRAPPER, UW).
namespace ArkCrossEngine
{
    public class ArkCrossEngineSdk { }
}

namespace DY_UNITYSDK_WRAPPER
{
    public class DYUnitySdk { }
}

namespace UW
{
    internal static class NamespaceAnchor { }
}
