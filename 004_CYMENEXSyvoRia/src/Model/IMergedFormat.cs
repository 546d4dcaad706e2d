/*
 * Read-only view of a format split into merged number-format, font, border and fill parts.
 */
namespace CYMENEX.SyvoRia.Model {
	#region IMergedFormat
	public interface IMergedFormat {
		MergedFormatStringInfo FormatString { get; }
		MergedFontInfo Font { get; }
		MergedBorderInfo Border { get; }
		MergedFillInfo Fill { get; }
	}
	#endregion
}
