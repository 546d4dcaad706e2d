using Mono.Unix;
using Mono.Unix.Native;

namespace P7ZipSharp;

/// <summary>
/// Process-wide settings and name mapping for the Windows-to-Unix port.
/// </summary>
public static class MyPrivate
{
    public static int global_use_utf16_conversion;
    public static bool global_use_lstat;

    public static string nameWindowToUnix(string lpFileName)
    {
        if (string.IsNullOrEmpty(lpFileName))
            return lpFileName;
        // Only a lowercase "c:" prefix is removed. Example: "c:/tmp/x" becomes "/tmp/x".
        if (lpFileName.Length >= 2 && lpFileName[0] == 'c' && lpFileName[1] == ':')
            return lpFileName.Substring(2);
        return lpFileName;
    }
}
