using System;
using System.Collections.Generic;

namespace SevenZip
{
    /// <summary>
    /// The one form in which archive paths are compared.
    /// </summary>
    internal static class ArchivePathHelper
    {
        /// <summary>
        /// Paths are case-sensitive, as file names are on Unix.
        /// </summary>
        public static readonly IEqualityComparer<string> PathComparer = StringComparer.Ordinal;

        /// <summary>
        /// Uses '/' as separator and drops leading and trailing separators: "\dir\a.txt" gives
        /// "dir/a.txt".
        /// </summary>
        public static string Normalize(string path)
        {
            return path.Replace('\\', '/').Trim('/');
        }
    }
}
