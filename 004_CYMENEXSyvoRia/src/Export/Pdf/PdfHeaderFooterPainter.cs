/*
 * Draws a sheet's page header and footer onto PDF graphics. Each of the left, center and right
 * parts is turned into rich-text parts by the calculator. Each part is then drawn as a string,
 * with an optional underline, or as the header or footer picture. The drawing is wrapped in an
 * accessible object tagged "Header" or "Footer". The graphics origin is moved to the header/footer
 * bounds while drawing and the previous transform is restored afterwards. TotalPagesCount,
 * ScaleFactor and BlackAndWhiteMode should be set before drawing, since they feed the page-count
 * fields, the text scaling and the colors.
 */
namespace CYMENEX.SyvoRia.Export.Pdf {
	using System.Collections.Generic;
	using System.Drawing;
	using CYMENEX.Office.Drawing;
	using CYMENEX.Office.Layout;
	using CYMENEX.SyvoRia.Layout;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Printing;
	using CYMENEX.SyvoRia.TileLayout.Print;
	using CYMENEX.XtraPrinting.Accessibility;
	using CYMENEX.Printing.Core.NativePdfExport;
	using CYMENEX.Drawing;
	using CYMENEX.Drawing.Internal;
	public class PdfHeaderFooterPainter{
		readonly PdfSpreadsheetGraphics graphics;
		readonly HeaderFooterLayout layout;
		readonly Rectangle totalBounds;
		readonly PrintingHeaderFooterRichTextCalculator richTextCalculator;
		readonly DocumentLayoutUnitConverter layoutUnitConverter;
		readonly DXStringFormat stringFormat;
		public float ScaleFactor { get; set; } = 1f;
		public PdfHeaderFooterPainter(PdfSpreadsheetGraphics graphics, HeaderFooterLayout layout, DocumentLayoutUnitConverter layoutUnitConverter, PrintLayoutUnitManager layoutUnitManager) {
			this.graphics = graphics;
			this.layout = layout;
			this.richTextCalculator = CreateRichTextCalculator(layoutUnitManager);
			this.layoutUnitConverter = layoutUnitConverter;
			// Converted once from document units to layout units; every part is laid out within
			// this size.
			this.totalBounds = layoutUnitConverter.DocumentsToLayoutUnits(layout.TotalBounds);
			this.stringFormat = CreateStringFormat();
		}
		#region Properties
		public int TotalPagesCount { get; set; }
		public bool BlackAndWhiteMode { get; set; }
		#endregion
		#region Painting
		DXStringFormat CreateStringFormat() {
			DXStringFormat result = DXStringFormat.Create(DXStringFormatPrototypeKind.Default);
			// No clipping and no wrapping, because the rich-text calculator has already given each
			// part its own bounds.
			result.FormatFlags = DXStringFormatFlags.NoClip | DXStringFormatFlags.NoWrap | DXStringFormatFlags.FitBlackBox;
			return result;
		}
		PrintingHeaderFooterRichTextCalculator CreateRichTextCalculator(PrintLayoutUnitManager layoutUnitManager) {
			return new PrintingHeaderFooterRichTextCalculator(layout.HeaderFooter.DocumentModel, layoutUnitManager);
		}
		/// <summary>
		/// pageIndex selects which header variant applies, while printablePageIndex is the number
		/// passed on for page fields.
		/// </summary>
		public void DrawHeader(int pageIndex, int printablePageIndex) {
		   CYMENEX.XtraPrinting.Accessibility.AccessibleObject ao = new CYMENEX.XtraPrinting.Accessibility.AccessibleObject(CYMENEX.XtraPrinting.Accessibility.AccessibleRole.Cell, "Header", null);
			((PdfGraphicsImplementation)graphics).BeginAccessibleObject(ao);
			Draw(layout.GetActualHeader(pageIndex), printablePageIndex, true);
			((PdfGraphicsImplementation)graphics).EndAccessibleObject(ao);
		}
		public void DrawFooter(int pageIndex, int printablePageIndex) {
						CYMENEX.XtraPrinting.Accessibility.AccessibleObject ao = new CYMENEX.XtraPrinting.Accessibility.AccessibleObject(CYMENEX.XtraPrinting.Accessibility.AccessibleRole.Cell, "Footer", null);
			((PdfGraphicsImplementation)graphics).BeginAccessibleObject(ao);
			Draw(layout.GetActualFooter(pageIndex), printablePageIndex, false);
			((PdfGraphicsImplementation)graphics).EndAccessibleObject(ao);
		}
		void Draw(HeaderFooterLayoutItem layoutItem, int printablePageIndex, bool isHeader) {
			// With no item nothing is drawn, but the accessible object is still opened and closed
			// by the caller.
			if (layoutItem == null)
				return;
			// The transform is saved so that it can be rebuilt exactly by ResetTransform followed
			// by MultiplyTransform in the finally block.
			DXMatrix matrix = ((PdfGraphicsImplementation)graphics).Transform;
			try {
				((PdfGraphicsImplementation)graphics).TranslateTransform(totalBounds.Location.X, totalBounds.Location.Y, DXMatrixOrder.Append);
				// All three parts receive the same full bounds; placement within them comes from
				// the rich-text content.
				DrawItem(this.totalBounds, layoutItem.Left, printablePageIndex, isHeader);
				DrawItem(this.totalBounds, layoutItem.Center, printablePageIndex, isHeader);
				DrawItem(this.totalBounds, layoutItem.Right, printablePageIndex, isHeader);
			}
			finally {
				((PdfGraphicsImplementation)graphics).ResetTransform();
				((PdfGraphicsImplementation)graphics).MultiplyTransform(matrix, DXMatrixOrder.Append);
			}
		}
		void DrawItem(Rectangle bounds, HeaderFooterLayoutItemPart item, int pageIndex, bool isHeader) {
			if (item.IsEmpty)
				return;
			bool containsPicture = item.PictureBox != null;
			RichTextContent richTextCache = HeaderFooterPrintingUtils.CreateRichTextContent(richTextCalculator, item, bounds.Size, pageIndex, TotalPagesCount, isHeader, ScaleFactor, layout.HeaderFooter.Sheet);
			List<RichTextPart> parts = richTextCache.Parts;
			for (int i = 0; i < parts.Count; i++) {
				RichTextPart part = parts[i];
				// The part whose index equals the calculator's PicturePartIndex is replaced by the
				// picture, drawn in that part's bounds.
				if (containsPicture && i == richTextCalculator.PicturePartIndex) {
					DXImage imageDXImage = item.PictureBox.Picture.Image.DXImage;
					DXImage grayscaleDXImage = BlackAndWhiteMode ? HeaderFooterExporter.GetGrayscaleImage(imageDXImage, layoutUnitConverter) : imageDXImage;
					((PdfGraphicsImplementation)graphics).DrawImage(grayscaleDXImage, part.Bounds);
					// Only the grayscale copy is disposed; the original image still belongs to the
					// picture box.
					if(BlackAndWhiteMode)
						grayscaleDXImage.Dispose();
				}
				else {
					// The same color is used for the text and its underline rectangle.
					Color beforeFillColor = PdfExportTextUtils.GetTextColor(part.Color, BlackAndWhiteMode);
					graphics.DrawString(part.Text, part.FontInfo, beforeFillColor, part.Bounds, stringFormat);
					if (part.HasUnderline)
						graphics.FillRectangle(beforeFillColor, part.UnderlineBounds);
				}
			}
		}
		#endregion
	}
}
