/*
 * Converts column widths measured by the document's view-side calculator into print layout widths
 * by rescaling them with the ratio of the print grid font's widest digit to the view's widest
 * digit. The constructor caches the print digit width in pixels, taken from the default run font
 * in the grid font cache. Each GetLayoutWidth overload asks the view calculator for its width and
 * then converts it.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Layout;

namespace CYMENEX.SyvoRia.TileLayout.Print;

public class ColumnWidthCalculationService : IColumnWidthCalculationService
{
	private readonly float maxDigitWidth;

	public ColumnWidthCalculationService(DocumentModel documentModel, PrintLayoutUnitManager layoutUnitManager)
	{
		DocumentModel = documentModel;
		LayoutUnitManager = layoutUnitManager;
		FontCache fontCache = LayoutUnitManager.GridFontCache;
		RunFontInfo defaultRunFontInfo = DocumentModel.GetDefaultRunFontInfo();
		int fontInfoIndex = defaultRunFontInfo.GetFontInfoIndexCore(DocumentModel, fontCache);
		maxDigitWidth = fontCache[fontInfoIndex].MaxDigitWidth;
	}

	private DocumentModel DocumentModel { get; }

	private ILayoutUnitManager LayoutUnitManager { get; }

	private IColumnWidthCalculationService ViewColumnWidthCalculator
	{
		get
		{
			return DocumentModel.ViewLayoutUnitManager.ColumnWidthCalculator;
		}
	}

	public float MaxDigitWidth =>
		LayoutUnitManager.LayoutUnitConverter.PixelsToLayoutUnitsF(maxDigitWidth, LayoutUnitManager.GridDpi);

	public int GetLayoutWidth(IColumnRange columnRange)
	{
		int viewWidth = ViewColumnWidthCalculator.GetLayoutWidth(columnRange);
		return ViewWidthToPrintingWidth(viewWidth);
	}

	public int GetLayoutWidth(Worksheet sheet, int columnIndex)
	{
		int viewWidth = ViewColumnWidthCalculator.GetLayoutWidth(sheet, columnIndex);
		return ViewWidthToPrintingWidth(viewWidth);
	}

	public int GetLayoutWidth(Worksheet sheet)
	{
		int viewWidth = ViewColumnWidthCalculator.GetLayoutWidth(sheet);
		return ViewWidthToPrintingWidth(viewWidth);
	}

	private int ViewWidthToPrintingWidth(int viewWidth)
	{
		// Example: a view width of 64, a view digit width of 8 and a print digit width of 7 give
		// 64 / 8 * 7 = 56, and adding 0.5 before truncation keeps 56 pixels. That value is then
		// converted to layout units at the grid DPI.
		int pixels = (int)(viewWidth / ViewColumnWidthCalculator.MaxDigitWidth * maxDigitWidth + 0.5f);
		return LayoutUnitManager.LayoutUnitConverter.PixelsToLayoutUnits(pixels, LayoutUnitManager.GridDpi);
	}

	public int ColumnToLayoutWidth(float columnWidth)
	{
		throw new System.InvalidOperationException();
	}
}
