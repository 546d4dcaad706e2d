/*
 * COM import of IACList2, which adds getting and setting of an integer option flag to Expand.
 */
using System;
using System.Runtime.InteropServices;
namespace CYMENEX.XtraEditors.TextEditController
{
    [ComImport]
    [Guid("470141a0-5186-11d2-bbb6-0060977b464c")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IACList2
    {
        /// <summary>
        /// Expand is declared again first so that the interop method slots follow the base
        /// interface's order.
        /// </summary>
        [PreserveSig]
        int Expand([MarshalAs(UnmanagedType.LPWStr)] string pszExpand);
        [PreserveSig]
        int SetOptions(int dwFlag);
        [PreserveSig]
        int GetOptions(ref int pdwFlag);
    }
}
