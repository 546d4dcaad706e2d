/*
 * Holds a file's size, three timestamps and attribute bits. Each Is... query tests one bit of
 * Attrib, which CFindFile fills from stat results.
 */
namespace P7ZipSharp.NWindows.NFile.NFind;

public class CFileInfoBase
{
    public ulong Size;
    public FILETIME CTime;
    public FILETIME ATime;
    public FILETIME MTime;
    public uint Attrib;
    public bool IsAltStream;
    public bool IsDevice;

    /// <summary>
    /// True when any bit of mask is set in Attrib.
    /// </summary>
    private bool MatchesMask(uint mask)
    {
        return (Attrib & mask) != 0;
    }

    public CFileInfoBase()
    {
        ClearBase();
    }
    
    /// <summary>
    /// Sets every field here to zero or false; Name in CFileInfo is left as it is.
    /// </summary>
    public void ClearBase()
    {
        Size = 0;
        CTime.dwLowDateTime = CTime.dwHighDateTime = 0;
        ATime.dwLowDateTime = ATime.dwHighDateTime = 0;
        MTime.dwLowDateTime = MTime.dwHighDateTime = 0;
        Attrib = 0;
        IsAltStream = false;
        IsDevice = false;
    }

    public void SetAsDir()
    {
        // Replaces Attrib entirely, so any read-only or other bits set earlier are dropped.
        Attrib = MyWindows.FILE_ATTRIBUTE_DIRECTORY;
    }

    public bool IsArchived()
    {
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_ARCHIVE);
    }

    public bool IsCompressed()
    {
        return (MatchesMask(MyWindows.FILE_ATTRIBUTE_COMPRESSED));
    }

    public bool IsDir()
    {
        // Directory entries get this bit from fillin_CFileInfo when S_ISDIR holds for the stat
        // mode; IsDots and DoesDirExist depend on it.
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_DIRECTORY);
    }

    public bool IsEncrypted()
    {
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_ENCRYPTED);
    }

    public bool IsHidden()
    {
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_HIDDEN);
    }

    public bool IsNormal()
    {
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_NORMAL);
    }

    public bool IsOffline()
    {
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_OFFLINE);
    }

    public bool IsReadOnly()
    {
        // CFindFile sets this bit when the owner-write permission bit is missing from the stat
        // mode.
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_READONLY);
    }

    public bool HasReparsePoint()
    {
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_REPARSE_POINT);
    }
    public bool IsSparse()
    {
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_SPARSE_FILE);
    }

    public bool IsSystem()
    {
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_SYSTEM);
    }

    public bool IsTemporary()
    {
        return MatchesMask(MyWindows.FILE_ATTRIBUTE_TEMPORARY);
    }
}
