using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Undocumented
{
    /// <summary>
    /// Member order defines the vtable layout and must not change. Output strings are passed as
    /// writable buffers.
    /// </summary>
    [ComImport,
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
     Guid("88DF9332-6ADB-4604-8218-508673EF7F8A")]
    internal interface IAddressBarParser
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ ParseFromOutsideSource(string pcszUrlIn, int /* DWORD */ dwParseFlags);

        /// <summary>
        /// pszUrlOut receives the text written by the callee. cchUrlOutSize gives the buffer length
        /// in characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ GetUrl([MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszUrlOut, int /* DWORD */ cchUrlOutSize);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ SetUrl(string pcszUrlIn, int /* DWORD */ dwGenType);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ GetDisplayName([MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszUrlOut, int /* DWORD */ cchUrlOutSize);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ GetPidl(out IntPtr pidl);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ SetPidl(IntPtr pidl);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ SetPidlAndArgs(IntPtr pidl, string args);

        /// <summary>
        /// This returns a string instead of an HRESULT, so failures cannot be seen through a result
        /// code here.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        string GetArgs();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ AddPath(IntPtr idList);

        /// <summary>
        /// Declared void, so no status comes back from this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetCancelObject(IntPtr ptr);

        /// <summary>
        /// Parsing runs asynchronously. GetParseResult reports the outcome afterwards, and
        /// SetRequestID and GetRequestID tag each request.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ StartAsyncPathParse(IntPtr hwnd, string pcszUrlIn, int /* DWORD */ dwParseFlags,
            IntPtr ptr);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ GetParseResult();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ SetRequestID(int /* DWORD */ id);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ GetRequestID(out int /* DWORD */ id);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ SetNavFlags(int /* DWORD */ a, int /* DWORD */ b);

        /// <summary>
        /// flags is 64 bits wide even though SetNavFlags takes two 32-bit values.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ GetNavFlags(out long flags);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ Execute(IntPtr ptr, ref int /* DWORD* */ arg1, int /* DWORD */ arg2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ SetCurrentWorkingDir(IntPtr pidl);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetMessageBoxParent(IntPtr hwnd);

        /// <summary>
        /// Fetches the current ID list without building one from the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ GetPidlNoGenerate(out IntPtr pidl);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int /* HRESULT */ GetStandardParsingFlags(
            bool flags);
    }
}
