/*
 * COM import of the shell image list interface as an IUnknown-based vtable. PreserveSig returns
 * each HRESULT as the int result instead of throwing.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Pdf.Interop
{
    /// <summary>
    /// The Guid must match the native interface for the cast from a COM object to succeed.
    /// </summary>
    [ComImport]
    [Guid("46EB5926-582E-4017-9FDF-E8998DAA0950")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IImageList
    {
        /// <summary>
        /// Only GetIcon declares parameters; the other entries hold vtable positions, so they must
        /// stay in this order for GetIcon to map to the correct slot.
        /// </summary>
        [PreserveSig]
        int Add();

        [PreserveSig]
        int ReplaceIcon();

        [PreserveSig]
        int SetOverlayImage();

        [PreserveSig]
        int Replace();

        [PreserveSig]
        int AddMasked();

        [PreserveSig]
        int Draw();

        [PreserveSig]
        int Remove();

        /// <summary>
        /// Gets the icon for image index i with the given flags; the handle comes back through
        /// picon and the int is the HRESULT.
        /// </summary>
        [PreserveSig]
        int GetIcon(int i, int flags, ref IntPtr picon);

        [PreserveSig]
        int GetImageInfo();

        [PreserveSig]
        int Copy();

        [PreserveSig]
        int Merge();

        [PreserveSig]
        int Clone();

        [PreserveSig]
        int GetImageRect();

        [PreserveSig]
        int GetIconSize();

        [PreserveSig]
        int SetIconSize();

        [PreserveSig]
        int GetImageCount();

        [PreserveSig]
        int SetImageCount();

        [PreserveSig]
        int SetBkColor();

        [PreserveSig]
        int GetBkColor();

        [PreserveSig]
        int BeginDrag();

        [PreserveSig]
        int EndDrag();

        [PreserveSig]
        int DragEnter();

        [PreserveSig]
        int DragLeave();

        [PreserveSig]
        int DragMove();

        [PreserveSig]
        int SetDragCursorImage();

        [PreserveSig]
        int DragShowNolock();

        [PreserveSig]
        int GetDragImage();

        [PreserveSig]
        int GetItemFlags();

        [PreserveSig]
        int GetOverlayImage();
    }
}
