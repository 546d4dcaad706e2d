namespace P7ZipSharp;

/// <summary>
/// Code-page conversions are identity mappings. .NET strings are already Unicode, and the code-page
/// argument is ignored.
/// </summary>
public static class StringConvert
{
    /// <summary>
    /// Always 0, the same value as CP_ACP.
    /// </summary>
    private static int GetCurrentCodePage() => 0;

    public static string MultiByteToUnicodeString(string srcString) =>
        MultiByteToUnicodeString(srcString, GetCurrentCodePage());

    public static string MultiByteToUnicodeString(string srcString, int codePage) => srcString;

    public static string UnicodeStringToMultiByte(string srcString) =>
        UnicodeStringToMultiByte(srcString, GetCurrentCodePage());

    public static string UnicodeStringToMultiByte(string srcString, int codePage) => srcString;

    public static string GetUnicodeString(string ansiString) => GetUnicodeString(ansiString, GetCurrentCodePage());

    public static string GetUnicodeString(string ansiString, int codePage) =>
        MultiByteToUnicodeString(ansiString, codePage);

    public static void MultiByteToUnicodeString2(out string dest, string srcString, int codePage) =>
        dest = MultiByteToUnicodeString(srcString, codePage);

    public static void UnicodeStringToMultiByte2(out string dest, string srcString, int codePage) =>
        dest = UnicodeStringToMultiByte(srcString, codePage);
}
