/*
 * Describes one directory entry found by a wildcard search: Name, plus the attributes, size and
 * times that CFindFile fills in.
 */
namespace P7ZipSharp.NWindows.NFile.NFind;

public class CFileInfo : CFileInfoBase
{
    public string Name;

    public bool IsDots()
    {
        if (!IsDir() || string.IsNullOrEmpty(Name))
            return false;

        if (Name[0] != '.')
            return false;

        // True only for a directory whose name is exactly . or ..
        return (Name.Length == 1 || (Name.Length == 2 && Name[1] == '.'));
    }

    public bool
        Find(string wildcard, bool ignoreLink = false)
    {
        var finder = new CFindFile();
        if (finder.FindFirst(wildcard, this, ignoreLink))
        {
            return true;
        }

        return false;
    }
}
