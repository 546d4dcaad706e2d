/*
 * COM import that attaches autocomplete to an edit window and turns it on or off.
 */
using System;
using System.Runtime.InteropServices;
namespace CYMENEX.XtraEditors.TextEditController
{
    [ComImport]
    [Guid("00bb2762-6a77-11d0-a535-00c04fd7d062")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAutoComplete
    {
        /// <summary>
        /// Takes the edit window handle, the string source, a registry path and a quick-complete
        /// format, and returns the raw HRESULT.
        /// </summary>
        [PreserveSig]
        int Init(IntPtr hwndEdit, IEnumString punkACL, [MarshalAs(UnmanagedType.LPWStr)] string pwszRegKeyPath, [MarshalAs(UnmanagedType.LPWStr)] string pwszQuickComplete);
        /// <summary>
        /// Enable has no PreserveSig, so a failing HRESULT comes back as a thrown COMException.
        /// </summary>
        void Enable([In] bool fEnable);
    }
}
