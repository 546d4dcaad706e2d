/*
 * COM import with a single Expand method; it takes a wide string and returns the raw HRESULT.
 */
using System;
using System.Runtime.InteropServices;
namespace CYMENEX.XtraEditors.TextEditController
{
    [ComImport]
    [Guid("77a130b0-94fd-11d0-a544-00c04fd7d062")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IACList
    {
        [PreserveSig]
        int Expand([MarshalAs(UnmanagedType.LPWStr)] string pszExpand);
    }
}
