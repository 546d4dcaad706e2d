/*
 * Cdecl delegate form of SetCoderProperties; both arrays cross as native arrays alongside
 * numProps.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressSetCoderProperties_SetCoderProperties(
         IntPtr compressSetCoderProperties,
        uint[] propIDs,
        U2M_PROPVARIANT[] props,
        uint numProps
    );
}
