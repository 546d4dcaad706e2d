/*
 * Cdecl delegate form of WriteCoderProperties: object pointer followed by the output stream.
 */
using System.Runtime.InteropServices;
using System;

namespace P7ZipSharp
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate HRESULT ICompressWriteCoderProperties_WriteCoderProperties(IntPtr compressWriteCoderProperties, IntPtr outStream);
}
