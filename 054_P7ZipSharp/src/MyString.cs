namespace P7ZipSharp;

/// <summary>
/// Path and ASCII string helpers. The path separator is always '/' because paths use the POSIX
/// convention.
/// </summary>
public static class MyString
{
    public const char CHAR_PATH_SEPARATOR = '/';
    public const char WCHAR_PATH_SEPARATOR = '/';
    public const char FCHAR_PATH_SEPARATOR = '/';
    public const string STRING_PATH_SEPARATOR = "/";
    public const string WSTRING_PATH_SEPARATOR = "/";
    public const string FSTRING_PATH_SEPARATOR = "/";
    public const char FCHAR_ANY_MASK = '*';
    public const string FSTRING_ANY_MASK = "*";

    /// <summary>
    /// Only 'A'-'Z' are lowered. Other characters, including non-ASCII letters, pass through
    /// unchanged.
    /// </summary>
    public static string MakeLower_Ascii(this string unicode)
    {
        var chars = unicode.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            var c = chars[i];
            if (c is >= 'A' and <= 'Z')
                chars[i] = (char)(c + 32);
        }

        return new string(chars);
    }

    /// <summary>
    /// ASCII letters are handled by arithmetic. Characters from 0x7B to 0x7F are returned
    /// unchanged, and only characters above 0x7F go through culture-aware char.ToUpper.
    /// </summary>
    public static char MyCharUpper(char c)
    {
        if (c < 'a')
            return c;
        if (c <= 'z')
            return (char)(c - 0x20);
        if (c <= 0x7f)
            return c;
        return char.ToUpper(c);
    }

    public static char MyCharLower_Ascii(char c)
    {
        if (c >= 'A' && c <= 'Z')
            return (char)(c + 0x20);
        return c;
    }

    public static bool IsPathSepar(char c) => c == CHAR_PATH_SEPARATOR;

    public static void Add_PathSepar(ref string s) => s += STRING_PATH_SEPARATOR;

    public static string fs2us(string s) => StringConvert.MultiByteToUnicodeString(s);
    public static string us2fs(string s) => StringConvert.UnicodeStringToMultiByte(s);

    /// <summary>
    /// asciiVal is left untouched if bstrVal holds any NUL or any character at or above 0x80.
    /// </summary>
    public static void SetFromWStr_if_Ascii(ref string asciiVal, string bstrVal)
    {
        foreach (var c in bstrVal.ToCharArray())
            if (c == 0 || c >= 0x80)
                return;

        asciiVal = bstrVal;
    }

    /// <summary>
    /// This is an ordinal comparison. Nothing restricts either argument to ASCII.
    /// </summary>
    public static bool StringsAreEqual_Ascii(string u, string a) => u.Equals(a);

    public static bool StringsAreEqualNoCase_Ascii(string s1, string s2) =>
        s1.Equals(s2, System.StringComparison.InvariantCultureIgnoreCase);

    public static bool IsString1PrefixedByString2(string s1, string s2) => s1.StartsWith(s2);

    public static bool IsString1PrefixedByString2_NoCase(string s1, string s2) =>
        s1.StartsWith(s2, System.StringComparison.InvariantCultureIgnoreCase);

    public static int ReverseFind_PathSepar(string s) => s.LastIndexOf(CHAR_PATH_SEPARATOR);

    /// <summary>
    /// Throws if len is negative or greater than s.Length.
    /// </summary>
    public static string SetFrom(string s, int len) => s[..len];
}
