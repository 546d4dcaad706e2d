/*
 * Declares the COM interface that hosts a folder view in a parent window. The CoClass attribute
 * lets C# code write new IFolderViewHost() to create the FolderViewHost object.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IFolderViewHost interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("1ea58f02-d55a-411d-b09e-9e65ac21605b"), CoClass(typeof(FolderViewHost))]
interface IFolderViewHost
{
    [PreserveSig]
    int Initialize(
        IntPtr hwndParent,
        System.Runtime.InteropServices.ComTypes.IDataObject pdo,
        ref CYMENEX.Dialogs.Core.Base.Structures.RECT prc);
}
