/*
 * Declares the Direct2D layer resource that a render target pushes with PushLayer; besides the
 * factory slot it exposes only the layer's size.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("2cd9069b-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1Layer
    {
        [PreserveSig]
        void GetFactory([Out] out ID2D1Factory factory);
        D2D_SIZE_F GetSize();
    }
}
