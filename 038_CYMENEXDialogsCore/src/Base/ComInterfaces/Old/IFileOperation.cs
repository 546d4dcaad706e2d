/*
 * Declares the shell file-operation interface. A caller sets flags, the owner window and an
 * optional progress sink, then queues rename, move, copy, delete or create requests. It runs the
 * whole queue with PerformOperations and afterwards checks GetAnyOperationsAborted. CoClass lets
 * `new IFileOperation()` create a FileOperation object, and every method returns its HRESULT
 * instead of throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.Base.Enums;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces.Old
{
    [ComImport]
    [Guid("947aab5f-0a5c-4c13-b4d6-4bf7836fc9f8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [CoClass(typeof(FileOperation))]
    internal interface IFileOperation
    {
        /// <summary>
        /// The returned cookie is the handle that Unadvise takes to detach this sink.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Advise(IFileOperationProgressSink pfops, out uint pdwCookie);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Unadvise(uint dwCookie);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetOperationFlags(FOF dwOperationFlags);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetProgressMessage([MarshalAs(UnmanagedType.LPWStr)] string pszMessage);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetProgressDialog(IntPtr popd);


        /// <summary>
        /// Takes a native property change array; ApplyPropertiesToItem or ApplyPropertiesToItems
        /// then queues it for specific items.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetProperties(IntPtr pproparray);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetOwnerWindow(IntPtr hwndOwner);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ApplyPropertiesToItem(IShellItem psiItem);


        /// <summary>
        /// The IntPtr item parameters here and below carry a raw COM pointer to a set of items, not
        /// a managed object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ApplyPropertiesToItems(IntPtr punkItems);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RenameItem(IShellItem psiItem, [MarshalAs(UnmanagedType.LPWStr)] string pszNewName,
            IFileOperationProgressSink pfopsItem);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RenameItems(IntPtr pUnkItems, [MarshalAs(UnmanagedType.LPWStr)] string pszNewName);


        /// <summary>
        /// Only queues the move; nothing changes on disk until PerformOperations runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int MoveItem(IShellItem psiItem, IShellItem psiDestinationFolder,
            [MarshalAs(UnmanagedType.LPWStr)] string pszNewName, IFileOperationProgressSink pfopsItem);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int MoveItems(IntPtr punkItems, IShellItem psiDestinationFolder);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CopyItem(IShellItem psiItem, IShellItem psiDestinationFolder,
            [MarshalAs(UnmanagedType.LPWStr)] string pszCopyName, IFileOperationProgressSink pfopsItem);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CopyItems(IntPtr punkItems, IShellItem psiDestinationFolder);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int DeleteItem(IShellItem psiItem, IFileOperationProgressSink pfopsItem);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int DeleteItems(IntPtr punkItems);


        /// <summary>
        /// dwFileAttributes decides whether a file or a folder is queued, and pszTemplateName names
        /// a template for the new file's content.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int NewItem(IShellItem psiDestinationFolder, System.IO.FileAttributes dwFileAttributes,
            [MarshalAs(UnmanagedType.LPWStr)] string pszName, [MarshalAs(UnmanagedType.LPWStr)] string pszTemplateName,
            IFileOperationProgressSink pfopsItem);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int PerformOperations();


        /// <summary>
        /// Meaningful after PerformOperations; it is true when part of the queue was cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetAnyOperationsAborted(out bool pfAnyOperationsAborted);
    }
}
