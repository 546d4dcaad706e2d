/*
 * Carries out Windows-style file and directory operations on Unix through Mono.Posix: setting
 * times and attributes, creating, removing, copying, moving and deleting. Names are converted from
 * Windows form to Unix form before the syscalls. Failure shows mostly as false or 0, and some
 * early checks set a Windows-style last error. A symbolic link stored as a regular file holding
 * its target is turned into a real link either at once or later through CDelayedSymLink.
 * CDelayedSymLink remembers device and inode so it only converts the same file.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Mono.Unix;
using Mono.Unix.Native;
using P7ZipSharp.NWindows.NFile.NFind;
using P7ZipSharp.NWindows.NFile.NName;

namespace P7ZipSharp.NWindows.NFile.NDir;

public class CDelayedSymLink
{
    readonly string _source;
    /// <summary>
    /// Device and inode seen at construction; _dev of 0 records a failed lstat and makes Create
    /// refuse.
    /// </summary>
    readonly ulong _dev;
    readonly ulong _ino;
    
    public CDelayedSymLink(string source)
    {
        _source = source;
        if (Syscall.lstat(_source, out var statbuf) == 0)
        {
            _dev = statbuf.st_dev;
            _ino = statbuf.st_ino;
        }
        else
            _dev = 0;
    }

    /// <summary>
    /// Reads the file's first line as the link target, deletes the file and creates a symlink with
    /// that target in its place. Returns 0 on success, -1 if the file can't be opened or reads
    /// nothing, otherwise the failing unlink or symlink result.
    /// </summary>
    static int convert_to_symlink(string name)
    {
        var fd = Stdlib.fopen(name, "rb");
        if (fd != IntPtr.Zero)
        {
            var buf = new StringBuilder(1025);
            var c = Stdlib.fgets(buf, buf.Capacity - 1, fd);
            Stdlib.fclose(fd);
            
            if (c != null && c.Length != 0)
            {
                var r = Syscall.unlink(name);
                if (r == 0)
                    r = Syscall.symlink(buf.ToString(), name);
                return r;
            }
        }
        return -1;
    }

    public bool Create()
    {
        if (_dev == 0)
        {
            MyWindows.SetLastError(1);
            return false;
        }

        if (Syscall.lstat(_source, out var statbuf) != 0)
            return false;

        // A different device or inode means the path now names another file, so it is left alone.
        if (_dev != statbuf.st_dev || _ino != statbuf.st_ino)
        {
            MyWindows.SetLastError(1);
            return false;
        }
        return convert_to_symlink(_source) == 0;
    }

}

public static class FileDir
{
    public class Umask
    {
        public FilePermissions current_umask;
        public FilePermissions mask;
        
        public Umask()
        {
            // umask can only be read by setting it, so it is set to 0 and immediately restored.
            current_umask = Syscall.umask(0);
            Syscall.umask(current_umask);

            // Bits set in the umask are cleared from the mask, and every chmod in this class is
            // and-ed with it.
            mask = (FilePermissions)PInvoke.UnixConstantsConverter.S_IRWXUGO &
                   ~current_umask;
        }
    }

    /// <summary>
    /// Computed once on first use of the class; later changes to the process umask are not seen.
    /// </summary>
    static readonly Umask gbl_umask = new();

    
    /// <summary>
    /// Starts from the file's current access and modification times, or the current time if stat
    /// fails. Each time given as a FILETIME then replaces the matching value after conversion to
    /// seconds since 1970.
    /// </summary>
    public static bool SetDirTime(string fileName, in FILETIME? cTime,
        in FILETIME? aTime, in FILETIME? mTime)
    {
        var path_name = MyPrivate.nameWindowToUnix(StringConvert.UnicodeStringToMultiByte(fileName));

        var utbuf = new Utimbuf();

        if (Syscall.stat(path_name, out var statbuf) == 0)
        {
            utbuf.actime = statbuf.st_atime;
            utbuf.modtime = statbuf.st_mtime;
        }
        else
        {
            long now = Syscall.time(out long ptm);
            utbuf.actime = now;
            utbuf.modtime = now;
        }

        if (aTime != null)
        {
            LARGE_INTEGER largeInt = new LARGE_INTEGER();
            largeInt.QuadPart = aTime.Value.dwHighDateTime;
            // The high half shifted up 32 bits and or-ed with the low half gives the full 64-bit
            // FILETIME count.
            largeInt.QuadPart = (largeInt.QuadPart << 32) | aTime.Value.dwLowDateTime;
            
            wine_date_and_time.RtlTimeToSecondsSince1970(ref largeInt, out ulong value);
            utbuf.actime = (long)value;
            
        }
        
        if (mTime != null)
        {
            LARGE_INTEGER largeInt = new LARGE_INTEGER();
            largeInt.QuadPart = mTime.Value.dwHighDateTime;
            largeInt.QuadPart = (largeInt.QuadPart << 32) | mTime.Value.dwLowDateTime;
            
            wine_date_and_time.RtlTimeToSecondsSince1970(ref largeInt, out ulong value);
            utbuf.modtime = (long)value;
            
        }
        
        Syscall.utime(path_name, ref utbuf);
        
        return true;
    }
    
    static string nameWindowToUnix2(string name)
    {
        return MyPrivate.nameWindowToUnix(StringConvert.UnicodeStringToMultiByte(name));
    }

    static int convert_to_symlink(string name)
    {
        Trace.WriteLine($"LINK({name})");
        var fd = Stdlib.fopen(name, "rb");
        
        if (fd != IntPtr.Zero)
        {
            var buf = new StringBuilder(Config.MAX_PATHNAME_LEN);
            var c = Stdlib.fgets(buf, buf.Capacity, fd);
            Stdlib.fclose(fd);
            
            if (c != null && c.Length != 0)
            {
                var r = Syscall.unlink(name);
                if (r == 0)
                {
                    r = Syscall.symlink(buf.ToString(), name);
                    Trace.WriteLine($"TO({buf})");
                }
                return r;
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Handles two encodings. With bit 0x8000 set, the high 16 bits carry a Unix st_mode to apply.
    /// Otherwise only the Windows read-only flag is honoured. global_use_lstat chooses whether a
    /// link itself or its target is examined.
    /// </summary>
    public static bool SetFileAttrib(string fileName, uint fileAttributes, ref List<CDelayedSymLink> delayedSymLinks)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            MyWindows.SetLastError(2);
            Trace.WriteLine($"SetFileAttrib(NULL, {fileAttributes}) : false-1");
            return false;
        }

        var path_name = nameWindowToUnix2(fileName);
        
        Stat statb;
        if (MyPrivate.global_use_lstat)
        {
            if (Syscall.lstat(path_name, out statb) != 0)
            {
                Trace.WriteLine($"SetFileAttrib({path_name}, {fileAttributes}) : false-2-1");
                return false;
            }
        }
        else
        {
            if(Syscall.stat(path_name, out statb) != 0)
            {
                Trace.WriteLine($"SetFileAttrib({path_name}, {fileAttributes}) : false-2-2");
                return false;
            }
        }
        
        if ((fileAttributes & 0x8000u) != 0)
        {
            // For example, 0x81A48000 >> 16 gives 0x81A4, octal 100644, a regular file with mode
            // 644.
            statb.st_mode = (FilePermissions)(fileAttributes >> 16);
            // A link mode means the file on disk holds the target text. With a list the conversion
            // is deferred, otherwise it happens here.
            if ((statb.st_mode & FilePermissions.S_IFMT) == FilePermissions.S_IFLNK)
            {
                if (delayedSymLinks != null)
                    delayedSymLinks.Add(new CDelayedSymLink(path_name));
                else
                {
                    if (convert_to_symlink(path_name) != 0)
                    {
                        Trace.WriteLine($"SetFileAttrib({path_name}, {fileAttributes}) : false-3");
                        return false;
                    }
                }
            }
            else
            {
                if ((statb.st_mode & FilePermissions.S_IFMT) == FilePermissions.S_IFREG)
                {
                    Trace.WriteLine($"##DBG chmod-2({path_name}, {Convert.ToString((int)(statb.st_mode & gbl_umask.mask), 8)})");
                    Syscall.chmod(path_name, statb.st_mode & gbl_umask.mask);
                }
                else
                {
                    if ((statb.st_mode & FilePermissions.S_IFMT) == FilePermissions.S_IFDIR)
                    {
                        // Directories always get owner read, write and search bits, so their
                        // contents can still be created and reached.
                        statb.st_mode |= FilePermissions.S_IWUSR | FilePermissions.S_IRUSR | FilePermissions.S_IXUSR;
                        Trace.WriteLine($"##DBG chmod-3({path_name}, {Convert.ToString((int)(statb.st_mode & gbl_umask.mask), 8)})");
                        Syscall.chmod(path_name, statb.st_mode & gbl_umask.mask);
                    }
                }
            }
        }
        else
        {
            // windows_attributes 
            if ((statb.st_mode & FilePermissions.S_IFMT) == FilePermissions.S_IFLNK)
            {
                // we don't modify mode on a link
            }
            else
            {
                if ((statb.st_mode & FilePermissions.S_IFMT) == FilePermissions.S_IFDIR)
                {
                    Trace.WriteLine($"##DBG chmod-4({path_name}, {Convert.ToString(statb.st_mode & gbl_umask.mask)})");
                    Syscall.chmod(path_name, statb.st_mode & gbl_umask.mask);
                }
                else // S_ISREG or s other like block device, char device (DOS name devices like nul or con) ?
                {
                    // we have to read-only bit=0
                    if ((fileAttributes & MyWindows.FILE_ATTRIBUTE_READONLY) != 0)
                        statb.st_mode &= ~(FilePermissions.S_IWUSR | FilePermissions.S_IWGRP | FilePermissions.S_IWOTH);
                    Trace.WriteLine($"##DBG chmod-5({path_name}, {Convert.ToString((int)(statb.st_mode & gbl_umask.mask), 8)})");
                    Syscall.chmod(path_name, statb.st_mode & gbl_umask.mask);
                }
            }
        }
        Trace.WriteLine($"SetFileAttrib({path_name}, {fileAttributes}) : true");
        return true;
    }
    
    
    public static bool RemoveDir(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            MyWindows.SetLastError(2);
            return false;
        }

        var cpath = nameWindowToUnix2(path);
        Trace.WriteLine($"RemoveDirectoryA({cpath})");

        // rmdir only removes an empty directory.
        if (Syscall.rmdir(cpath) != 0)
            return false;
        
        return true;
    }
    
    /// <summary>
    /// Copies through a 16384-byte unmanaged buffer, retrying reads and writes interrupted by
    /// EINTR. The loop goes on while each write writes at least one byte. It returns 0 when read
    /// hits end of input, and -1 when a read or write fails.
    /// </summary>
    static int copy_fd(int fin, int fout)
    {
	    nint buf = 0;
	    long c; 
	    long wt = -1;

	    long step=16384;  

        try
        {
            buf = Marshal.AllocHGlobal((int)step);
            do
            {
                wt = -1;
                // repeat read() while errno==EINTR
                do
                {
                    c = Syscall.read(fin, buf, (ulong)step);
                } while ((c < 0) && (Stdlib.GetLastError() == Errno.EINTR));

                if (c >= 1)
                {
                    // repeat write() while errno==EINTR
                    do
                    {
                        wt = Syscall.write(fout, buf, (ulong)c);
                        if (wt >= 0)
                            break;
                    } while (Stdlib.GetLastError() == Errno.EINTR);
                }
                else
                if (c==0)
                    wt = 0;
            } while (wt >= 1);
        }
        finally
        {
            if (buf != 0)
                Marshal.FreeHGlobal(buf);
        }

        return (int)wt;
    }

    public static int CopyFile(string src, string dst)
    {
        int err = -1;
	 
        OpenFlags extra_flags = OpenFlags.O_LARGEFILE;
	
        // O_EXCL makes the copy fail if dst already exists; the new file gets owner read/write
        // only.
        int fd_out = Syscall.open(dst, OpenFlags.O_WRONLY | OpenFlags.O_CREAT | OpenFlags.O_EXCL | extra_flags,
            FilePermissions.S_IRUSR | FilePermissions.S_IWUSR);
        if (fd_out != -1)
        {
            int fd_in = Syscall.open(src, OpenFlags.O_RDONLY | extra_flags, FilePermissions.S_IRUSR | FilePermissions.S_IWUSR);
            
            if (fd_in != -1)
            {
                err = copy_fd(fd_in, fd_out);
                if (err == 0)
                    err = Syscall.close(fd_in);
                else
                    Syscall.close(fd_in);
                    
                /* don't forget to close input file... */
            }
	    
            if (err == 0)
                err = Syscall.close(fd_out);
            else
                Syscall.close(fd_out);
            /* don't forget to close output file... */
        }
	
        // Returns 1 only if the copy and the closes that followed it succeed; any failure gives 0.
        if (err == 0)
            return 1;
        return 0;
    }
    
    public static bool MyMoveFile(string existFileName, string newFileName)
    {
        string path_name = nameWindowToUnix2(existFileName);
        string new_name = nameWindowToUnix2(newFileName);
        
        Trace.WriteLine($"MyMoveFile({path_name}, {new_name})");
        // rename is tried first. Only EXDEV, a move across filesystems, falls back to copying,
        // setting the umask-masked mode and unlinking the source. Any other error returns false.
        int r = Stdlib.rename(path_name, new_name);
        if (r != 0)
        {
            bool ok = false;
            if (Stdlib.GetLastError()== Errno.EXDEV)
            {
                if (CopyFile(path_name, new_name) == 0)
                {
		            ok=false;
                }
                else
                {
                    // copy worked, we must copy some file information
                    r = Syscall.stat(path_name, out var st);
                    if (r == 0)
                    {
                        Trace.WriteLine($"##DBG chmod-1({new_name}, {Convert.ToString((int)(st.st_mode & gbl_umask.mask))})");
                        r = Syscall.chmod(new_name, st.st_mode & gbl_umask.mask);
                    }
                    if (r == 0)
                        r = Syscall.unlink(path_name);

                    ok = r == 0;
                }
            }

            return ok;
        }

        return true;
    }
    
    
    public static bool GetOnlyDirPrefix(string path, out string resDirPrefix)
    {
        return GetFullPathAndSplit(path, out resDirPrefix, out _);
    }

    public static bool MyGetTempPath(ref string path)
    {
        path = "c:/tmp/";
	    return true;
	    
    }

    public static bool MyGetFullPathName(string path, out string resFullPath)
    {
        return FileName.GetFullPath(path, out resFullPath);
    }

    public static string GetModuleDirPrefix()
    {
        // P7ZIP_HOME_DIR overrides the module directory; otherwise the current directory "./" is
        // used.
        var moduleDirPrefix = Stdlib.getenv("P7ZIP_HOME_DIR");
        if (!string.IsNullOrEmpty(moduleDirPrefix))
            return StringConvert.MultiByteToUnicodeString(moduleDirPrefix);
        
        return "./";
    }

    public static bool CreateDir(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            MyWindows.SetLastError(2);
            return false;
        }
        
        var cpath = nameWindowToUnix2(path);

        bool OK = false;
        // New directories get owner-only rwx, further limited by the process umask.
        if (Syscall.mkdir(cpath, FilePermissions.S_IRWXU) == 0)
            OK = true;
        return OK;
    }
    
    public static bool CreateComplexDir(string _aPathName)
    {
	    string path_name = nameWindowToUnix2(_aPathName);
	    Trace.WriteLine($"CreateComplexDir({path_name})");
        string pathName = _aPathName;
        
        // Drops one trailing '/'. A three-character "x:/" drive root is taken as existing and
        // returns true.
        int pos = pathName.LastIndexOf('/');
        if (pos > 0)
        {
            // "dddd/", "dddd"
            if (pos==(pathName.Length-1))
            {
                if (pathName.Length == 3 && pathName[1] == ':')
                    return true;
                pathName = pathName.Remove(pos);
            }
        }

        var pathName2 = pathName;
        
        // If the first mkdir succeeds, pos stays at the full length and the second loop does
        // nothing.
        pos = pathName2.Length;

        Trace.WriteLine($"CreateComplexDir({path_name}) pathName2={pathName2}");
        
        // Walks up: mkdir on the path, and if it fails with anything other than error 17 (labelled
        // ERROR_ALREADY_EXISTS in the trace), cut the last component and retry. The walk gives up
        // at the string start or a drive prefix. For "a/b/c" with only "a" present, "a/b/c" fails,
        // "a/b" succeeds with pos 3, then the second loop creates "a/b/c".
        while(true)
        {
            if (CreateDir(pathName))
                break;
            
            Trace.WriteLine(
                $"CreateComplexDir({path_name}) GetLastError={MyWindows.GetLastError()} (ERROR_ALREADY_EXISTS=17)");
            if (MyWindows.GetLastError() == 17)
                break;
            
            pos = pathName.LastIndexOf('/');
            if (pos < 0 || pos == 0)
                return false;
            
            if (pathName[pos-1] == ':')
                return false;
            
            pathName = pathName.Substring(0, pos);
        }
        
        pathName = pathName2;
        // Walks back down, creating each prefix that ends at the next '/' after pos, then the full
        // path.
        while (pos < pathName.Length)
        {
            pos = pathName.IndexOf('/', pos + 1);
            if (pos < 0) pos = pathName.Length;
            if (!CreateDir(pathName.Substring(0, pos)))
                return false;
        }

        return true;
        
    }

    public static bool DeleteFileAlways(string name)
    {
	    if (string.IsNullOrEmpty(name))
	    {
	        MyWindows.SetLastError(2);
	        return false;
	    }
	    
	    var path_name = nameWindowToUnix2(name);
	    
	    bool OK = false;
	    // remove() deletes a file or an empty directory.
	    if (Stdlib.remove(path_name) == 0)
	        OK = true;
	    
	    Trace.WriteLine($"DeleteFileAlways({path_name})={OK}");
	    return OK;
    }

    public static bool RemoveDirWithSubItems(ref string path)
    {
	    bool res = true;
	    List<CDelayedSymLink> delayedSymLinks;
	    
	    CFileInfo fileInfo = new CFileInfo();
	    if (!fileInfo.Find(path, false))
	        return false;
	    
	    if (!fileInfo.IsDir())
	    {
	        MyWindows.SetLastError(267);
	        return false;
	    }

	    if(fileInfo.HasReparsePoint())
	        res = false;
	    
	    if (res)
	    {
	        string s = path;
	        s += "/";
	        var prefixSize = s.Length;
	        s += "*";
	        CEnumerator enumerator = new CEnumerator(s);
	        
	        CFileInfo subFileInfo = new CFileInfo();
	        while (enumerator.Next(subFileInfo))
	        {
	            // s is reused for every entry by cutting it back to the "path/" prefix before
	            // appending the name.
	            s = s.Remove(prefixSize);
	            s += subFileInfo.Name;
	            if (subFileInfo.IsDir())
	            {
	                if (!RemoveDirWithSubItems(ref s))
	                    return false;
	            }
	            else
	            {
	                if (!DeleteFileAlways(s))
	                    return false;
	            }
	        }
	    }
	    
	    delayedSymLinks = new List<CDelayedSymLink>();
	    // Attributes 0 take the Windows branch of SetFileAttrib, which reapplies a directory's own
	    // mode through the umask mask.
	    if (!SetFileAttrib(path, 0, ref delayedSymLinks))
	        return false;
	    return RemoveDir(path);
    }
        
    /// <summary>
    /// Splits the full path at its last '/', and the prefix keeps the slash: "/a/b.txt" gives "/a/"
    /// and "b.txt". With no slash, the name is the whole string and the prefix is empty. If
    /// resolution fails, the input path is split instead and false is returned.
    /// </summary>
    public static bool GetFullPathAndSplit(string path, out string resDirPrefix, out string resFileName)
    {
	    var ok = MyGetFullPathName(path, out resDirPrefix);
	    if (!ok)
	        resDirPrefix = path;
	    var pos = resDirPrefix.LastIndexOf('/');
	    resFileName = resDirPrefix.Substring(pos+1);
	    resDirPrefix = resDirPrefix.Remove(pos+1);
	    return ok;
    }
}
