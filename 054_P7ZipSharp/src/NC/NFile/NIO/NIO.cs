/*
 * Wraps a POSIX file descriptor for binary reading and writing through Mono.Posix syscalls.
 * CFileBase owns the descriptor in _handle, where -1 means no file is open. Every open path closes
 * any earlier descriptor first, and disposal or finalization closes it too. CInFile opens files
 * read-only and reads raw bytes into unmanaged memory. COutFile either truncates files or creates
 * them exclusively for writing.
 */
using Mono.Unix.Native;

namespace P7ZipSharp.NC.NFile.NIO;

public class CFileBase : DisposableObject
{
    /// <summary>
    /// Raw descriptor from open or creat; -1 marks the closed state that Close and the constructor
    /// rely on.
    /// </summary>
    protected int _handle;

    protected bool OpenBinary(string name, OpenFlags flags)
    {
        // Closing first keeps a reopen from leaking the previous descriptor.
        Close();
        _handle = Syscall.open(name, flags, FilePermissions.DEFFILEMODE);
        return _handle != -1;
    }    
    
    public CFileBase()
    {
        _handle = -1;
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
    
    public bool Close()
    {
        if (_handle == -1)
            return true;
        // If close fails, the handle is kept and false is returned, so the object still counts as
        // open.
        if (Syscall.close(_handle) != 0)
            return false;
        _handle = -1;
        return true;
    }

    public bool GetLength(out ulong length)
    {
        // Finds the length by seeking to the end and then back to the saved position, so the file
        // offset is the same afterwards.
        var positionCurrent = Seek(0, SeekFlags.SEEK_CUR);
        var lengthTemp = Seek(0, SeekFlags.SEEK_END);
        Seek(positionCurrent, SeekFlags.SEEK_SET);
        length = (ulong)lengthTemp;
        return true;
    }
    
    public long Seek(long distanceToMove, SeekFlags moveMethod)
    {
        return Syscall.lseek(_handle, distanceToMove, moveMethod);
    }
}

public class CInFile : CFileBase
{
	public bool Open(string name)
	{
		return OpenBinary(name, OpenFlags.O_RDONLY);
	}
	
	public bool OpenShared(string name, bool shareForWrite)
	{
		return Open(name);
	}

	public long Read(nint data, ulong size)
	{
		return Syscall.read(_handle, data, size);
	}
}

public class COutFile : CFileBase
{	
	public bool Create(string name, bool createAlways)
	{
		if (createAlways)
		{
			Close();
			// creat creates the file or truncates an existing one to zero length.
			_handle = Syscall.creat(name, FilePermissions.DEFFILEMODE);
			return _handle != -1;
		}
		
		// Without createAlways, O_EXCL with O_CREAT makes the open fail when the name already
		// exists.
		return OpenBinary(name, OpenFlags.O_EXCL | OpenFlags.O_CREAT | OpenFlags.O_WRONLY);
	}

	public bool Open(string name, uint creationDisposition)
	{
		return Create(name, false);
	}
	
	public long Write(nint data, ulong size)
	{
		return Syscall.write(_handle, data, size);
	}
}
