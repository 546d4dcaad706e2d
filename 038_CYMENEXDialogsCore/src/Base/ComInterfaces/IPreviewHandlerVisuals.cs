/*
 * Passes the host's colors and font to a preview handler. Colors are COLORREF values laid out as
 * 0x00BBGGRR, so pure red is 0x000000FF.
 */
using System.Runtime.InteropServices;

namespace CYMENEX.Dialogs.Core.Base.ComInterfaces;

/// <summary>
///   IPreviewHandlerVisuals interface.
/// </summary>
[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("196bf9a5-b346-4ef0-aa1e-5dcdb76768b1")]
interface IPreviewHandlerVisuals
{
    [PreserveSig]
    int SetBackgroundColor(uint color);

    [PreserveSig]
    int SetFont(ref LOGFONTW plf);

    [PreserveSig]
    int SetTextColor(uint color);
}
