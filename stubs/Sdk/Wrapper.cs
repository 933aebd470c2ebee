// Stand-in for the namespaces of two native SDK wrappers that GameMain and GameInit import and do not call (ArkCrossEngine, DY_UNITYSDK_WRAPPER).
namespace ArkCrossEngine
{
    public class ArkCrossEngineSdk { }
}

namespace DY_UNITYSDK_WRAPPER
{
    public class DYUnitySdk { }
}
