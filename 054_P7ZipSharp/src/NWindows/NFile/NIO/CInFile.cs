/*
 * A read-only file built on CFileBase: every Open variant calls Create with GENERIC_READ, and Read
 * copies either from the stored symbolic-link text or from the descriptor.
 */
using System;
using System.Runtime.InteropServices;
using Mono.Unix.Native;

namespace P7ZipSharp.NWindows.NFile.NIO;

public class CInFile : CFileBase
{
    public bool Open(string fileName, uint shareMode, uint creationDisposition,
        uint flagsAndAttributes)
    {
        return Create(fileName, MyWindows.GENERIC_READ, shareMode,
            creationDisposition, flagsAndAttributes);
    }

    public bool OpenShared(string fileName, bool shareForWrite, bool ignoreSymbolicLink = false)
    {
        return Open(fileName, ignoreSymbolicLink);
    }

    /// <summary>
    /// Uses OPEN_EXISTING, so a missing file is not created and Open returns false.
    /// </summary>
    public bool Open(string fileName, bool ignoreSymbolicLink = false)
    {
        return Create(fileName, MyWindows.GENERIC_READ, MyWindows.FILE_SHARE_READ,
            MyWindows.OPEN_EXISTING, MyWindows.FILE_ATTRIBUTE_NORMAL,
            ignoreSymbolicLink);
    }

    public bool ReadPart(nint data, uint size, out uint processedSize)
    {
        return Read(data, size, out processedSize);
    }

/// <summary>
/// Returns true even when bytesRead is below bytesToRead; zero bytes read on a nonempty request
/// marks the end of the file.
/// </summary>
public bool Read(nint buffer, uint bytesToRead, out uint bytesRead)
{
    bytesRead = 0;
    
    if (_fd == -1)
    {
        MyWindows.SetLastError(MyWindows.ERROR_INVALID_HANDLE);
        return false;
    }

    if (bytesToRead == 0)
    {
        bytesRead = 0;
        return true;
    }
    
    // In the link state, copies what remains of _buffer from _offset; for example, _size 12,
    // _offset 8 and a 10-byte request copy 4 bytes and move _offset to 12.
    if (_fd == -2)
    {
        if (_offset >= _size)
        {
            bytesRead = 0;
            return true;
        }

        var readSize = _size - _offset;
        
        if (readSize > bytesToRead)
            readSize = (int)bytesToRead;

        Marshal.Copy(_buffer, _offset, buffer, readSize);
        bytesRead = (uint)readSize;
        _offset += readSize;
        return true;
    }

    for (;;)
    {
        var res = Syscall.read(_fd, buffer, bytesToRead);
        if (res >= 0)
        {
            bytesRead = (uint)res;
            return true;
        }

        // An interrupted read is retried; any other error reports zero bytes and false.
        if (Stdlib.GetLastError() != Errno.EINTR)
        {
            bytesRead = 0;
            return false;
        }
    }
}
}
