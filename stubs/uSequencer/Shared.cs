// Stand-in for uSequencer's shared library interfaces (WellFired.Shared) that src/WellFired/Shared implements.
namespace WellFired.Shared
{
    public interface IIOHelper { }

    public interface IOpen { }

    public interface IUnityEditorHelper { }
}
