/*
 * Mirrors a native record field by field, so field order and types fix its memory layout; only the
 * italic angle and underline values are exposed.
 */
namespace CYMENEX.Drawing.Internal.Fonts.Interop;

internal struct TT_Postscript
{
    private readonly FT_Fixed FormatType;
    private readonly FT_Fixed italicAngle;
    public float ItalicAngle => italicAngle.GetValue();
	public short underlinePosition;
    public short underlineThickness;
    private readonly FT_ULong isFixedPitch;
    private readonly FT_ULong minMemType42;
    private readonly FT_ULong maxMemType42;
    private readonly FT_ULong minMemType1;
    private readonly FT_ULong maxMemType1;
}
