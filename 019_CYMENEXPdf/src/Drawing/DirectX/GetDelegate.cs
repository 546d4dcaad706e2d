/*
 * Stdcall function-pointer signature: it takes an object pointer, a data buffer and its size, and
 * returns an int plus an out size.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Pdf.Drawing.DirectX
{
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate int GetDelegate(
        IntPtr thisPtr,
        IntPtr dataPtr,
        int dataSize,
        out int actualSize);
}
