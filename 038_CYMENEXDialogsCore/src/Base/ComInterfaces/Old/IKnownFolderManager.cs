/*
 * Declares the manager that looks up known folders by ID, CSIDL, canonical name, path or ID list,
 * and that registers, unregisters or redirects them. CoClass lets `new IKnownFolderManager()`
 * create a KnownFolderManager, and HRESULTs are returned as integers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Structures;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    [ComImport]
    [Guid("8BE2D872-86AA-4d47-B776-32CCA40C7018")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [CoClass(typeof(KnownFolderManager))]
    internal interface IKnownFolderManager
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int FolderIdFromCsidl(int nCsidl, out Guid pfid);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int FolderIdToCsidl(ref Guid rfid, out int pnCsidl);


        /// <summary>
        /// pCount gives the length of the returned ID array, as set by SizeParamIndex = 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetFolderIds([Out][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] out Guid[] ppKFId, out uint pCount);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetFolder(ref Guid rfid, out IKnownFolder ppkf);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetFolderByName(string pszCanonicalName, [Out] out IKnownFolder ppkf);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RegisterFolder(ref Guid rfid, KNOWNFOLDER_DEFINITION pKFD);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int UnregisterFolder(ref Guid rfid);


        /// <summary>
        /// mode chooses between an exact path match and the nearest known-folder ancestor of the
        /// path.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int FindFolderFromPath(string pszPath, FFFP_MODE mode, [Out] out IKnownFolder ppkf);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int FindFolderFromIDList(IntPtr pidl, out IKnownFolder ppkf);


        /// <summary>
        /// cFolders counts the folder IDs in pExclusion, and ppszError receives a message text when
        /// the redirect fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Redirect(ref Guid rfid, System.IntPtr hwnd, KF_REDIRECT_FLAGS flags, string pszTargetPath, uint cFolders, ref Guid pExclusion,
            [Out][MarshalAs(UnmanagedType.LPWStr)] out string ppszError);
    }
}
