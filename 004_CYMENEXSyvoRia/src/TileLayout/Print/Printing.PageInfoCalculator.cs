/*
 * Derives page geometry from a sheet's print setup. Paper size is converted to layout units from a
 * standard paper kind or custom dimensions and swapped for landscape. The heading size is added
 * when headings print, and the client bounds are what remains inside the margins.
 * CalculateHeaderFooterBounds repeats the size work in document layout units and returns the
 * header/footer rectangle relative to the client origin.
 */
using System;
using System.Drawing;
using System.Linq;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Drawing.Printing;
using CYMENEX.Office;
using CYMENEX.SyvoRia.PrintLayoutEngine;

namespace CYMENEX.SyvoRia.TileLayout.Print
{
	public class PageInfoCalculator
	{
		readonly InternalSheetBase sheet;
		public PageInfoCalculator(InternalSheetBase sheet)
		{
			this.sheet = sheet;
		}


		DocumentModel DocumentModel { get { return sheet.Workbook; } }
		SheetPropertiesBase Properties { get { return sheet.Properties; } }
		Margins Margins { get { return Properties.Margins; } }
		PrintSetupBase PrintSetup { get { return Properties.PrintSetup; } }

		public PageInfo Calculate()
		{
			// A lastRow of -1 yields an empty heading size.
			return this.Calculate(-1);
		}
		public PageInfo Calculate(int lastRow)
		{
			// Custom paper passes height before width, matching that overload's parameter order.
			Size size = (this.PrintSetup.PaperKind == DXPaperKind.Custom) ? CalculatePageSize(PrintSetup.PaperHeight, this.PrintSetup.PaperWidth, DocumentModel.ToDocumentLayoutUnitConverter) : CalculatePageSize(this.PrintSetup.PaperKind, this.DocumentModel.LayoutUnitConverter);
			Size pageHeadingSize = GetHeaderSize(lastRow);
			Rectangle pageClientBounds = CalculatePageBounds(size, this.Margins.Top, this.Margins.Bottom, this.Margins.Left, this.Margins.Right);
			return new PageInfo(size, pageHeadingSize, pageClientBounds);
		}
		public Size GetHeaderSize(int lastRow) {
			Worksheet currentSheet = sheet as Worksheet;
			// Headings are sized only for a Worksheet with PrintHeadings on and a lastRow of zero
			// or more.
			if (currentSheet == null || !currentSheet.PrintSetup.PrintHeadings || lastRow < 0)
				return Size.Empty;
			DocumentLayoutUnitConverter converter = DocumentModel.LayoutUnitConverter;
			int width = converter.PixelsToLayoutUnits(DocumentModel.ViewOptions.RowHeaderWidth, converter.ScreenDpiX);
			if (width <= 0) {
				// If no header width is configured, the width comes from the digits of the last
				// row number plus one, at least 3, times the max digit width. For lastRow 999,
				// log10(1000) = 3 gives 4 digits, so 5 widths.
				int indexLength = (int)Math.Log10(lastRow + 1) + 1;
				width = (int)(DocumentModel.MaxDigitWidth * Math.Max(indexLength + 1, 3));
			}
			int height;
			// The print layout manager is re-enabled in finally even if the height calculation
			// throws.
			try {
				if (DocumentModel.CompatibilityOptions.EnhancedRowHeight) {
					IRowHeightCalculationService rowHeightCalculationService = DocumentModel.GetService<IRowHeightCalculationService>();
					DocumentModel.DisablePrintLayoutManager();
					height = rowHeightCalculationService.GetHeadingsLayoutHeight();
				}
				else {
					IColumnWidthCalculationService columnWidthCalculationService = DocumentModel.GetService<IColumnWidthCalculationService>();
					DocumentModel.DisablePrintLayoutManager();
					height = columnWidthCalculationService.CalculateDefaultRowHeight(currentSheet);
				}
			}
			finally {
				DocumentModel.EnablePrintLayoutManager();
			}
			return new Size(width, height);
		}
		Size CalculatePageSize(DXPaperKind paperKind, DocumentLayoutUnitConverter layoutUnitConverter)
		{
			Size pageSize = PaperSizeCalculator.CalculatePaperSize(paperKind);
			pageSize = new Size(layoutUnitConverter.TwipsToLayoutUnits(pageSize.Width), layoutUnitConverter.TwipsToLayoutUnits(pageSize.Height));
			pageSize = ApplyOrientation(pageSize, this.PrintSetup.Orientation);
			return pageSize;
		}
		Size CalculatePageSize(float paperHeight, float paperWidth, DocumentModelUnitToLayoutUnitConverter toDocumentLayoutUnitConverter)
		{
			Size pageSize = new Size((int)Math.Round(toDocumentLayoutUnitConverter.ToLayoutUnits(paperWidth), MidpointRounding.AwayFromZero), (int)Math.Round(toDocumentLayoutUnitConverter.ToLayoutUnits(paperHeight), MidpointRounding.AwayFromZero));
			pageSize = ApplyOrientation(pageSize, PrintSetup.Orientation);
			return pageSize;
		}
		Size ApplyOrientation(Size size, ModelPageOrientation orientation) {
			if (orientation == ModelPageOrientation.Landscape) {
				int value = size.Width;
				size.Width = size.Height;
				size.Height = value;
			}
			return size;
		}
		Rectangle CalculatePageBounds(Size pageSize, int marginTop, int marginBottom, int marginLeft, int marginRight) {
			return this.CalculatePageBounds(pageSize, marginTop, marginBottom, marginLeft, marginRight, DocumentModel.ToDocumentLayoutUnitConverter);
		}
		Rectangle CalculatePageBounds(Size pageSize, int marginTop, int marginBottom, int marginLeft, int marginRight,
			DocumentModelUnitToLayoutUnitConverter toDocumentLayoutUnitConverter) {
			int left = toDocumentLayoutUnitConverter.ToLayoutUnits(marginLeft);
			int top = toDocumentLayoutUnitConverter.ToLayoutUnits(marginTop);
			// Each axis subtracts the converted sum of both margins, so rounding happens once per
			// axis rather than once per margin.
			int horizontalMargin = toDocumentLayoutUnitConverter.ToLayoutUnits(marginLeft + marginRight);
			int verticalMargin = toDocumentLayoutUnitConverter.ToLayoutUnits(marginTop + marginBottom);
			int width = pageSize.Width - horizontalMargin;
			int height = pageSize.Height - verticalMargin;
			return new Rectangle(left, top, width, height);
		}
		/// <summary>
		/// When layout units differ from document units, the page size is recomputed in document
		/// units to match margins converted the same way. B4 is looked up as B4Envelope for this
		/// size. In document-unit layouts, only that case recomputes the size.
		/// </summary>
		public Rectangle CalculateHeaderFooterBounds(PageInfo pageInfo, bool alignWithMargins) {
			Size pageSize = pageInfo.Size;
			DXPaperKind paperKind = PrintSetup.PaperKind;
			if (paperKind == DXPaperKind.B4)
				paperKind = DXPaperKind.B4Envelope;
			DocumentModelUnitToLayoutUnitConverter toDocumentLayoutUnitConverter;
			if (DocumentModel.LayoutUnit != DocumentLayoutUnit.Document) {
				toDocumentLayoutUnitConverter = DocumentModel.UnitConverter.CreateConverterToLayoutUnits(DocumentLayoutUnit.Document);
				if (this.PrintSetup.PaperKind == DXPaperKind.Custom)
					pageSize = CalculatePageSize(this.PrintSetup.PaperHeight, this.PrintSetup.PaperWidth, toDocumentLayoutUnitConverter);
				else {
					DocumentLayoutUnitConverter layoutUnitConverter = DocumentLayoutUnitConverter.Create(DocumentLayoutUnit.Document, DocumentModel.ScreenDpi);
					pageSize = CalculatePageSize(paperKind, layoutUnitConverter);
				}
			} else {
				toDocumentLayoutUnitConverter = DocumentModel.ToDocumentLayoutUnitConverter;
				if (paperKind == DXPaperKind.B4Envelope)
					pageSize = CalculatePageSize(paperKind, DocumentModel.LayoutUnitConverter);
			}
			Rectangle result = CalculateHeaderFooterBoundsCore(pageSize, alignWithMargins, Margins, toDocumentLayoutUnitConverter);
			// Shifts from page coordinates to coordinates relative to the client area's top-left
			// corner.
			result.Offset(-toDocumentLayoutUnitConverter.ToLayoutUnits(Margins.Left), -toDocumentLayoutUnitConverter.ToLayoutUnits(Margins.Top));
			return result;
		}
		/// <summary>
		/// Top and bottom use the header and footer margins. The sides use the sheet's side
		/// margins, or the default margin item's Top value on both sides when not aligned with
		/// margins.
		/// </summary>
		Rectangle CalculateHeaderFooterBoundsCore(Size pageSize, bool alignWithMargins, Margins margins,
			DocumentModelUnitToLayoutUnitConverter toDocumentLayoutUnitConverter) {
			if (alignWithMargins)
				return CalculatePageBounds(pageSize, margins.Header, margins.Footer, margins.Left, margins.Right,
					toDocumentLayoutUnitConverter);
			int defaultHorizontalMargin = DocumentModel.Cache.MarginInfoCache.DefaultItem.Top;
			return CalculatePageBounds(pageSize, margins.Header, margins.Footer, defaultHorizontalMargin,
				defaultHorizontalMargin, toDocumentLayoutUnitConverter);
		}
	}
}
