/*
 * Computes a name for an archive's contents by removing the archive extension and appending
 * addSubExtension.
 */
using System;

namespace P7ZipSharp
{
    public static class DefaultName
    {
        /// <summary>
        /// First strips extension when it is the exact suffix after a dot, ignoring case:
        /// "photos.ZIP" with "zip" gives "photos". Otherwise it cuts at the last dot past position
        /// 0; with no such dot it appends addSubExtension, or "~" when that is empty, so ".rc"
        /// gives ".rc~".
        /// </summary>
        public static string GetDefaultName3(string fileName, string extension, string addSubExtension)
        {
            int extLength = extension.Length;
            int fileNameLength = fileName.Length;

            if (fileNameLength > extLength + 1)
            {
                int dotPosTemp = fileNameLength - (extLength + 1);
                if (fileName[dotPosTemp] == '.' && extension.Equals(fileName.Substring(dotPosTemp + 1), StringComparison.InvariantCultureIgnoreCase))
                {
                    return fileName.Substring(0, dotPosTemp) + addSubExtension;
                }
            }

            var lastDot = fileName.LastIndexOf('.');
            if (lastDot > 0)
            {
                return fileName.Substring(0, lastDot) + addSubExtension;
            }

            if (string.IsNullOrEmpty(addSubExtension))
            {
                return fileName + "~";
            }

            return fileName + addSubExtension;
        }

        public static string GetDefaultName2(string fileName, string extension, string addSubExtension)
        {
            string resultPath = GetDefaultName3(fileName, extension, addSubExtension);
            // Trailing whitespace from either the name or addSubExtension is removed.
            resultPath = resultPath.TrimEnd();
            return resultPath;
        }
    }
}
