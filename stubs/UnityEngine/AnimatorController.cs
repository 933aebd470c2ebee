// Stand-in for Unity's animator controller and animator state: no controller is loaded and no state plays, so an Animator has neither.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        public bool IsName(string name) { return false; }
    }

    public static class AnimatorControllerExtension
    {
        extension(Animator animator)
        {
            public RuntimeAnimatorController runtimeAnimatorController { get { return null; } }

            public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        }
    }
}
