using System;
using System.IO;
using System.Threading.Tasks;

namespace Allabex.Utilities
{
    /// <summary>
    /// File helpers of PerformanceAnalyzer.Stop.
    /// </summary>
    public static class FileExtensions
    {
        /// <summary>
        /// Deletes the file on a pool thread; a file that cannot be deleted is left in place.
        /// </summary>
        public static void TryAsyncDeleteFile(this string fileName)
        {
            Task.Run(() =>
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            });
        }
    }
}
