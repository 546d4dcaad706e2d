/*
 * Declares the known-folder interface that exposes one folder's ID, category, path, ID list,
 * folder type, redirection capabilities and definition, with HRESULT integers as results.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Structures;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    [ComImport]
    [Guid("3AA7AF7E-9B36-420c-A8E3-F77D4674A488")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IKnownFolder
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetId(out Guid pkfid);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetCategory(out KF_CATEGORY pCategory);


        /// <summary>
        /// Returns a raw pointer for the interface named by riid, which the caller must Release.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetShellItem(KNOWN_FOLDER_FLAG dwFlags, ref Guid riid, out IntPtr ppv);


        /// <summary>
        /// The marshaller turns the native wide string into a managed string and frees the native
        /// buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPath(KNOWN_FOLDER_FLAG dwFlags, [Out, MarshalAs(UnmanagedType.LPWStr)] out string ppszPath);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetPath(KNOWN_FOLDER_FLAG dwFlags, string pszPath);


        /// <summary>
        /// The returned ID list belongs to the caller, who frees it with CoTaskMemFree.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetIDList(KNOWN_FOLDER_FLAG dwFlags, out IntPtr ppidl);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetFolderType(out Guid pftid);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetRedirectionCapabilities(out KF_REDIRECTION_CAPABILITIES pCapabilities);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetFolderDefinition(out KNOWNFOLDER_DEFINITION pKFD);
    }
}
