using System;
using System.Collections.Generic;
using System.Linq;

namespace P7ZipSharp;

/// <summary>
/// Path comparison and wildcard matching. g_CaseSensitive is process-wide and affects every
/// comparison made here.
/// </summary>
public static class Wildcard
{
    public static bool g_CaseSensitive = true;

    public static bool IsPath1PrefixedByPath2(string s1, string s2)
    {
        if (g_CaseSensitive)
            return s1.StartsWith(s2);
        return s1.StartsWith(s2, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// A true ignoreCase argument, meaning case-insensitive comparison, is passed only when
    /// g_CaseSensitive is false.
    /// </summary>
    public static int CompareFileNames(string s1, string s2)
        => string.Compare(s1, s2, !g_CaseSensitive);

    /// <summary>
    /// '*' matches any run of characters, including an empty one. '?' matches exactly one
    /// character. All other characters must match literally.
    /// </summary>
    private static bool EnhancedMaskTest(string mask, string name)
    {
        var true_p = 0;
        var true_n = 0;

        for (;;)
        {
            if (true_p == mask.Length)
                return true_n == name.Length;

            var t = mask[true_p];

            if (t == '*')
            {
                // First tries the star as matching nothing: the rest of the mask is tested against
                // the rest of the name.
                if (EnhancedMaskTest(mask.Substring(true_p + 1), name.Substring(true_n)))
                    return true;

                // Otherwise the star absorbs one name character. true_p stays put, so the star is
                // retried at the next position.
                if (true_n == name.Length)
                    return false;
            }
            else
            {
                if (t == '?')
                {
                    if (true_n == name.Length)
                        return false;
                }
                else
                {
                    if (true_n == name.Length)
                        return false;

                    var c = t;
                    var t2 = name[true_n];

                    // With case-insensitive matching on, characters are compared after
                    // MyCharUpper.
                    if (c != t2)
                        if (g_CaseSensitive || MyString.MyCharUpper(c) != MyString.MyCharUpper(t2))
                            return false;
                }

                true_p++;
            }

            true_n++;
        }
    }

    /// <summary>
    /// Splits on every '/', keeping empty parts. Example: "/a//b/" gives ["", "a", "", "b", ""]. An
    /// empty path yields an empty list.
    /// </summary>
    public static void SplitPathToParts(string path, out List<string> pathParts)
    {
        pathParts = new List<string>();
        var path_len = path.Length;
        if (path_len == 0)
            return;

        var next_pos = 0;
        for (var i = 0; i < path_len; i++)
            if (MyString.IsPathSepar(path[i]))
            {
                var part = path.Substring(next_pos, i - next_pos);
                pathParts.Add(part);
                next_pos = i + 1;
            }

        var part2 = path.Substring(next_pos, path_len - next_pos);
        pathParts.Add(part2);
    }

    public static void SplitPathToParts_2(string path, out string dirPrefix, out string name)
    {
        var pos = path.LastIndexOf(MyString.CHAR_PATH_SEPARATOR);
        dirPrefix = path.Substring(0, pos + 1);
        name = path.Substring(pos + 1);
    }

    public static bool DoesWildcardMatchName(string mask, string name) => EnhancedMaskTest(mask, name);

    public static bool DoesNameContainWildcard(string path)
    {
        foreach (var ch in path)
            if (ch == '*' || ch == '?')
                return true;
        return false;
    }

    /// <summary>
    /// A leading empty part means the path is absolute, and that empty part is counted as one
    /// prefix part.
    /// </summary>
    public static int GetNumPrefixParts(List<string> pathParts) =>
        pathParts.Any()
        && string.IsNullOrEmpty(pathParts[0])
            ? 1
            : 0;

    public static void SplitPathToParts_Smart(string path, out string dirPrefix, out string name)
    {
        var sepIndex = MyString.IsPathSepar(path.Last())
            ? path.Remove(path.Length - 1).LastIndexOf(MyString.CHAR_PATH_SEPARATOR)
            : path.LastIndexOf(MyString.CHAR_PATH_SEPARATOR);

        dirPrefix = path.Substring(0, sepIndex + 1);
        name = path.Substring(sepIndex + 1);
    }

    public static string ExtractFileNameFromPath(string path)
    {
        var trimmed = path.TrimEnd(MyString.CHAR_PATH_SEPARATOR);
        return trimmed.Substring(MyString.ReverseFind_PathSepar(trimmed) + 1);
    }

    public static bool IsDriveColonName(string s)
    {
        if (s.Length != 2)
            return false;

        var c = s[0];
        return s[1] == ':' &&
               (c is >= 'a' and <= 'z' ||
                c is >= 'A' and <= 'Z');
    }

    /// <summary>
    /// Recognizes "C:" as the first part, or the form "//?/C:" (parts "", "", "?", "C:"). Returns
    /// how many parts make up the prefix, or 0 when there is none.
    /// </summary>
    public static int GetNumPrefixParts_if_DrivePath(List<string> pathParts)
    {
        if (!pathParts.Any())
            return 0;
        var i = 0;

        if (string.IsNullOrEmpty(pathParts[0])) // "" : //?/
        {
            if (
                pathParts.Count < 4 ||
                !string.IsNullOrEmpty(pathParts[1]) ||
                pathParts[2] != "?")
                return 0;
            i = 3;
        }

        // For the "//?/" form this requires at least 4 parts, so index 3 is always in range.
        if (IsDriveColonName(pathParts[i]))
            return i + 1;

        return 0;
    }
}
