/*
 * IUnknown-based COM import for a custom MRU list: it is initialized with a registry key and a
 * maximum count, and entries are added as wide strings.
 */
using System;
using System.Runtime.InteropServices;
namespace CYMENEX.XtraEditors.TextEditController
{
    [ComImport]
    [Guid("f729fc5e-8769-4f3e-bdb2-d7b50fd2275b")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IACLCustomMRU
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of throwing, so callers must check it.
        /// </summary>
        [PreserveSig]
        int Initialize([MarshalAs(UnmanagedType.LPWStr)] string pwszMRURegKey, int dwMax);
        [PreserveSig]
        int AddMRUString([MarshalAs(UnmanagedType.LPWStr)] string pwszEntry);
    }
}
