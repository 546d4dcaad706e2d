namespace P7ZipSharp;

/// <summary>
/// Helpers for converting between .NET bool and the integer truth encodings used by Windows-style
/// interfaces.
/// </summary>
public static class Defs
{
    public static bool LRESULTToBool(int v) => v != 0;
    public static bool BOOLToBool(int v) => v != 0;
    public static int BoolToBOOL(bool v) => v ? 1 : 0;
    /// <summary>
    /// VARIANT_BOOL encodes true as -1 (all bits set), not 1.
    /// </summary>
    public static short BoolToVARIANT_BOOL(bool v) => (short)(v ? -1 : 0);
    public static bool VARIANT_BOOLToBool(short v) => v != 0;
    public static int BoolToInt(bool v) => v ? 1 : 0;
    public static bool IntToBool(int v) => v != 0;
}
