/*
 * Represents one known folder and exposes its id, category, path, PIDL, folder type and
 * definition. Each method returns its HRESULT as the int result, so an out value is only
 * meaningful after a success code.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IKnownFolder interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3AA7AF7E-9B36-420c-A8E3-F77D4674A488")]
interface IKnownFolder
{
    [PreserveSig]
    int GetId(out Guid pkfid);

    [PreserveSig]
    int GetCategory(out CYMENEX.Dialogs.Core.Base.Enums.KF_CATEGORY pCategory);

    /// <summary>
    /// riid selects the interface returned in ppv as a raw pointer, which the caller must convert
    /// and release.
    /// </summary>
    [PreserveSig]
    int GetShellItem(CYMENEX.Dialogs.Core.Base.Enums.KNOWN_FOLDER_FLAG dwFlags, ref Guid riid, out IntPtr ppv);

    [PreserveSig]
    int GetPath(CYMENEX.Dialogs.Core.Base.Enums.KNOWN_FOLDER_FLAG dwFlags, [MarshalAs(UnmanagedType.LPWStr)] out string ppszPath);

    [PreserveSig]
    int SetPath(CYMENEX.Dialogs.Core.Base.Enums.KNOWN_FOLDER_FLAG dwFlags, string pszPath);

    /// <summary>
    /// The PIDL comes back as a raw pointer that the marshaler does not free, so the caller owns
    /// that memory.
    /// </summary>
    [PreserveSig]
    int GetIDList(CYMENEX.Dialogs.Core.Base.Enums.KNOWN_FOLDER_FLAG dwFlags, out IntPtr ppidl);

    [PreserveSig]
    int GetFolderType(out Guid pftid);

    [PreserveSig]
    int GetRedirectionCapabilities(out CYMENEX.Dialogs.Core.Base.Enums.KF_REDIRECTION_CAPABILITIES pCapabilities);

    [PreserveSig]
    int GetFolderDefinition(out CYMENEX.Dialogs.Core.Base.Structures.KNOWNFOLDER_DEFINITION pKFD);
}
