/*
 * Lists the directories and files under a path as FileSystemEntry objects for display and
 * navigation. It also exposes name-only and drive-listing shortcuts. InitDirectories and InitFiles
 * both resolve the path through CreateDirectoryInfo and skip system and hidden items. Directories
 * must also pass an access-control read. Each method looks at no more than MaxEntitiesCount raw
 * items, and icons come from the shared FileSystemImageCache. File-system errors are swallowed
 * throughout, which yields false, null, the raw path or an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using CYMENEX.Data.Utils;

namespace CYMENEX.Utils.Helpers {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class FileSystemHelper {
        public static bool IsDirExists(string dir) {
            try {
                return Directory.Exists(dir);
            } catch { return false; }
        }
        public static string[] GetSubFolders(string rootDir) {
            // Reuses the directory listing without icons and keeps only the names, then trims the
            // result to MaxEntitiesCount.
            string[] dirs = GetSubDirs(rootDir);
            if(dirs == null)
                return EmptyArray<string>.Instance;
            if(dirs.Length <= MaxEntitiesCount)
                return dirs;
            var res = new string[MaxEntitiesCount];
            Array.Copy(dirs, res, res.Length);
            return res;
        }
        public static string GetDirName(string path) {
            if(String.IsNullOrEmpty(path))
                return String.Empty;
            string res = String.Empty;
            try {
                // DirectoryInfo.Name gives the last path segment. If the path cannot be parsed,
                // the input is returned unchanged.
                res = new DirectoryInfo(path).Name;
            } catch {
                res = path;
            }
            return res;
        }
        public static string[] GetSubDirs(string dir) {
            FileSystemEntryCollection collection = new FileSystemEntryCollection();
            InitDirectories(dir, collection, IconSizeType.Small, Size.Empty, false);
            return collection.Select(obj => obj.Name).ToArray();
        }
        public static IEnumerable<DriveInfo> GetFixedDrives() {
            foreach(DriveInfo item in DriveInfo.GetDrives()) {
                if (item.DriveType == DriveType.Fixed)
                    yield return item;
            }
        }
        public static FileSystemEntryCollection GetFileSystemEntries(string path, IconSizeType sizeType, Size itemSize) {
            var col = new FileSystemEntryCollection();
            // Directories are added before files, and each is capped separately, so the result can
            // hold up to twice MaxEntitiesCount entries.
            InitDirectories(path, col, sizeType, itemSize);
            InitFiles(path, col, sizeType, itemSize);
            return col;
        }
        public static void InitFiles(string path, FileSystemEntryCollection col, IconSizeType sizeType, Size itemSize) {
            DirectoryInfo info = CreateDirectoryInfo(path);
            if (info == null || !info.Exists)
                return;
            FileInfo[] files;
            try {
                files = info.GetFiles("*");
            } catch {
                files = EmptyArray<FileInfo>.Instance;
            }
            // The cap counts raw files, hidden ones included. For example, if the first 80
            // returned files are hidden, nothing is added even when later files are visible.
            for(int i = 0; i < files.Length && i < MaxEntitiesCount; i++) {
                FileInfo fi = files[i];
                if(MatchFilter(fi.Attributes))
                    col.Add(new FileEntry(fi.Name, fi.FullName, GetImage(fi.FullName, sizeType, itemSize)));
            }
        }
        public static void InitDirectories(string path, FileSystemEntryCollection col, IconSizeType sizeType, Size itemSize) {
            InitDirectories(path, col, sizeType, itemSize, true);
        }
        public static void InitDirectories(string path, FileSystemEntryCollection col, IconSizeType sizeType, Size itemSize, bool getIcons) {
            DirectoryInfo info = CreateDirectoryInfo(path);
            if (info == null || !info.Exists)
                return;
            DirectoryInfo[] dirs;
            try {
                dirs = info.GetDirectories("*");
            } catch {
                dirs = EmptyArray<DirectoryInfo>.Instance;
            }
            // Directories that fail CheckAccess or MatchFilter still count toward the cap.
            for (int i = 0; i < dirs.Length && i < MaxEntitiesCount; i++) {
                DirectoryInfo di = dirs[i];
                if(CheckAccess(di) && MatchFilter(di.Attributes))
                    col.Add(new DirectoryEntry(di.Name, di.FullName, getIcons ? GetImage(di.FullName, sizeType, itemSize) : null));
            }
        }
        static DirectoryInfo CreateDirectoryInfo(string path) {
            try {
                // Any failure, including a null path that throws in CheckFileSystemPath, is
                // reported as null, and callers then skip the listing.
                return new DirectoryInfo(CheckFileSystemPath(path));
            } catch {
                return null;
            }
        }
        static string CheckFileSystemPath(string path) {
            // A bare drive such as "C:" gets a separator appended ("C:\"), so the listing shows
            // the drive root and not the current directory on that drive.
            if (path.Length > 0 && path.Last() == ':')
                path += Path.DirectorySeparatorChar;
            return path;
        }
        public static bool MatchFilter(FileAttributes attributes) {
            // Returns false when either the System or the Hidden flag is set.
            return (attributes & (FileAttributes.System | FileAttributes.Hidden)) == 0;
        }
        public static bool CheckAccess(DirectoryInfo info) {
            bool result = false;
            try {
                // The security object itself is unused. Only a successful read counts, and any
                // exception, such as denied access, makes the result false.
                DirectorySecurity security = info.GetAccessControl();
                result = true;
            } catch {}
            return result;
        }
        public static System.Drawing.Image GetImage(string path, IconSizeType sizeType, Size itemSize) {
            return FileSystemImageCache.Cache.GetImage(path, sizeType, itemSize);
        }
        public static System.Drawing.Image GetFileExtensionImage(string ext, IconSizeType sizeType, Size itemSize) {
            return FileSystemImageCache.Cache.GetFileExtensionImage(ext, sizeType, itemSize);
        }
        /// <summary>
        /// The per-listing limit used by the file and directory scans and by GetSubFolders.
        /// </summary>
        public readonly static int MaxEntitiesCount = 80;
    }
}
