/*
 * Binds to a Direct2D geometry realization, exposing only GetFactory at slot 3, with its native
 * void signature kept by PreserveSig.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("a16907d7-bc02-4801-99e8-8cf7f485f774"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1GeometryRealization
    {
        [PreserveSig]
        void GetFactory([Out] out ID2D1Factory factory);
    }
}
