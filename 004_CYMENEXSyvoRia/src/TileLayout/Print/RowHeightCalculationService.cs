/*
 * Computes printed row heights from font metrics. The constructor turns the Normal cell style font
 * into a default layout height and takes the matching default model height. ModelToLayout then
 * scales any model height by the ratio of these two values.
 */
using System;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout.Print;

public class RowHeightCalculationService : RowHeightCalculationServiceBase
{
	public RowHeightCalculationService(DocumentModel documentModel, PrintLayoutUnitManager layoutUnitManager)
		: base(documentModel)
	{
		// LayoutUnitManager is assigned before the font height is calculated, because the override
		// below reads its grid border size.
		LayoutUnitManager = layoutUnitManager;
		RunFontInfo normalFontInfo = DocumentModel.StyleSheet.CellStyles.Normal.FormatInfo.FontInfo;
		RowHeightInfo rowHeightInfo = CalculateFontHeight(normalFontInfo);
		DefaultLayoutHeight = rowHeightInfo.RowHeight;
		// The pixel height is converted to layout units at the grid DPI and then truncated.
		DefaultLayoutHeight = (int)LayoutUnitManager.LayoutUnitConverter.PixelsToLayoutUnitsF(DefaultLayoutHeight, LayoutUnitManager.GridDpi);
		DefaultModelHeight = DocumentModel.RowHeightCalculator.NormalStyleModelHeight.GetHeightNoBorders(DocumentModel);
	}

	internal int DefaultLayoutHeight { get; }
	private int DefaultModelHeight { get; }

	protected override ILayoutUnitManager LayoutUnitManager { get; }

	public override int ModelToLayout(int model)
	{
		// Example: a default layout height of 20, a default model height of 200 and a model value
		// of 300 give 6000 / 200 = 30; halves round away from zero.
		return (int)Math.Round((double)(DefaultLayoutHeight * model) / DefaultModelHeight, MidpointRounding.AwayFromZero);
	}

	protected override RowHeightInfo CalculateFontHeight(FontHeightMetrics metrics)
	{
		int gridBorderSize = LayoutUnitManager.GridBorderSize;
		int extraLeading = 0;
		if (metrics.Descent >= metrics.InternalLeading + metrics.ExternalLeading)
		{
			extraLeading += metrics.InternalLeading;
			if (metrics.Descent >= metrics.InternalLeading)
			{
				int gridBorderQuarter = gridBorderSize / 4;
				extraLeading += metrics.Descent + metrics.ExternalLeading + (metrics.Descent == 0 ? gridBorderQuarter : 0) + (metrics.InternalLeading == 0 ? gridBorderQuarter : 0);    // The additional fictive lines
			}
			else
				extraLeading *= 2;
		}
		else
		{
			extraLeading = Math.Max(extraLeading, metrics.Descent + Math.Max(0, (int)Math.Ceiling((double)metrics.ExternalLeading / 2) - gridBorderSize));
			if (metrics.Descent > metrics.InternalLeading && metrics.Descent <= metrics.ExternalLeading)
			{
				extraLeading = Math.Max(extraLeading, metrics.Descent + metrics.InternalLeading / 2 - (metrics.InternalLeading % 2 != 0 ? 0 : metrics.ExternalLeading % 2));
				extraLeading = Math.Max(extraLeading, metrics.InternalLeading + Math.Max(0, (metrics.ExternalLeading / 2) - gridBorderSize));
			}
			else
			{
				extraLeading = Math.Max(extraLeading, metrics.InternalLeading + metrics.ExternalLeading / 2);
				extraLeading = Math.Max(extraLeading, gridBorderSize);
			}
			extraLeading *= 2;
		}
		// Example with Ascent 12, Descent 3, InternalLeading 2, ExternalLeading 0 and a border of
		// 1: the first branch gives 2 and then adds 3, because a quarter border truncates to 0.
		// Extra leading is therefore 5, the baseline is 12 - 2 + 2 = 12, and the height is 12 + 1
		// + 2 + 1 = 16.
		int baselineY = metrics.Ascent - metrics.InternalLeading + (extraLeading / 2);
		int height = baselineY + gridBorderSize + extraLeading / 2 + extraLeading % 2;
		return new RowHeightInfo(height);
	}
}
