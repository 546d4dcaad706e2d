/*
 * Computes the print layout of a chartsheet. It returns false, leaving the layout's header/footer
 * and drawing box unset, when the page's client area has no positive width or height. Otherwise it
 * stores the page info, builds headers and footers at scale 1, and builds a drawing box for the
 * chart object.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Charts;

namespace CYMENEX.SyvoRia.TileLayout.Print
{
	public class ChartsheetLayoutCalculator : ChartsheetLayoutBaseCalculator<ChartsheetLayout> {

		public ChartsheetLayoutCalculator(ChartsheetLayout layout) : base(layout){ }
		public bool Calculate() {
			PageInfoCalculator infoCalculator = new PageInfoCalculator(Chartsheet);
			PageInfo newInfo = infoCalculator.Calculate();
			if (newInfo.ClientBounds.Width <= 0 || newInfo.ClientBounds.Height <= 0)
				return false;
			Layout.PageInfo = newInfo;
			var printBehaviour = new PrintingLayoutCalculatorBehaviour(Chartsheet);
			HeaderFooterCalculator headerFooterCalc = new HeaderFooterCalculator(Chartsheet, 1f, new SubstituteFontBuilder(Chartsheet.Workbook, printBehaviour.UseFontSubstitution));
			Layout.HeaderFooter = headerFooterCalc.CalculateHeaderFooter(infoCalculator, Layout.PageInfo);
			// The box uses the client size at origin (0,0), so drawing coordinates are relative to
			// the client area rather than to the page.
			Rectangle clientBounds = new Rectangle(new Point(), Layout.PageInfo.ClientBounds.Size);
			Layout.DrawingBox = new DrawingBoxFactory().Create(Chartsheet.InnerDrawingObject, clientBounds);
			return true;
		}
	}
}
