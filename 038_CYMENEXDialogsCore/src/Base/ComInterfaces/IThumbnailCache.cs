/*
 * Declares the shell thumbnail cache interface. CoClass lets `new IThumbnailCache()` create a
 * LocalThumbnailCache object, and HRESULTs are returned rather than thrown.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Structures;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces
{
    [ComImport]
    [Guid("F676C15D-596A-4ce2-8234-33996F445DB1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [CoClass(typeof(LocalThumbnailCache))]
    internal interface IThumbnailCache
    {
        /// <summary>
        /// Besides the bitmap, this returns cache flags and an ID that GetThumbnailByID accepts
        /// later to fetch the same thumbnail again.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetThumbnail(IShellItem pShellItem, uint cxyRequestedThumbSize, WTS_FLAGS flags, out ISharedBitmap ppvThumb, out WTS_CACHEFLAGS pOutFlags, out WTS_THUMBNAILID ThumbnailID);


        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetThumbnailByID(WTS_THUMBNAILID thumbnailID, uint cxyRequestedThumbSize, out ISharedBitmap ppvThumb, out WTS_CACHEFLAGS pOutFlags);
    }
}
