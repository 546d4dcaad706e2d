/*
 * Drives a preview handler inside a host window. SetWindow supplies the parent window and area,
 * SetRect changes only the area, DoPreview draws the preview and Unload releases the content.
 * TranslateAccelerator receives the MSG by reference, and its HRESULT tells whether the keystroke
 * was handled.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IPreviewHandler interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("8895b1c6-b41f-4c1c-a562-0d564250836f")]
interface IPreviewHandler
{
    [PreserveSig]
    int SetWindow(
        IntPtr hwnd, ref CYMENEX.Dialogs.Core.Base.Structures.RECT prc
    );

    [PreserveSig]
    int SetRect(
        ref CYMENEX.Dialogs.Core.Base.Structures.RECT prc
    );

    [PreserveSig]
    int DoPreview();

    [PreserveSig]
    int Unload();

    [PreserveSig]
    int SetFocus();

    [PreserveSig]
    int QueryFocus(out IntPtr phwnd);

    [PreserveSig]
    int TranslateAccelerator(ref CYMENEX.Dialogs.Core.Base.Structures.MSG pmsg);
}
