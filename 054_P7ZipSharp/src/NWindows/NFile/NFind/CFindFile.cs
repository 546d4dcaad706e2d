/*
 * Emulates Windows FindFirst/FindNext on POSIX. The wildcard is split into a directory and a name
 * pattern, and the directory is read with opendir/readdir. Each entry that matches the pattern is
 * described by stat or lstat into a CFileInfo. FindFirst leaves the handle, _directory and
 * _pattern set so FindNext can resume the same stream, and ERROR_NO_MORE_FILES as the last error
 * marks a normal end.
 */
using System;
using System.Text;
using Mono.Unix.Native;
using P7ZipSharp.NWindows.NFile.NIO;
using Stdlib = Mono.Unix.Native.Stdlib;

namespace P7ZipSharp.NWindows.NFile.NFind;

public class CFindFile : DisposableObject
{
    internal const uint ERROR_NO_MORE_FILES = 0x100018;
    private const int MAX_PATHNAME_LEN = 1024;

    private IntPtr _dirp;
    private string _pattern;
    private string _directory;

    public bool IsHandleAllocated()
    {
        return _dirp != IntPtr.Zero;
    }

    public CFindFile()
    {
        _dirp = IntPtr.Zero;
    }

    ~CFindFile()
    {
        Dispose(false);
    }

    protected override void CleanUpNativeResources()
    {
        try
        {
            Close();
        }
        finally
        {
            base.CleanUpNativeResources();
        }
    }

    /// <summary>
    /// Returns true when nothing is open. If closedir fails, the handle is kept and false is
    /// returned, which makes FindFirst give up.
    /// </summary>
    public bool Close()
    {
        if (_dirp == IntPtr.Zero)
            return true;

        if (Syscall.closedir(_dirp) == 0)
        {
            _dirp = IntPtr.Zero;
            return true;
        }

        return false;
    }

    public static bool DoesFileExist(string name)
    {
        var fileInfo = new CFileInfo();
        return fileInfo.Find(name) && (!fileInfo.IsDir());
    }

    /// <summary>
    /// Copies src character by character and fails as soon as one code unit is 256 or above.
    /// </summary>
    private static bool originalFilename(string src, out string res)
    {
        res = string.Empty;
        bool problem = false;

        for (var i = 0; i < src.Length; i++)
        {
            if (src[i] >= 256)
            {
                problem = true;
                break;
            }
            res += src[i];
        }

        return !problem;
    }

    private static int fillin_CFileInfo(CFileInfo fileInfo, string filename,bool ignoreLink)
    {
        int _err;
        Stat _stat;
        // With lstat enabled and ignoreLink false, a symbolic link is described itself; otherwise
        // stat follows it to its target.
        if (MyPrivate.global_use_lstat && !ignoreLink)
        {
            _err = Syscall.lstat(filename, out _stat);
        }
        else
        {
            _err = Syscall.stat(filename, out _stat);
        }

        if (_err != 0)
            return _err;

        var mode = _stat.st_mode;
        if (P7ZipSharp.Native.Specific.Posix.PosixSysCall.S_ISDIR(mode))
            fileInfo.Attrib = MyWindows.FILE_ATTRIBUTE_DIRECTORY;
        else
            fileInfo.Attrib = MyWindows.FILE_ATTRIBUTE_ARCHIVE;

        if ((mode & FilePermissions.S_IWUSR) == 0)
            fileInfo.Attrib |= MyWindows.FILE_ATTRIBUTE_READONLY;

        // The high 16 bits of Attrib carry the low 16 bits of the Unix mode. For example, a mode
        // of 0x81A4 adds 0x81A40000 next to FILE_ATTRIBUTE_UNIX_EXTENSION.
        fileInfo.Attrib |= MyWindows.FILE_ATTRIBUTE_UNIX_EXTENSION +
                           ((((uint)((int)mode)) & 0xFFFF) << 16);

        wine_date_and_time.RtlSecondsSince1970ToFileTime((ulong)_stat.st_ctime, ref fileInfo.CTime);
        wine_date_and_time.RtlSecondsSince1970ToFileTime((ulong)_stat.st_mtime, ref fileInfo.MTime);
        wine_date_and_time.RtlSecondsSince1970ToFileTime((ulong)_stat.st_atime, ref fileInfo.ATime);
        fileInfo.IsDevice = false;

        if (P7ZipSharp.Native.Specific.Posix.PosixSysCall.S_ISDIR(mode))
            fileInfo.Size = 0;
        else
            fileInfo.Size = (ulong)_stat.st_size;

        return 0;
    }

    private static int fillin_CFileInfo(CFileInfo fi, string dir, string name, bool ignoreLink)
    {
        var newName = new StringBuilder(MAX_PATHNAME_LEN);
        var dirLen = dir.Length;
        var fileNameLen = name.Length;

        // Reserves room for the joining slash and a terminator: a 1000-character dir and a
        // 22-character name give 1024 and are rejected.
        if (dirLen + 1 + fileNameLen + 1 >= MAX_PATHNAME_LEN)
            throw new CException("fillin_CFileInfo - internal error - MAX_PATHNAME_LEN");

        // Trailing slashes are trimmed, so a dir of / joined with etc gives /etc rather than
        // //etc.
        newName.Append(dir.TrimEnd('/'));
        newName.Append('/');
        newName.Append(name);

        fi.Name = StringConvert.GetUnicodeString(name);
        var result = fillin_CFileInfo(fi, newName.ToString(),ignoreLink);

        // A failed stat raises CException naming the path and the errno text, so this overload
        // only ever returns 0.
        if (result != 0)
        {
            var message = new StringBuilder("stat error for ");
            message.Append(newName);
            message.Append(" (");
            message.Append(Stdlib.strerror(Stdlib.GetLastError()));
            message.Append(")");
            throw new CException(message.ToString());
        }

        return result;
    }

    public bool FindFirst(string cfWildcard, CFileInfo fi,
        bool ignoreLink = false)
    {
        // Closes a search left open by an earlier call; if that close fails, the new search is not
        // started.
        if (!Close())
            return false;

        string wildcard;
        if (string.IsNullOrEmpty(wildcard = StringConvert.UnicodeStringToMultiByte(cfWildcard)))
        {
            MyWindows.SetLastError(MyWindows.ERROR_FILE_NOT_FOUND);
            return false;
        }

        FileFind.my_windows_split_path(MyPrivate.nameWindowToUnix(wildcard),
            out _directory, out _pattern);
        _dirp = Syscall.opendir(_directory);
        if (_dirp == IntPtr.Zero)
        {
            // When the directory cannot be opened and UTF-16 conversion is on, retries once with
            // the name narrowed to one byte per character, unless some character is 256 or above.
            if (MyPrivate.global_use_utf16_conversion != 0 &&
                originalFilename(StringConvert.MultiByteToUnicodeString(_directory),
                    out var newName))
            {
                _dirp = Syscall.opendir(newName);
                _directory = newName;
            }
        }

        if (_dirp == IntPtr.Zero)
        {
            return false;
        }

        Dirent entry;
        // Entries arrive in readdir order, including . and ..; the first one that matches is
        // returned and the stream stays open for FindNext.
        while ((entry = Syscall.readdir(_dirp)) != null)
        {
            var fileName = entry.d_name;
            if (FileFind.filter_pattern(fileName, _pattern, 0) == 1 /* FNM_MATCH */)
            {
                if (fillin_CFileInfo(fi, _directory, fileName,ignoreLink) != 0)
                {
                    Syscall.closedir(_dirp);
                    _dirp = IntPtr.Zero;
                    MyWindows.SetLastError(ERROR_NO_MORE_FILES);
                    return false;
                }

                return true;
            }
        }

        // No entry matched, so the handle is closed (IsHandleAllocated turns false) and
        // ERROR_NO_MORE_FILES marks a normal end.
        Syscall.closedir(_dirp);
        _dirp = IntPtr.Zero;
        MyWindows.SetLastError(ERROR_NO_MORE_FILES);
        return false;
    }

    public bool FindNext(CFileInfo fi)
    {
        // Fails with ERROR_INVALID_HANDLE before a successful FindFirst or after Close.
        if (_dirp == IntPtr.Zero)
        {
            MyWindows.SetLastError(MyWindows.ERROR_INVALID_HANDLE);
            return false;
        }

        Dirent entry;
        while ((entry = Syscall.readdir(_dirp)) != null)
        {
            var fileName = entry.d_name;
            if (FileFind.filter_pattern(fileName, _pattern, 0) == 1 /* FNM_MATCH */)
            {
                // Passes ignoreLink as false, so the choice made in FindFirst does not carry over.
                if (fillin_CFileInfo(fi, _directory, fileName,false) != 0)
                    return false;
                else
                    return true;
            }
        }

        // Unlike FindFirst, this leaves the handle open when the listing ends; Close releases it.
        MyWindows.SetLastError(ERROR_NO_MORE_FILES);
        return false;
    }
}
