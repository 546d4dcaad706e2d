/*
 * Enumerates the directory entries that match a wildcard and skips . and ..; the first call starts
 * the search with FindFirst, and later calls continue it through the same open CFindFile.
 */
namespace P7ZipSharp.NWindows.NFile.NFind;

public class CEnumerator
{
    private readonly CFindFile _findFile = new();
    private readonly string _wildcard;

    private bool NextAny(CFileInfo fileInfo)
    {
        if (_findFile.IsHandleAllocated())
            return _findFile.FindNext(fileInfo);
        return _findFile.FindFirst(_wildcard, fileInfo);
    }

    public CEnumerator(string wildcard)
    {
        _wildcard = wildcard;
    }

    public bool Next(CFileInfo fileInfo)
    {
        do
        {
            if (!NextAny(fileInfo))
                return false;
        }
        while (fileInfo.IsDots());

        return true;
    }

    public bool Next(CFileInfo fileInfo, out bool found)
    {
        if (Next(fileInfo))
        {
            found = true;
            return true;
        }

        found = false;
        // Returns true when the listing simply ended, so a caller can tell a finished scan (found
        // false) from a failure.
        return MyWindows.GetLastError() == CFindFile.ERROR_NO_MORE_FILES;
    }
}
