/*
 * String helpers for file search. They split a slash path into a directory and a last component,
 * match a name against a * and ? pattern, and check existence through CFileInfo.Find.
 */
using P7ZipSharp.Native.Specific.Posix;

namespace P7ZipSharp.NWindows.NFile.NFind;

public static class FileFind
{
    /// <summary>
    /// Splits like dirname/basename: foo/bar gives foo and bar, a//b gives a and b, /x gives / and
    /// x, and foo/ gives . and foo. A path of only slashes gives / twice, and an empty path gives .
    /// twice.
    /// </summary>
    public static void
        my_windows_split_path(string p_path, out string dir, out string @base)
    {
        var last_slash = p_path.LastIndexOf('/');
        if (last_slash == -1)
        {
            dir = ".";
            if (string.IsNullOrEmpty(p_path))
            {
                @base = ".";
            }
            else
            {
                @base = p_path;
            }
        }
        else if (last_slash + 1 < p_path.Length)
        {
            /* foo/bar */
            @base = p_path.Substring(last_slash + 1);
            // Backs over a run of slashes before the last component, so repeated separators do not
            // stay on dir.
            while (last_slash >= 1 && p_path[last_slash - 1] == '/')
            {
                last_slash--;
            }

            if (last_slash == 0)
            {
                dir = "/";
            }
            else
            {
                dir = p_path.Substring(0, last_slash);
            }
        }
        else
        {
            /* / or foo/ */
            last_slash = -1;
            for (var i = 0; i < p_path.Length; i++)
                if (p_path[i] != '/')
                    last_slash = i;

            if (last_slash == -1)
            {
                /* all slashes */
                @base = "/";
                dir = "/";
            }
            else
            {
                // Trailing slashes are dropped by splitting the path again up to its last
                // non-slash character.
                my_windows_split_path(p_path.Substring(0, last_slash + 1),
                    out dir, out @base);
            }
        }
    }

    /// <summary>
    /// Returns null for a null or empty string; filter_pattern treats null and empty alike.
    /// </summary>
    private static string substr(string s, int startIndex)
    {
        if (!string.IsNullOrEmpty(s))
            return s.Substring(startIndex);
        return null;
    }

    /// <summary>
    /// Returns 1 for a match and 0 otherwise, using up pattern and name one character per call; a
    /// nonzero flags_nocase makes literal characters compare case-insensitively. For example, with
    /// ?b against ab, ? takes a, b matches b, and the two empty strings then return 1.
    /// </summary>
    public static int filter_pattern(string str/* filename */,
        string pattern, int flags_nocase)
    {
        if (string.IsNullOrEmpty(str))
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return 1; /* FNM_MATCH */
            }

            int i;
            /* remaining pattern must be all "*"'s else no match */
            for (i = 0; i < pattern.Length; i++)
                if (pattern[i] != '*')
                    break;
            return i >= pattern.Length ? 1 : 0;
        }

        if (string.IsNullOrEmpty(pattern))
        {
            if (string.IsNullOrEmpty(str))
            {
                return 1; /* FNM_MATCH */
            }

            return 0; /* no_match */
        }

        switch (pattern[0])
        {
        // A star first tries to swallow one more character of str while staying in place, and is
        // dropped only if that fails; so *.txt matches a.txt by taking a before the literal .txt.
        case '*':
            if (filter_pattern(substr(str, 1), pattern, flags_nocase) == 0)
                return filter_pattern(str, substr(pattern, 1), flags_nocase);
            return 1; /* we matched this 'star' */
        case '?':
            /* single char match */
            return filter_pattern(substr(str, 1), substr(pattern, 1),
                flags_nocase);
        default:
            /* literal compare */
            if (!string.IsNullOrEmpty(str))
            {
                if ((flags_nocase != 0 && char.ToLower(pattern[0])
                        == char.ToLower(str[0])) ||
                    pattern[0] == str[0])
                    return filter_pattern(substr(str, 1),
                        substr(pattern, 1), flags_nocase);
            }

            return 0; /* no_match */
        }
    }

    public static bool DoesFileExist(string name)
    {
        var fileInfo = new CFileInfo();
        return fileInfo.Find(name) && (!fileInfo.IsDir());
    }

    public static bool DoesDirExist(string name)
    {
        var fileInfo = new CFileInfo();
        return fileInfo.Find(name) && fileInfo.IsDir();
    }

    public static bool DoesFileOrDirExist(string name)
    {
        var fileInfo = new CFileInfo();
        return fileInfo.Find(name);
    }
}
