/*
 * Converts a section's page size and margins from document-model units into layout-unit rectangles
 * whose origin is the page's top-left corner. CalculatePageBounds returns the whole page.
 * CalculatePageClientBounds reads the margins and passes them to the Core method, which converts
 * each value and then takes the right and bottom margins off the page size.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class PageBoundsCalculator {
		readonly DocumentModelUnitToLayoutUnitConverter unitConverter;
		public PageBoundsCalculator(DocumentModelUnitToLayoutUnitConverter unitConverter) {
			Guard.ArgumentNotNull(unitConverter, "unitConverter");
			this.unitConverter = unitConverter;
		}
		public DocumentModelUnitToLayoutUnitConverter UnitConverter { get { return unitConverter; } }
		protected internal virtual Rectangle CalculatePageBounds(Section section) {
			SectionPage sectionPage = section.Page;
			int pageWidth = unitConverter.ToLayoutUnits(sectionPage.Width);
			int pageHeight = unitConverter.ToLayoutUnits(sectionPage.Height);
			return new Rectangle(0, 0, pageWidth, pageHeight);
		}
		protected internal virtual Rectangle CalculatePageClientBounds(Section section) {
			SectionPage page = section.Page;
			SectionMargins margins = section.Margins;
			int left = margins.GetActualLeft();
			int top = margins.GetActualTop();
			int right = margins.GetActualRight();
			// Math.Abs is applied to the top and bottom margins, so a negative value counts by its
			// magnitude; the left and right margins are passed as GetActual returns them.
			return CalculatePageClientBoundsCore(page.Width, page.Height, left, Math.Abs(top), right, Math.Abs(margins.Bottom));
		}
		/// <summary>
		/// Each value is converted on its own before any subtraction, so each one is rounded
		/// separately.
		/// </summary>
		protected internal virtual Rectangle CalculatePageClientBoundsCore(int pageWidth, int pageHeight, int marginLeft, int marginTop, int marginRight, int marginBottom) {
			int width = UnitConverter.ToLayoutUnits(pageWidth);
			int height = UnitConverter.ToLayoutUnits(pageHeight);
			int left = UnitConverter.ToLayoutUnits(marginLeft);
			int top = UnitConverter.ToLayoutUnits(marginTop);
			int right = UnitConverter.ToLayoutUnits(marginRight);
			int bottom = UnitConverter.ToLayoutUnits(marginBottom);
			// For example, width 1000 with left 100 and right 50 gives X 100 and Width 850.
			return Rectangle.FromLTRB(left, top, width - right, height - bottom);
		}
	}
}
