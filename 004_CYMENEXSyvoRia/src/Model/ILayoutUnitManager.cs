/*
 * Gathers, behind one read-only contract, what a layout needs for measuring: resolution, border
 * sizes, font caches, layout-unit converters, and row height and column width calculators. The
 * Grid-prefixed DPI, border size and font cache form a separate set beside the plain BorderSize
 * and FontCache.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ILayoutUnitManager
	public interface ILayoutUnitManager {
		float GridDpi { get; }
		int GridBorderSize { get; }
		CYMENEX.Office.Drawing.FontCache GridFontCache { get; }
		int BorderSize { get; }
		CYMENEX.Office.DocumentLayoutUnit LayoutUnit { get; }
		CYMENEX.Office.Layout.DocumentLayoutUnitConverter LayoutUnitConverter { get; }
		CYMENEX.Office.DocumentModelUnitToLayoutUnitConverter ToDocumentLayoutUnitConverter { get; }
		CYMENEX.Office.Drawing.FontCache FontCache { get; }
		TileLayout.IRowHeightCalculationService RowHeightCalculator { get; }
		TileLayout.IColumnWidthCalculationService ColumnWidthCalculator { get; }
	}
	#endregion
}
