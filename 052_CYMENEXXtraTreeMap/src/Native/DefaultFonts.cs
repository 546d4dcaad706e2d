/*
 * Holds shared Tahoma fonts at 8.25, 12 and 14 points, plus a bold 8.25, each created once as a
 * static readonly field.
 */
using CYMENEX.Drawing;

namespace CYMENEX.XtraTreeMap.Native;

public static class DefaultFonts
{
    public static readonly string FontName = "Tahoma";
    public static readonly DXFont Tahoma8 = new DXFont("Tahoma", 8.25f);
    public static readonly DXFont Tahoma12 = new DXFont("Tahoma", 12f);
    public static readonly DXFont Tahoma14 = new DXFont("Tahoma", 14f);
    public static readonly DXFont Tahoma8Bold = new DXFont("Tahoma", 8.25f, DXFontStyle.Bold);
}
