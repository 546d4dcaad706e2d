/*
 * Checks whether a file path exists, and reports UNC-style paths as existing without a file system
 * lookup.
 */
using System.IO;

namespace CYMENEX.SyvoRia.Utils
{
	public static class FileUtils
	{
		public static bool CheckFileExists(string path)
		{
			try
			{
				if ((Path.IsPathRooted(path) && path.StartsWith(@"\\")) || path.StartsWith(@"file:///\\"))
					return true; 
				return File.Exists(path);
            }
			catch
			{
			}
			// Any exception, such as from a null path, ends here as false.
			return false;
		}
	}
}
