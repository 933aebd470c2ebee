/*
 * Implements IUnityEditorHelper with methods that do nothing, so listeners are neither stored nor
 * invoked.
 */
using System;

namespace WellFired.Shared {
    public class UnityEditorHelper : IUnityEditorHelper
    {
        public void AddUpdateListener(Action listener)
        {
        }

        public void RemoveUpdateListener(Action listener)
        {
        }
    }
}
