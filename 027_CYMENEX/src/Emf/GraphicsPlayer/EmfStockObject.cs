/*
 * Lists the stock-object identifiers, each with the high bit 0x80000000 set, counting up from the
 * white brush.
 */
namespace CYMENEX.Emf.GraphicsPlayer {

    internal enum EmfStockObject : uint {
        WHITE_BRUSH = 0x80000000,
        LTGRAY_BRUSH,
        GRAY_BRUSH,
        DKGRAY_BRUSH,
        BLACK_BRUSH,
        NULL_BRUSH,
        WHITE_PEN,
        BLACK_PEN,
        NULL_PEN,
        /// <summary>
        /// Numbering restarts at offset 10, so offset 9 has no name here.
        /// </summary>
        OEM_FIXED_FONT = 0x80000000 + 10,
        ANSI_FIXED_FONT,
        ANSI_VAR_FONT,
        SYSTEM_FONT,
        DEVICE_DEFAULT_FONT,
        DEFAULT_PALETTE,
        SYSTEM_FIXED_FONT,
        DEFAULT_GUI_FONT,
        DC_BRUSH,
        DC_PEN
    }

}
