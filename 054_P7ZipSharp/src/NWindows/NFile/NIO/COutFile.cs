/*
 * A writable file built on CFileBase. Each Open and Create variant calls Create with
 * GENERIC_WRITE, and Write and SetEndOfFile act on the descriptor. SetTime only records times,
 * which CFileBase.Close later applies with utime.
 */
using System;
using Mono.Unix.Native;
using P7ZipSharp.Native.Specific.Posix;

namespace P7ZipSharp.NWindows.NFile.NIO;

public class COutFile : CFileBase
{
    public bool Open(string fileName, uint shareMode, uint creationDisposition, uint flagsAndAttributes)
    {
        return Create(fileName, MyWindows.GENERIC_WRITE, shareMode,
            creationDisposition, flagsAndAttributes);
    }

    public bool Open(string fileName, uint creationDisposition)
    {
        return Open(fileName, MyWindows.FILE_SHARE_READ, creationDisposition,
            MyWindows.FILE_ATTRIBUTE_NORMAL);
    }

    /// <summary>
    /// True truncates or creates the file; false fails when the file already exists.
    /// </summary>
    private static uint GetCreationDisposition(bool createAlways)
    {
        return createAlways ? MyWindows.CREATE_ALWAYS : MyWindows.CREATE_NEW;
    }

    public bool Create(string fileName, bool createAlways)
    {
        return Open(fileName, GetCreationDisposition(createAlways));
    }

    public bool CreateAlways(string fileName, uint flagsAndAttributes)
    {
        return Open(fileName, MyWindows.CREATE_ALWAYS);
    }

    /// <summary>
    /// Each given FILETIME has its high and low halves joined into one 64-bit value, which is
    /// turned into whole seconds since 1970 and kept as pending. A null argument leaves the earlier
    /// pending value as it is, and the file itself is touched only at Close.
    /// </summary>
    public bool SetTime(in FILETIME? cTime, in FILETIME? aTime, in FILETIME? mTime)
    {
        if (_fd == -1)
        {
            MyWindows.SetLastError(MyWindows.ERROR_INVALID_HANDLE);
            return false;
        }

        var li = new LARGE_INTEGER();
        ulong secondsSince1970;

        if (aTime != null)
        {
            li.QuadPart = aTime.Value.dwHighDateTime;
            li.QuadPart = (li.QuadPart << 32) | aTime.Value.dwLowDateTime;
            wine_date_and_time.RtlTimeToSecondsSince1970(ref li, out secondsSince1970);
            _lastAccessTime = (long)secondsSince1970;
        }

        if (mTime is not null)
        {
            li.QuadPart = mTime.Value.dwHighDateTime;
            li.QuadPart = (li.QuadPart << 32) | mTime.Value.dwLowDateTime;
            wine_date_and_time.RtlTimeToSecondsSince1970(ref li, out secondsSince1970);
            _lastWriteTime = (long)secondsSince1970;
        }

        return true;
    }

    public bool SetMTime(in FILETIME? mTime)
    {
        // Leaves any pending access time unchanged.
        return SetTime(default, default, mTime);
    }


    public bool WritePart(nint data, uint size, out uint processedSize)
    {
        return Write(data, size, out processedSize);
    }

    public bool Write(nint buffer, uint bytesToWrite, out uint bytesWritten)
    {
        bytesWritten = 0;
        if (_fd == -1)
        {
            MyWindows.SetLastError(MyWindows.ERROR_INVALID_HANDLE);
            return false;
        }

        long res;

        // Retries after EINTR; a short write still returns true with the smaller count, so the
        // rest must be written by a later call.
        for (;;)
        {
            res = Syscall.write(_fd, buffer, bytesToWrite);
            if (res >= 0) break;
            if (Stdlib.GetLastError() != Errno.EINTR)
            {
                bytesWritten = 0;
                break;
            }
        }

        if (res != -1)
        {
            bytesWritten = (uint)res;
            return true;
        }

        bytesWritten = 0;
        return false;
    }

    public bool SetEndOfFile()
    {
        if (_fd == -1)
        {
            MyWindows.SetLastError(MyWindows.ERROR_INVALID_HANDLE);
            return false;
        }

        var result = false;

        // Cuts the file at the current position; a position past the end makes ftruncate extend
        // the file instead.
        var pos = Syscall.lseek(_fd, 0, SeekFlags.SEEK_CUR);

        if (pos != -1 && Syscall.ftruncate(_fd, pos) == 0)
            result = true;

        return result;
    }

    public bool SetLength(long length)
    {
        if (!Seek(length, out var pos))
            return false;

        // Succeeds only when the seek landed exactly on length and the truncate at that position
        // worked.
        return (long)pos == length && SetEndOfFile();
    }
}
