/*
 * Prints one page by resetting the GDI+ surface, placing the page origin from the calculator's
 * rectangle, offset and print scale, then handing drawing to the native renderer.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Pdf.Drawing.Rendering;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing.Printing;

/// <summary>
/// Represents a page of the PDF print document using native renderer.
/// </summary>
public class PdfNativePrintDocumentPage : PdfPrintDocumentPage
{
    private readonly PdfGDIDocumentRenderer renderer;

    public PdfNativePrintDocumentPage(PdfGDIDocumentRenderer renderer, PdfPageState pageState,
        PdfPrintDocumentCalculator calculator)
        : base(pageState, calculator)
    {
        this.renderer = renderer;
    }

    public override void DrawPage(Graphics graphics)
    {
        // Pixels, an identity transform and a white background keep earlier graphics state from
        // shifting or showing through the page.
        graphics.PageUnit = GraphicsUnit.Pixel;
        graphics.ResetTransform();
        graphics.Clear(Color.White);
        var c = Calculator;
        var rect = c.Rectangle;
        var offset = c.GetOffset(rect);
        var scale = c.PrintScale;
        // The rectangle corner is divided by the scale before the offset is added, so Left 50,
        // scale 2 and offset X 10 give 35.
        var o = new PointF(offset.X + rect.Left / scale, offset.Y + rect.Top / scale);
        var info = new PdfPagePrintingInfo(scale, PdfRenderMode.Print, PageState, o)
        {
            RenderStickyNotes = c.PrinterSettings.PrintStickyNotes
        };
        renderer.RenderPageContentDirect(info, o, graphics, Rectangle.Empty);
    }
}
