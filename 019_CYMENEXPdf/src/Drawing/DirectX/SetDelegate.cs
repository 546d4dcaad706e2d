/*
 * Stdcall function-pointer signature passing an object pointer and a sized data buffer, returning
 * an int.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Pdf.Drawing.DirectX
{
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate int SetDelegate(IntPtr thisPtr, IntPtr dataPtr, int dataSize);
}
