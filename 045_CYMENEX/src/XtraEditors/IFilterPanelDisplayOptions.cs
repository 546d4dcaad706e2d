/*
 * Read-only filter panel display options, including glyph use for operator types.
 */
namespace CYMENEX.XtraEditors {
	public interface IFilterPanelDisplayOptions {
		bool Statefull { get; }
		bool UseGlyphsForGroupOperatorType { get; }
		bool UseGlyphsForBinaryOperatorType { get; }
		bool Compact { get; }
	}
}
