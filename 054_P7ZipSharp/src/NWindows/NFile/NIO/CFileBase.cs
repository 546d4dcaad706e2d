/*
 * Wraps a POSIX file descriptor behind Windows-style Create, Seek, GetLength and Close calls used
 * by CInFile and COutFile. _fd is -1 when closed and a real descriptor when open. It is -2 when
 * Create opened a symbolic link for reading, and the link text is then served from _buffer using
 * _size and _offset. Times set by subclasses are written with utime only when Close succeeds.
 */
using System.Runtime.InteropServices;
using Mono.Unix.Native;
using P7ZipSharp.Native.Specific.Posix;
using P7ZipSharp.NWindows.NFile.NFind;

namespace P7ZipSharp.NWindows.NFile.NIO;

public class CFileBase : DisposableObject
{
    protected readonly byte[] _buffer = new byte[Config.MAX_PATHNAME_LEN+1];

    public int _fd;
    protected string _unix_filename;

    /// <summary>
    /// Pending times in seconds since 1970, where -1 means not set; they start at 0, but the Close
    /// at the start of Create resets them to -1.
    /// </summary>
    protected long _lastAccessTime;
    protected long _lastWriteTime;

    protected int _size;
    public int _offset;

    public CFileBase()
    {
        _fd = -1;
    }

    ~CFileBase()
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

    public virtual bool Close()
    {
        var utimbuf = new Utimbuf
        {
            actime = _lastAccessTime,
            modtime = _lastWriteTime
        };

        // The pending times are moved into utimbuf and cleared on every call, whatever state _fd
        // is in.
        _lastAccessTime = _lastWriteTime = -1L;

        if (_fd == -1)
            return true;

        // The in-memory link state has no descriptor to close and gets no time update.
        if (_fd == -2)
        {
            _fd = -1;
            return true;
        }

        if (Syscall.close(_fd) == 0)
        {
            _fd = -1;
            // If only one time was set, the other keeps the file's current value from stat, or the
            // current time when stat fails, because utime sets both at once.
            if (utimbuf.actime != -1L || utimbuf.modtime != -1L)
            {
                if (Syscall.stat(_unix_filename, out var myStat) == 0)
                {
                    if (utimbuf.actime == -1L)
                        utimbuf.actime = myStat.st_atime;

                    if (utimbuf.modtime == -1L)
                        utimbuf.modtime = myStat.st_mtime;
                }
                else
                {
                    var now = Syscall.time(out _);
                    if (utimbuf.actime == -1L)
                        utimbuf.actime = now;

                    if (utimbuf.modtime == -1L)
                        utimbuf.modtime = now;
                }

                Syscall.utime(_unix_filename, ref utimbuf);
            }

            return true;
        }

        return false;
    }

    public bool Create(string filename, uint dwDesiredAccess, uint dwShareMode,
        uint dwCreationDisposition, uint dwFlagsAndAttributes, bool ignoreSymbolicLink = false)
    {
        // Closing first releases any earlier descriptor and resets the pending times to -1.
        Close();
        OpenFlags flags = 0;

        var name = MyPrivate.nameWindowToUnix(StringConvert.UnicodeStringToMultiByte(filename));

        flags |= OpenFlags.O_LARGEFILE;
        // umask can only be read by setting it, so it is set to 0 and immediately restored.
        var oldmask = Syscall.umask(0);
        Syscall.umask(oldmask);
        // rw-rw-rw-, with the group and other bits of the umask applied
        var mode = (FilePermissions)(0x1B6 & ~((int)oldmask & 0x36));

        if ((dwDesiredAccess & MyWindows.GENERIC_WRITE) != 0)
            flags |= OpenFlags.O_WRONLY;

        if ((dwDesiredAccess & MyWindows.GENERIC_READ) != 0)
            flags |= OpenFlags.O_RDONLY;

        // Other dispositions, such as the OPEN_EXISTING used by CInFile, add no create flag, so
        // open fails when the file is missing.
        switch (dwCreationDisposition)
        {
            case MyWindows.CREATE_NEW:
                flags |= OpenFlags.O_CREAT | OpenFlags.O_EXCL;
                break;
            case MyWindows.CREATE_ALWAYS:
                flags |= OpenFlags.O_CREAT | OpenFlags.O_TRUNC;
                break;
            case MyWindows.OPEN_ALWAYS:
                flags |= OpenFlags.O_CREAT;
                break;
        }

        _fd = -1;

        // readlink succeeds only on a symbolic link. A reader then gets the link text itself
        // through the -2 state, while a writer removes the link so the open below acts on the path
        // without it.
        if (MyPrivate.global_use_lstat && !ignoreSymbolicLink)
        {
            _size = (int)Syscall.readlink(name, _buffer);
            if (_size > 0)
            {
                if ((dwDesiredAccess & MyWindows.GENERIC_READ) != 0)
                {
                    _fd = -2;
                    _offset = 0;
                    _buffer[_size] = 0;
                }
                else if ((dwDesiredAccess & MyWindows.GENERIC_WRITE) != 0 && Syscall.unlink(name) != 0)
                    return false;
            }
        }

        if (_fd == -1)
            _fd = Syscall.open(name, flags, mode);

        // When open fails and UTF-16 conversion is on, retries with the name narrowed to one byte
        // per character, unless some character is 256 or above.
        if (_fd == -1 && MyPrivate.global_use_utf16_conversion != 0)
        {
            var s2 = StringConvert.MultiByteToUnicodeString(name, 0);
            var newname = string.Empty;
            var warning = true;
            for (var i = 0; i < s2.Length; i++)
            {
                if (s2[i] >= 256)
                {
                    warning = false;
                    break;
                }

                newname += s2[i];
            }

            if (warning)
                _fd = Syscall.open(newname, flags, mode);
        }

        if (_fd == -1)
            return false;

        _unix_filename = name;

        return true;
    }

    public bool Seek(long distanceToMove, SeekFlags moveMethod, out ulong newPosition)
    {
        newPosition = 0;
        if (_fd == -1)
        {
            MyWindows.SetLastError(MyWindows.ERROR_INVALID_HANDLE);
            return false;
        }

        // Seeks within the stored link text: negative targets fail and larger ones are clamped to
        // _size. With _size 10 and _offset 4, +20 from the current position lands at 10, and -3
        // from the end lands at 7.
        if (_fd == -2)
        {
            long value;
            switch ((STREAM_SEEK)moveMethod)
            {
                case STREAM_SEEK.STREAM_SEEK_SET:
                    value = distanceToMove;
                    break;
                case STREAM_SEEK.STREAM_SEEK_CUR:
                    value = _offset + distanceToMove;
                    break;
                case STREAM_SEEK.STREAM_SEEK_END:
                    value = _size + distanceToMove;
                    break;
                default:
                    value = -1;
                    break;
            }

            if (value < 0)
            {
                MyWindows.SetLastError(MyWindows.ERROR_INVALID_PARAMETER);
                return false;
            }

            if (value > _size)
                value = _size;

            newPosition = (ulong)value;
            _offset = (int)value;
            return true;
        }

        var res = true;

        var off = distanceToMove;
        var pos = Syscall.lseek(_fd, off, moveMethod);

        if (pos == -1)
            res = false;
        else
            newPosition = (ulong)pos;

        return res;
    }

    public bool Seek(long position, out ulong newPosition)
    {
        return Seek(position, 0, out newPosition); // файл.FILE_BEGIN
    }

    public bool GetLength(out ulong length)
    {
        length = 0;
        long originalPosition;
        long maxPosition;
        long zero;

        if (_fd == -1)
        {
            MyWindows.SetLastError(MyWindows.ERROR_INVALID_HANDLE);
            return false;
        }

        if (_fd == -2)
        {
            length = (ulong)_size;
            return true;
        }

        zero = 0;

        // Finds the length by seeking to the end and back to the saved position, so a successful
        // call leaves the position unchanged.
        originalPosition = Syscall.lseek(_fd, zero, SeekFlags.SEEK_CUR); // файл.FILE_CURRENT
        if (originalPosition == -1)
            return false;

        maxPosition = Syscall.lseek(_fd, zero, SeekFlags.SEEK_END); // файл.FILE_END
        if (maxPosition == -1)
            return false;

        if (Syscall.lseek(_fd, originalPosition, 0) == -1) // файл.FILE_BEGIN
            return false;

        length = (ulong)maxPosition;
        return true;
    }
}
