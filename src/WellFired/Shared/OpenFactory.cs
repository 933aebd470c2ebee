/*
 * The three IOpen classes do nothing, PlatformCanOpen always reports false and CreateOpen always
 * throws, so callers must check PlatformCanOpen before calling CreateOpen.
 */
using System;

namespace WellFired.Shared
{
	public class LinuxOpen : IOpen
	{
		public void OpenFolderToDisplayFile(string filePath)
		{
		}
	}

	public class OSXOpen : IOpen
	{
		public void OpenFolderToDisplayFile(string filePath)
		{
		}
	}

	public class WinOpen : IOpen
	{
		public void OpenFolderToDisplayFile(string filePath)
		{
		}
	}

	public static class OpenFactory
	{
		public static bool PlatformCanOpen()
		{
			return false;
		}

		public static IOpen CreateOpen()
		{
			throw new Exception("Platform doesn't support open commands, try to call OpenFactory.PlatformCanOpen");
		}
	}
}
