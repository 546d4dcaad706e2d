/*
 * Marshaled form of the extended command-invocation block used to run a shell context menu
 * command. Each text field has both an ANSI copy and a wide copy, and the fMask value tells the
 * callee which of the optional fields to read.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.Structures
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct CMINVOKECOMMANDINFOEX
    {
        /// <summary>
        /// The caller must set this to Marshal.SizeOf of this struct before the call, because the
        /// callee checks it to see which fields exist.
        /// </summary>
        public uint cbSize;
        public Enums.CMIC fMask;
        public IntPtr hwnd;
        /// <summary>
        /// This is an IntPtr and not a string because it can hold either a pointer to a verb string
        /// or a small integer command offset.
        /// </summary>
        public IntPtr lpVerb;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpParameters;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpDirectory;
        public int nShow;
        public uint dwHotKey;
        public IntPtr hIcon;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpTitle;
        /// <summary>
        /// This is the wide-character counterpart of lpVerb and takes the same two forms.
        /// </summary>
        public IntPtr lpVerbW;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpParametersW;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpDirectoryW;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpTitleW;
        public POINT ptInvoke;
    }
}
