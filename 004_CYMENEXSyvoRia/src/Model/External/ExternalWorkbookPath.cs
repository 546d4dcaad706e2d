/*
 * Stores the location of an external workbook as a path string plus a path type, and converts file
 * names into that form and back. FromFileName classifies a name as a web address, file URI, drive
 * path, UNC path, root-relative path or plain name. It shortens drive paths that lie under the
 * startup, alternative startup or library folder, and resolves plain names against the current
 * file's directory. GetReference rebuilds a usable file name from the stored form using the same
 * save options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Data.Utils;

namespace CYMENEX.SyvoRia.Model.External {
    #region ExternalWorkbookPath (structure)
    public struct ExternalWorkbookPath {
        /// <summary>
        /// '/' on Linux and macOS, '\' on Windows; stored backslashes are turned into this
        /// character when a path is handed back for the running system.
        /// </summary>
        static readonly char environmentDirectorySeparatorChar = Path.DirectorySeparatorChar;


        public static readonly char RelativeSeparatorChar = '/';
        public static readonly char AbsoluteSeparatorChar = '\\';

        public static readonly char VolumeSeparatorChar = Path.VolumeSeparatorChar;

        public static readonly string ParentDirectoryString = "..";

        /// <summary>
        /// Compared with Uri.Scheme, which the Uri class reports in lower case, so an upper-case
        /// 'HTTP:' address still counts as a transfer protocol.
        /// </summary>
        public static List<string> SupportedUriSchemas { get; } = new List<string> { "http", "https", "ftp" };

        #region static

        /// <summary>
        /// Cuts at the last '/', and at the last '\' only when there is no '/'. A drive root keeps
        /// its separator: 'C:\a.xlsx' gives 'C:\', while 'C:\x\a.xlsx' gives 'C:\x'. On Linux, a
        /// name whose only '/' is its first character gives '/'. Null, empty or separator-free
        /// input gives an empty string.
        /// </summary>
        public static string GetDirectoryName(string path) {
            if (!String.IsNullOrEmpty(path)) {
                int index = path.LastIndexOf(ExternalWorkbookPath.RelativeSeparatorChar);
                if (index == -1)
                    index = path.LastIndexOf(ExternalWorkbookPath.AbsoluteSeparatorChar);

                else if (PlatformHelpers.IsLinux && index == 0)
                    return ExternalWorkbookPath.RelativeSeparatorChar.ToString();

                if (index != -1) {
                    if (index == 2 && DoesStartWithVolume(path))
                        return path.Substring(0, 3);
                    return path.Substring(0, index);
                }
            }
            return String.Empty;
        }

        public static ExternalWorkbookPath FromFileName(string fileName, WorkbookSaveOptions options) {
            if (String.IsNullOrEmpty(fileName))
                return ExternalWorkbookPath.Empty;

            // Transfer protocol
            Uri uri;
            // Only http, https and ftp addresses are kept as given; a file URI also parses but
            // falls through to the separator handling below.
            if (Uri.TryCreate(fileName, UriKind.Absolute, out uri) && ExternalWorkbookPath.SupportedUriSchemas.Contains(uri.Scheme))
                return new ExternalWorkbookPath(fileName, ExternalWorkbookPathType.TransferProtocol);

            fileName = fileName.Replace(RelativeSeparatorChar, AbsoluteSeparatorChar);
            if (fileName.StartsWith(@"file:\\\")) {
                fileName = fileName.Remove(0, 8);
                if (DoesStartWithModelUNC(fileName)) 
                    return new ExternalWorkbookPath(fileName, ExternalWorkbookPathType.UNCVolume);
                else if (PlatformHelpers.IsLinux)
                    return new ExternalWorkbookPath(fileName, ExternalWorkbookPathType.Relative);
                else
                    return new ExternalWorkbookPath(fileName, ExternalWorkbookPathType.Absolute);
            }

            // Absolute
            if (DoesStartWithVolume(fileName)) {
                // Prefixes match case-insensitively at a folder boundary, and the separator after
                // the folder is dropped too: startup "C:\S" and "C:\S\a.xlsx" store "a.xlsx".
                int prefixLength;
                if ((prefixLength = GetFolderPrefixLength(fileName, options.StartupPath)) > 0)
                    return new ExternalWorkbookPath(fileName.Remove(0, prefixLength), ExternalWorkbookPathType.Startup);
                else if ((prefixLength = GetFolderPrefixLength(fileName, options.AltStartupPath)) > 0)
                    return new ExternalWorkbookPath(fileName.Remove(0, prefixLength), ExternalWorkbookPathType.AlternativeStartup);
                else if ((prefixLength = GetFolderPrefixLength(fileName, options.LibraryPath)) > 0)
                    return new ExternalWorkbookPath(fileName.Remove(0, prefixLength), ExternalWorkbookPathType.Library);
                else
                    return new ExternalWorkbookPath(fileName, ExternalWorkbookPathType.Absolute);
            }

            // UNC Absolute
            if (fileName[0] == AbsoluteSeparatorChar) {
                // Two leading backslashes mark a UNC share; a single one marks a root-relative
                // path.
                if (fileName[1] == AbsoluteSeparatorChar)
                    return new ExternalWorkbookPath(fileName, ExternalWorkbookPathType.UNCVolume);

                // Root relative paths --> Relative
                string currentPath = ExternalWorkbookPath.PathGetDirectoryNameSafe(options.CurrentFileName);
                // A root-relative name takes the drive of the current file: current
                // 'D:\work\book.xlsx' and '\data\a.xlsx' give Absolute 'D:\data\a.xlsx'. Without a
                // drive, the name stays Relative as given.
                if (!String.IsNullOrEmpty(currentPath) && DoesStartWithVolume(currentPath))
                    return new ExternalWorkbookPath(currentPath.Remove(2) + fileName, ExternalWorkbookPathType.Absolute);
                else
                    return new ExternalWorkbookPath(fileName, ExternalWorkbookPathType.Relative);
            }
            else {

                // A plain name is joined to the current file's directory and takes its type from
                // that directory: current 'C:\docs\main.xlsx' and 'a.xlsx' give Absolute
                // 'C:\docs\a.xlsx'. A '\\server' directory gives UNCVolume, and any other
                // directory gives Relative.
                string currentPath = ExternalWorkbookPath.PathGetDirectoryNameSafe(options.CurrentFileName).Replace(environmentDirectorySeparatorChar, AbsoluteSeparatorChar);

                // With no current directory, the else branch keeps the name unchanged as a
                // Relative path.
                if (!String.IsNullOrEmpty(currentPath)) {

                    ExternalWorkbookPathType pathType;

                    if (DoesStartWithVolume(currentPath))
                        pathType = ExternalWorkbookPathType.Absolute;
                    else if ((currentPath.Length > 1) && DoesStartWithModelUNC(currentPath))
                        pathType = ExternalWorkbookPathType.UNCVolume;
                    else {
                        pathType = ExternalWorkbookPathType.Relative;
                    }

                    string path = ExternalWorkbookPath.CombineModelPaths(currentPath, fileName);
                    ExternalWorkbookPath result = new ExternalWorkbookPath(path, pathType);

                    return result;
                }
                else
                    return new ExternalWorkbookPath(fileName, ExternalWorkbookPathType.Relative);
            }
        }

        /// <summary>
        /// On Linux, and for names starting with '\\', the string-based GetDirectoryName above is
        /// used. Otherwise Path.GetDirectoryName is used, and a null result (as for a root such as
        /// 'C:\') or an invalid or too-long path becomes an empty string.
        /// </summary>
        public static string PathGetDirectoryNameSafe(string fileName) {

            if (String.IsNullOrEmpty(fileName))
                return String.Empty;

            if (CYMENEX.Data.Utils.PlatformHelpers.IsLinux || fileName.StartsWith(@"\\"))
                return ExternalWorkbookPath.GetDirectoryName(fileName);

            string result;
            try {
                result = Path.GetDirectoryName(fileName);
                if (result is null)
                    return String.Empty;
            } catch (ArgumentException) {
                return String.Empty;
            } catch (PathTooLongException) {
                return String.Empty;
            }
            return result;
        }

        /// <summary>
        /// An empty side returns the other side unchanged; if Path.Combine rejects the input, the
        /// file path alone is returned.
        /// </summary>
        public static string PathCombineSafe(string prefixPath, string filePath) {

            if (String.IsNullOrEmpty(filePath))
                return prefixPath;
            if (String.IsNullOrEmpty(prefixPath))
                return filePath;

            try {
                return Path.Combine(prefixPath, filePath);
            } catch (ArgumentException) {
                return filePath;
            } catch (PathTooLongException) {
                return filePath;
            }
        }

        /// <summary>
        /// Joins the parts with exactly one backslash between them: 'C:\a' + 'b.xlsx' and 'C:\a\' +
        /// '\b.xlsx' both give 'C:\a\b.xlsx'. An empty part returns the other part. Only
        /// backslashes count as separators here.
        /// </summary>
        public static string CombineModelPaths(string path1, string path2) {
            if (path1.Length == 0)
                return path2;
            if (path2.Length == 0)
                return path1;

            if (path1[path1.Length - 1] == AbsoluteSeparatorChar)
                if (path2[0] == AbsoluteSeparatorChar)
                    return path1 + path2.Substring(1);
                else
                    return path1 + path2;

            if (path2[0] == AbsoluteSeparatorChar)
                return path1 + path2;

            return path1 + AbsoluteSeparatorChar + path2;
        }

        /// <summary>
        /// Requires a letter, a colon and a backslash. UnicodeCategory lists UppercaseLetter and
        /// LowercaseLetter first, so the &lt;= test accepts exactly those two categories. 'C:\x'
        /// passes, while 'C:x' and '1:\x' do not.
        /// </summary>
        public static bool DoesStartWithVolume(string path) {
            return path.Length >= 3
                && char.GetUnicodeCategory(path[0]) <= System.Globalization.UnicodeCategory.LowercaseLetter
                && path[1] == ':'
                && path[2] == AbsoluteSeparatorChar;
        }

        public static bool DoesStartWithModelUNC(string path) {
            return path.Length >= 2 && path.StartsWith(@"\\");
        }

        /// <summary>
        /// Returns the number of leading characters to strip, or 0 for no match. A folder ending in
        /// a separator is cut as it stands. Otherwise the next character must be a backslash, so
        /// folder 'C:\S' matches 'C:\S\a.xlsx' with length 5 but does not match 'C:\Sales\a.xlsx'.
        /// </summary>
        static int GetFolderPrefixLength(string fileName, string folder) {
            if (String.IsNullOrEmpty(folder) || !fileName.StartsWith(folder, StringComparison.InvariantCultureIgnoreCase))
                return 0;
            char last = folder[folder.Length - 1];
            if (last == AbsoluteSeparatorChar || last == RelativeSeparatorChar)
                return folder.Length;
            if (fileName.Length > folder.Length && fileName[folder.Length] == AbsoluteSeparatorChar)
                return folder.Length + 1;
            return 0;
        }

        #endregion

        readonly string filePath;
        readonly string fileName;
        readonly ExternalWorkbookPathType pathType;
        readonly bool hasPath;

        /// <summary>
        /// The file name is the text after the last backslash, or after the last '/' when there is
        /// no backslash: 'C:\x\a.xlsx' gives 'a.xlsx' with HasPath true, and 'a.xlsx' gives itself
        /// with HasPath false.
        /// </summary>
        public ExternalWorkbookPath(string path, ExternalWorkbookPathType pathType) {
            this.filePath = path;
            this.pathType = pathType;

            var index = path.LastIndexOf(AbsoluteSeparatorChar);
            if (index == -1)
                index = path.LastIndexOf(RelativeSeparatorChar);

            if (index == -1) {
                this.fileName = path;
                this.hasPath = false;
            }
            else {
                this.fileName = path.Substring(index + 1);
                this.hasPath = true;
            }
        }


        public string FullFileName { get { return filePath; } }
        public string FileName { get { return fileName; } }
        public ExternalWorkbookPathType PathType { get { return pathType; } }
        /// <summary>
        /// True only for a Missing type with an empty path string.
        /// </summary>
        public bool IsEmpty { get { return Equals(Empty); } }
        public bool HasPath { get { return hasPath; } }
        /// <summary>
        /// True for Relative and for every type with a lower enum value; IsSameFile resolves a
        /// relative path only against a path of such a type.
        /// </summary>
        bool IsMoreComparable { get { return PathType <= ExternalWorkbookPathType.Relative; } }

        #region Get
        public string GetReferenceRelative(WorkbookSaveOptions options) {
            return GetReference(options, true);
        }

        public string GetReference(WorkbookSaveOptions options) {
            return GetReference(options, false);
        }

        /// <summary>
        /// Absolute paths come back as stored. UNC, Missing and the folder-based types get platform
        /// separators. Startup, alternative startup, library and Relative paths are prefixed with
        /// the matching folder from options or with the current file's directory. getRelative
        /// affects only Absolute and UNC paths.
        /// </summary>
        public string GetReference(WorkbookSaveOptions options, bool getRelative) {
            switch (PathType) {
                case ExternalWorkbookPathType.Absolute:
                    if (getRelative)
                        return TryGetRelative(FullFileName, options.CurrentFileName);

                    return FullFileName;

                case ExternalWorkbookPathType.UNCVolume:
                    string result;
                    if (environmentDirectorySeparatorChar != AbsoluteSeparatorChar)
                        result = FullFileName.Replace(AbsoluteSeparatorChar, environmentDirectorySeparatorChar);
                    else
                        result = FullFileName;

                    if (getRelative)
                        result = TryGetRelative(result, options.CurrentFileName);

                    return result;

                case ExternalWorkbookPathType.Missing:
                    return FullFileName.Replace(AbsoluteSeparatorChar, environmentDirectorySeparatorChar);

                case ExternalWorkbookPathType.TransferProtocol:
                    return FullFileName;

                case ExternalWorkbookPathType.Startup:
                    return PathCombineSafe(options.StartupPath, PrepareFilePath(FullFileName));

                case ExternalWorkbookPathType.AlternativeStartup:
                    return PathCombineSafe(options.AltStartupPath, PrepareFilePath(FullFileName));

                case ExternalWorkbookPathType.Library:
                    return PathCombineSafe(options.LibraryPath, PrepareFilePath(FullFileName));

                case ExternalWorkbookPathType.Relative:
                    // On Linux, a Relative path starting with '\' or '[\' is returned with only
                    // its separators converted, without adding the current directory.
                    if(PlatformHelpers.IsLinux && FullFileName.Length > 2 && (FullFileName[0] == '\\' || FullFileName.StartsWith(@"[\"))) //Excel format
                        return FullFileName.Replace(AbsoluteSeparatorChar, environmentDirectorySeparatorChar);

                    string currentPath = ExternalWorkbookPath.GetDirectoryName(options.CurrentFileName).Replace(AbsoluteSeparatorChar, environmentDirectorySeparatorChar);
                    string filePath = PrepareFilePath(FullFileName);

                    return PathCombineSafe(currentPath, filePath);

                default:
                    throw new InvalidOperationException(String.Format("Invalid ExternalWorkbookPathType: {0}", PathType));
            }
        }

        /// <summary>
        /// Strips the directory only when the file sits directly in the current file's directory,
        /// compared case-insensitively: 'C:\docs\a.xlsx' with current 'C:\docs\main.xlsx' gives
        /// 'a.xlsx'. A root such as 'C:\' already ends in a separator, so only its length is cut.
        /// Files in other or nested folders come back unchanged.
        /// </summary>
        string TryGetRelative(string fileName, string currentFileName) {
            if (!String.IsNullOrEmpty(currentFileName)) {
                string currentDirectory = ExternalWorkbookPath.GetDirectoryName(currentFileName);
                string fileDirectory = ExternalWorkbookPath.GetDirectoryName(fileName);

                if (!String.IsNullOrEmpty(currentDirectory) && !String.IsNullOrEmpty(fileDirectory) && fileDirectory.Equals(currentDirectory, StringComparison.InvariantCultureIgnoreCase)) {
                    if ((fileDirectory.EndsWith("\\")) || (fileDirectory.EndsWith("/")))
                        return fileName.Substring(fileDirectory.Length);
                    else
                        return fileName.Substring(fileDirectory.Length + 1);
                }    
            }
            return fileName;
        }

        /// <summary>
        /// In the bracketed form, only the part inside the brackets, up to the last ']', gets
        /// platform separators and the text after it is kept: '[C:\Test\]Sheet1' becomes
        /// '[C:/Test/]Sheet1' on Linux.
        /// </summary>
        static string PrepareFilePath(string path) {
            if (path[0] == '[') { // Example: '[C:\Test\Test2\]Sheet1' 
                int i = path.LastIndexOf(']');
                string first = path.Substring(1, (i - 1));
                string second = path.Substring(i + 1);
                return "[" + PrepareFilePathCore(first) + "]" + second;
            }
            return PrepareFilePathCore(path);
        }

        static string PrepareFilePathCore(string path) {
            return path.Replace(AbsoluteSeparatorChar, environmentDirectorySeparatorChar);
        }
        #endregion

        public override string ToString() {
            return String.Format("Type: {0}, path: {1}", pathType, filePath);
        }
        /// <summary>
        /// An empty path matches only another empty path. Otherwise, equal types with
        /// case-insensitively equal text match directly. Failing that, the shorter Relative path is
        /// joined to the current file's directory and compared with the other path: with current
        /// 'C:\docs\main.xlsx', Relative 'a.xlsx' matches 'C:\docs\a.xlsx' when that path's type
        /// passes IsMoreComparable. Without a current directory, only the direct comparison can
        /// succeed.
        /// </summary>
        public bool IsSameFile(ExternalWorkbookPath otherPath, string currentFileName) {
            if (String.IsNullOrEmpty(this.FullFileName)) {
                if (String.IsNullOrEmpty(otherPath.FullFileName))
                    return true;
                else
                    return false;
            }

            if (this.PathType == otherPath.pathType && this.FullFileName.Equals(otherPath.FullFileName, StringComparison.InvariantCultureIgnoreCase))
                return true;

            string currentPath = ExternalWorkbookPath.PathGetDirectoryNameSafe(currentFileName);
            bool isShorter = this.FullFileName.Length < otherPath.FullFileName.Length;
            bool isLonger = this.FullFileName.Length > otherPath.FullFileName.Length;

            if (String.IsNullOrEmpty(currentPath))
                return false;


            // On Linux, a Relative path starting with '\' is not joined to the directory, so it
            // can match only through the direct comparison above.
            if ((this.PathType == ExternalWorkbookPathType.Relative && otherPath.IsMoreComparable) && isShorter
                && !(CYMENEX.Data.Utils.PlatformHelpers.IsLinux && FullFileName[0] == '\\')) {
                string relativePath = ExternalWorkbookPath.CombineModelPaths(currentPath, this.FullFileName);

                if (!String.IsNullOrEmpty(relativePath) && relativePath.Equals(otherPath.FullFileName, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }

            if ((otherPath.PathType == ExternalWorkbookPathType.Relative && this.IsMoreComparable) && isLonger
                && !(CYMENEX.Data.Utils.PlatformHelpers.IsLinux && otherPath.FullFileName[0] == '\\')) {
                string relativePath = ExternalWorkbookPath.CombineModelPaths(currentPath, otherPath.FullFileName);

                if (!String.IsNullOrEmpty(relativePath) && relativePath.Equals(this.FullFileName, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Matches the type exactly and the path text case-insensitively, so paths of different
        /// types never compare equal here.
        /// </summary>
        public bool Equals(ExternalWorkbookPath otherPath) {
            return this.PathType == otherPath.PathType
                && this.FullFileName.Equals(otherPath.FullFileName, StringComparison.InvariantCultureIgnoreCase);
        }

        public static ExternalWorkbookPath Empty = new ExternalWorkbookPath(String.Empty, ExternalWorkbookPathType.Missing);
    }
    #endregion
}
