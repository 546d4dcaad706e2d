/*
 * Draws text, glyph runs, images and page links into a PDF export document and tags the drawn
 * content with accessibility structure. Each text or glyph call first sets the fill color from the
 * brush, plus a stroking pen when the font info asks for one. It then issues commands through the
 * inherited command constructor inside PerformIsolatedAction. The pair
 * BeginExistedExtendedAccessibleObject and EndExistedExtendedAccessibleObject swaps the current
 * logical structure element and restores it afterwards. They must be called as matched,
 * non-overlapping pairs, because only one previous element is saved.
 */
using System.Drawing;
using System.IO;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.XtraPrinting.Accessibility;
using CYMENEX.Pdf;
using CYMENEX.Pdf.ContentGeneration;
using CYMENEX.Pdf.Native;
using CYMENEX.Printing.Core.NativePdfExport;
namespace CYMENEX.IxriVik.Native {
	public class PdfRichGraphics : PdfGraphicsAccessibleImplementation {
		/// <summary>
		/// Every text-drawing overload passes this mode in its line formatter options, so all text
		/// drawn here shares one kerning setting.
		/// </summary>
		const DXKerningMode kerningMode = DXKerningMode.MoveShapeFormattingOutsideCharCell;
		const string DefaultName = "Document";
		/// <summary>
		/// Holds the entry that was current before BeginExistedExtendedAccessibleObject, for
		/// EndExistedExtendedAccessibleObject to restore.
		/// </summary>
		PdfLogicalStructureElement currentLogicalEntry;
		public PdfRichGraphics(PdfExportDocument document)
			: base(document, System.Threading.Thread.CurrentThread.CurrentCulture, DefaultName) {
		}
		public void DrawString(string text, Font font, DXSolidBrush brush, float x, float y, PdfGraphicsTextOrigin textOrigin) {
			PerformIsolatedAction(() => {
				// Resolves the GDI font into export font info from its size in points and its
				// style decorations, then draws the same way as the next overload.
				PdfExportFontInfo fontInfo = ExportDocument.GetFontInfo(new PdfExportGdiPlatformFontProvider(font), 
					font.SizeInPoints, font.Style.GetDecorations());
				SetTextColor(fontInfo, brush);
				CommandConstructor.DrawString(text, fontInfo, new System.Drawing.PointF(x, y), DXStringFormat.CreateGenericTypographic(), 
					textOrigin,  new DXLineFormatterOptions(kerningMode));
			});
		}
		public void DrawString(string text, PdfExportFontInfo fontInfo, DXSolidBrush textForeBrush, float x, float y, 
			PdfGraphicsTextOrigin textOrigin) {
			PerformIsolatedAction(() => {
				SetTextColor(fontInfo, textForeBrush);
				CommandConstructor.DrawString(text, fontInfo, new System.Drawing.PointF(x, y), 
					DXStringFormat.CreateGenericTypographic(), textOrigin, new DXLineFormatterOptions(kerningMode));
			});
		}
		/// <summary>
		/// Unlike the point overloads, this one takes its layout rectangle and string format from
		/// the caller and passes no text origin.
		/// </summary>
		public void DrawString(string text, PdfExportFontInfo fontInfo, DXSolidBrush textForeBrush, System.Drawing.RectangleF bounds, 
			DXStringFormat stringFormat) {
			PerformIsolatedAction(() => {
				SetTextColor(fontInfo, textForeBrush);
				CommandConstructor.DrawString(text, fontInfo, bounds, stringFormat, new DXLineFormatterOptions(kerningMode));
			});
		}
		public void DrawImage(Stream stream, Rectangle bounds) {
			// ValidateConstructor runs before and outside the isolated action. The stream is then
			// added to the export document as an image and drawn into bounds as an XObject.
			ValidateConstructor();
			PerformIsolatedAction(() => CommandConstructor.DrawXObject(ExportDocument.AddImage(stream), bounds));
		}
		public void SetLink(System.Drawing.RectangleF bounds, string destinationName) {
			// The bounds go through the command constructor's transform before the link is added,
			// so callers pass them in the same coordinates they use for drawing.
			ExportDocument.AddLinkToPage(CommandConstructor.TransformRectangle(bounds), destinationName);
		}
		public bool DrawGlyphRun(IPdfGlyphRun glyphRun, PdfExportFontInfo fontInfo, DXSolidBrush textForeBrush, float x, float y) {
			PdfGraphicsCommandConstructor commandConstructor = CommandConstructor;
			// Any exception thrown while setting the color or drawing is caught, and false is
			// returned instead, so the caller learns of the failure only through the return value.
			try {
				PerformIsolatedAction(() => {
					SetTextColor(fontInfo, textForeBrush);
					commandConstructor.DrawGlyphRun(glyphRun, fontInfo, new System.Drawing.PointF(x, y));
				});
				return true;
			} catch {
				return false;
			}
		}
		public bool DrawGlyphRun(IPdfGlyphRun glyphRun, Font font, DXSolidBrush textForeBrush, float x, float y) {
			// Font info is resolved before the guarded overload is called, so an exception here
			// propagates instead of producing false.
			PdfExportFontInfo fontInfo = ExportDocument.GetFontInfo(new PdfExportGdiPlatformFontProvider(font), font.SizeInPoints, font.Style.GetDecorations());
			return DrawGlyphRun(glyphRun, fontInfo, textForeBrush, x, y);
		}
		void SetTextColor(PdfExportFontInfo fontInfo, DXSolidBrush brush) {
			PdfGraphicsCommandConstructor commandConstructor = CommandConstructor;
			// The color is copied into a new solid brush. The pen is set only when the font info
			// asks for a stroking color, with the font's line size as its width.
			commandConstructor.SetBrush(new DXSolidBrush(brush.Color));
			if(fontInfo.ShouldSetStrokingColor)
				commandConstructor.SetUnscaledPen(brush.Color, fontInfo.FontLineSize);
		}
		 internal void BeginExtendedAccessibleObject(IExtendedAccessibleObject accessibleObject) {
			base.BeginAccessibleObject(accessibleObject);
			// For any role other than figure, graphic, region or table, the object records the
			// entry that is current after the base begin call.
			if (accessibleObject.AccessibleRole != AccessibleRole.Figure && accessibleObject.AccessibleRole != AccessibleRole.Graphic &&
				accessibleObject.AccessibleRole != AccessibleRole.Region && accessibleObject.AccessibleRole != AccessibleRole.Table)
				accessibleObject.LogicalStructureElement = CurrentLogicalEntry;
		}
		internal void BeginExistedExtendedAccessibleObject(IExtendedAccessibleObject accessibleObject) {
			// Saves the current entry, then makes the object's stored element current while its
			// marked content is open.
			currentLogicalEntry = CurrentLogicalEntry;
			CurrentLogicalEntry = accessibleObject.LogicalStructureElement;
			base.BeginMarkedContentWithLink(accessibleObject, accessibleObject.LogicalStructureElement);
		}
		internal void EndExistedExtendedAccessibleObject(IExtendedAccessibleObject accessibleObject) {
			base.EndMarkedContentWithLink(accessibleObject);
			// Restores the entry saved by the matching begin call. Without this, later content
			// would stay under this object's element.
			CurrentLogicalEntry = currentLogicalEntry;
		}
	}
}
