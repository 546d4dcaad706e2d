namespace P7ZipSharp;

public static class StdAfx
{
    public const uint ERROR_NEGATIVE_SEEK = 0x10009D;
    public const uint FACILITY_WIN32 = 7;
    public const HRESULT CLASS_E_CLASSNOTAVAILABLE = (HRESULT)0x80040111;

    /// <summary>
    /// Zero maps to S_OK. Any other code keeps its low 16 bits, with facility 7 and the failure bit
    /// set. Example: 28 becomes 0x8007001C.
    /// </summary>
    public static HRESULT HRESULT_FROM_WIN32(uint x) =>
        x <= 0 ? (HRESULT)x : (HRESULT)(x & 0xFFFF | FACILITY_WIN32 << 16 | 0x80000000);
}
