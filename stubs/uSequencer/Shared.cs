// Stand-in for uSequencer's shared library interfaces (WellFired.Shared) that src/WellFired/Shared implements.
using System;

namespace WellFired.Shared
{
    public interface IIOHelper
    {
        bool FileExists(string file);
    }

    public interface IOpen
    {
        void OpenFolderToDisplayFile(string filePath);
    }

    public interface IUnityEditorHelper
    {
        void AddUpdateListener(Action listener);

        void RemoveUpdateListener(Action listener);
    }
}
