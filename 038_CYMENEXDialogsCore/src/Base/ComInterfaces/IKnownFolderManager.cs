/*
 * Serves as the entry point to the known-folder system. It maps CSIDL numbers to folder ids, lists
 * all registered ids, and finds a folder by id, canonical name, path or PIDL. It also registers,
 * unregisters and redirects folders. The CoClass attribute lets C# create the manager with new
 * IKnownFolderManager().
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IKnownFolderManager interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("8BE2D872-86AA-4d47-B776-32CCA40C7018"), CoClass(typeof(KnownFolderManager))]
interface IKnownFolderManager
{
    [PreserveSig]
    int FolderIdFromCsidl(int nCsidl, out Guid pfid);

    [PreserveSig]
    int FolderIdToCsidl(ref Guid rfid, out int pnCsidl);

    /// <summary>
    /// SizeParamIndex = 1 tells the marshaler that pCount holds the array length. For example, when
    /// pCount is 3, three Guids are copied into ppKFId.
    /// </summary>
    [PreserveSig]
    int GetFolderIds(
        [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
        out Guid[] ppKFId,
        out uint pCount);

    [PreserveSig]
    int GetFolder(ref Guid rfid, out IKnownFolder ppkf);

    [PreserveSig]
    int GetFolderByName(string pszCanonicalName, out IKnownFolder ppkf);

    [PreserveSig]
    int RegisterFolder(
        ref Guid rfid,
        CYMENEX.Dialogs.Core.Base.Structures.KNOWNFOLDER_DEFINITION pKFD);

    [PreserveSig]
    int UnregisterFolder(ref Guid rfid);

    [PreserveSig]
    int FindFolderFromPath(
        string pszPath,
        CYMENEX.Dialogs.Core.Base.Enums.FFFP_MODE mode,
        out IKnownFolder ppkf);

    [PreserveSig]
    int FindFolderFromIDList(
        IntPtr pidl,
        out IKnownFolder ppkf);

    [PreserveSig]
    int Redirect(
        ref Guid rfid,
        IntPtr hwnd,
        CYMENEX.Dialogs.Core.Base.Enums.KF_REDIRECT_FLAGS flags,
        string pszTargetPath,
        uint cFolders,
        ref Guid pExclusion,
        [MarshalAs(UnmanagedType.LPWStr)] out string ppszError);
}
