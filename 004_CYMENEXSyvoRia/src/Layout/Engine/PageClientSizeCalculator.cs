/*
 * Computes the printable page area of a worksheet in layout units. The constructor reads the paper
 * kind, orientation, margins and the workbook's two unit converters from the sheet. The paper size
 * for the paper kind, given in twips, is converted to layout units, swapped for landscape, and
 * then reduced by the horizontal and vertical margin totals.
 */
using CYMENEX.Drawing.Printing;
using CYMENEX.Office;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using System.Drawing;

namespace CYMENEX.SyvoRia.Layout.Engine {
	public class PageClientSizeCalculator : IPageClientSizeCalculator {
		readonly DXPaperKind paperKind;
		readonly DocumentLayoutUnitConverter layoutUnitConverter;
		readonly DocumentModelUnitToLayoutUnitConverter toDocumentLayoutUnitConverter;
		readonly ModelPageOrientation orientation;
		readonly Margins margins;
		public PageClientSizeCalculator(Worksheet sheet) {
			PrintSetup printSetup = sheet.PrintSetup;
			this.paperKind = printSetup.PaperKind;
			DocumentModel workbook = sheet.Workbook;
			this.layoutUnitConverter = workbook.LayoutUnitConverter;
			this.orientation = printSetup.Orientation;
			this.margins = sheet.Margins;
			this.toDocumentLayoutUnitConverter = workbook.ToDocumentLayoutUnitConverter;
		}
		public Size CalculatePageClientSize() {
			Size sizeWithoutMargins = CalculatePageSizeWithoutMarginsInLayouts();
			return sizeWithoutMargins;
		}
		Size CalculatePageSizeWithoutMarginsInLayouts() {
			Size sizeInTwips = PaperSizeCalculator.CalculatePaperSize(paperKind);
			Size sizeInLayoutUnits = TwipsToLayoutUnits(sizeInTwips);
			Size result = sizeInLayoutUnits;
			// Landscape swaps the two sides, so a page of 1000 by 1400 layout units becomes 1400
			// by 1000 before margins are taken off.
			if (this.orientation == ModelPageOrientation.Landscape) {
				int width = sizeInLayoutUnits.Width;
				result.Width = sizeInLayoutUnits.Height;
				result.Height = width;
			}
			// Margins go through the model-to-layout converter rather than the twips converter,
			// and each side total is converted as one sum.
			result.Width -= toDocumentLayoutUnitConverter.ToLayoutUnits(margins.Left + margins.Right);
			result.Height -= toDocumentLayoutUnitConverter.ToLayoutUnits(margins.Top + margins.Bottom);
			return result;
		}
		Size TwipsToLayoutUnits(Size sizeInTwips) {
			Size result = new Size(layoutUnitConverter.TwipsToLayoutUnits(sizeInTwips.Width), layoutUnitConverter.TwipsToLayoutUnits(sizeInTwips.Height));
			return result;
		}
	}
}
