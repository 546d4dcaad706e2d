/*
 * Declares the bare Direct2D image interface, whose only slot after IUnknown is GetFactory; the
 * image brush takes and returns this type.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("65019f75-8da2-497c-b32c-dfa34e48ede6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1Image
    {
        [PreserveSig]
        void GetFactory([Out] out ID2D1Factory factory);
    }
}
