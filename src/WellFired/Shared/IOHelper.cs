/*
 * Implements IIOHelper by forwarding file checks to File.Exists.
 */
using System.IO;

namespace WellFired.Shared
{
    public class IOHelper : IIOHelper
    {
        public bool FileExists(string file)
        {
            return File.Exists(file);
        }
    }
}
