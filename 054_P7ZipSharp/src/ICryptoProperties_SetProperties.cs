/*
 * Cdecl delegate forms of SetKey and SetInitVector; each byte array marshals as a native array
 * next to an explicit size.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICryptoProperties_SetKey(
        IntPtr cryptoProperties,
        byte[] data,
        uint size
        );
    /// <summary>
    /// Same shape as the key setter, used for the init vector.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICryptoProperties_SetInitVector(
        IntPtr cryptoProperties,
        byte[] data,
        uint size
        );
}
