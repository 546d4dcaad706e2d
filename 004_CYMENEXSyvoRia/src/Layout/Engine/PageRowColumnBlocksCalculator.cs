/*
 * Works out page size and the printable client rectangle of a worksheet in layout units. The base
 * calculator takes the paper size in twips for the print setup's paper kind, converts it and swaps
 * the sides for landscape, then starts the client area at the left and top margins and shrinks it
 * by the margins on each axis. The design variant uses page bounds given at construction with no
 * margins, so the client area is the whole page at the origin.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;
using CYMENEX.Office.Layout;
using CYMENEX.Office.PieceTable;

namespace CYMENEX.SyvoRia.Layout.Engine {
	#region PageDimensionsCalculatorBase
	public class PageDimensionsCalculatorBase {
		readonly Worksheet sheet;
		public PageDimensionsCalculatorBase(Worksheet sheet) {
			CYMENEX.Utils.Guard.ArgumentNotNull(sheet, "sheet");
			this.sheet = sheet;
		}
		public Rectangle CalculatePageClientBounds(Size actualPageSize) {
			Point clientOrigin = CalculateClientOrigin();
			Size clientSize = CalculateClientSize(actualPageSize);
			return new Rectangle(clientOrigin, clientSize);
		}
		public virtual Size CalculateActualPageSize() {
			PrintSetup printSetup = sheet.PrintSetup;
			Size result = CYMENEX.Office.Utils.PaperSizeCalculator.CalculatePaperSize(printSetup.PaperKind);
			CYMENEX.Office.Layout.DocumentLayoutUnitConverter unitConverter = sheet.Workbook.LayoutUnitConverter;
			result = new Size(unitConverter.TwipsToLayoutUnits(result.Width), unitConverter.TwipsToLayoutUnits(result.Height));
			if (printSetup.Orientation == ModelPageOrientation.Landscape) {
				int rememberSize = result.Width;
				result.Width = result.Height;
				result.Height = rememberSize;
			}
			return result;
		}
		protected virtual Point CalculateClientOrigin() {
			Margins margins = sheet.Margins;
			DocumentModelUnitToLayoutUnitConverter converter = sheet.Workbook.ToDocumentLayoutUnitConverter;
			return new Point(converter.ToLayoutUnits(margins.Left), converter.ToLayoutUnits(margins.Top));
		}
		protected virtual Size CalculateClientSize(Size size) {
			Margins margins = sheet.Margins;
			DocumentModelUnitToLayoutUnitConverter converter = sheet.Workbook.ToDocumentLayoutUnitConverter;
			// The left and right margins are summed in model units and converted as one value,
			// likewise top and bottom.
			size.Width -= converter.ToLayoutUnits(margins.Left + margins.Right);
			size.Height -= converter.ToLayoutUnits(margins.Top + margins.Bottom);
			return size;
		}
	}
	#endregion
	#region DesignPageDimensionsCalculator
	public class DesignPageDimensionsCalculator : PageDimensionsCalculatorBase {
		Rectangle pageBounds;
		public DesignPageDimensionsCalculator(Worksheet sheet, Rectangle pageBounds)
			: base(sheet) {
			this.pageBounds = pageBounds;
		}
		protected override Point CalculateClientOrigin() {
			return Point.Empty;
		}
		/// <summary>
		/// The paper kind and orientation are not consulted; only the size of the stored bounds
		/// counts.
		/// </summary>
		public override Size CalculateActualPageSize() {
			return pageBounds.Size;
		}
		protected override Size CalculateClientSize(Size size) {
			return size;
		}
	}
	#endregion
}
