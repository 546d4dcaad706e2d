/*
 * Draws a page's header or footer as printing bricks. DrawHeader and DrawFooter select the header
 * or footer layout item for the page index. DrawHeaderFooter then builds one transparent, clipping
 * panel over the header/footer area and adds bricks for the left, center and right parts. Each
 * part is split into rich-text parts by one shared PrintingHeaderFooterRichTextCalculator. The
 * part at the calculator's PicturePartIndex becomes a clipped image panel and the others become
 * text bricks. TotalPagesCount is passed into every part's content, so callers set it before
 * drawing.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Printing;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Drawing;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.Print;

namespace CYMENEX.SyvoRia.Printing;

public class HeaderFooterExporter
{
    private readonly SheetExporter sheetExporter;
    private readonly HeaderFooterLayout headerFooterLayout;
    /// <summary>
    /// Created once in the constructor and shared by all parts. AddHeaderFooterBrick reads its
    /// PicturePartIndex after each CreateRichTextContent call.
    /// </summary>
    private readonly PrintingHeaderFooterRichTextCalculator richTextCalculator;

    #region Init

    public HeaderFooterExporter(HeaderFooterLayout headerFooterLayout, SheetExporter sheetExporter, PrintLayoutUnitManager layoutUnitManager)
    {
        this.headerFooterLayout = headerFooterLayout;
        this.sheetExporter = sheetExporter;
        this.richTextCalculator = CreateRichTextCalculator(layoutUnitManager);
    }

    #endregion

    private IConverter Converter { get { return sheetExporter.Converter; } }

    /// <summary>
    /// Left at 0 unless the caller assigns it, and passed unchanged into each part's rich-text
    /// content.
    /// </summary>
    public int TotalPagesCount { get; set; }

    private PrintingHeaderFooterRichTextCalculator CreateRichTextCalculator(PrintLayoutUnitManager layoutUnitManager)
    {
        return new PrintingHeaderFooterRichTextCalculator(sheetExporter.DocumentModel, layoutUnitManager);
    }

    /// <summary>
    /// pageIndex selects the header layout item, while printablePageIndex is what the text content
    /// receives.
    /// </summary>
    public void DrawHeader(int pageIndex, int printablePageIndex, float scaleFactor)
    {
        DrawHeaderFooter(headerFooterLayout.GetActualHeader(pageIndex), printablePageIndex, scaleFactor, true);
    }

    public void DrawFooter(int pageIndex, int printablePageIndex, float scaleFactor)
    {
        DrawHeaderFooter(headerFooterLayout.GetActualFooter(pageIndex), printablePageIndex, scaleFactor, false);
    }

    private void DrawHeaderFooter(HeaderFooterLayoutItem layoutItem, int printablePageIndex, float scaleFactor, bool isHeader)
    {
        // A null layout item, meaning no header or footer for that page, draws nothing.
        if (layoutItem != null)
        {
            // When the header/footer does not scale with the document, text is laid out at scale 1
            // whatever scale the page uses.
            if (!headerFooterLayout.HeaderFooter.ScaleWithDoc)
                scaleFactor = 1;

            RectangleF bounds;
            // In GDI+ mode the panel is widened by 6 on each side and its height is kept. For
            // example, X=50 and width 500 become X=44 and width 512.
            if(sheetExporter.DocumentModel.PrintOptions.RenderMode == SpreadsheetPrintRenderMode.GdiPlus)
                bounds = RectangleF.Inflate(headerFooterLayout.TotalBounds, 6, 0);
            else
                bounds = headerFooterLayout.TotalBounds;
            PanelBrick headerFooterPanel = CreateHeaderFooterPanel(bounds);
            
            // The text layout area comes from the uninflated TotalBounds converted to layout
            // units, so the GDI+ widening affects only the panel, not where text is placed.
            Rectangle dstBounds = sheetExporter.LayoutUnitConverter.DocumentsToLayoutUnits(headerFooterLayout.TotalBounds);

            // Parts are added left, center, right. Empty parts return early inside
            // AddHeaderFooterBrick.
            AddHeaderFooterBrick(headerFooterPanel, dstBounds, layoutItem.Left, printablePageIndex, isHeader, scaleFactor);
            AddHeaderFooterBrick(headerFooterPanel, dstBounds, layoutItem.Center, printablePageIndex, isHeader, scaleFactor);
            AddHeaderFooterBrick(headerFooterPanel, dstBounds, layoutItem.Right, printablePageIndex, isHeader, scaleFactor);

            sheetExporter.DrawBrick(headerFooterPanel);
        }
    }

    private PanelBrick CreateHeaderFooterPanel(RectangleF bounds)
    {
        // The panel clips its children, has no fill and no border. Its bounds go through
        // InitializeVisualBrickWithoutConversion, while child bricks convert their bounds through
        // Converter.
        PanelBrick result = new PanelBrick();
        result.NoClip = false;
        result.BackColor = DXColor.Transparent;
        result.BorderWidth = 0;
        sheetExporter.InitializeVisualBrickWithoutConversion(result, bounds);
        return result;
    }

    private void AddHeaderFooterBrick(PanelBrick headerFooterPanel, Rectangle headerFooterBounds, HeaderFooterLayoutItemPart item, int pageIndex, bool isHeader, float scaleFactor)
    {
        if (item.IsEmpty)
            return;
        // A picture is emitted only when the part has a PictureBox and the loop reaches the
        // calculator's picture part index. Every other part becomes a text brick.
        bool containsImage = item.PictureBox != null;
        Size boundsSize = headerFooterBounds.Size;
        // The content is laid out in a size with no origin, so part bounds are relative to the
        // header/footer panel.
        RichTextContent content = HeaderFooterPrintingUtils.CreateRichTextContent(richTextCalculator, item, boundsSize, pageIndex, TotalPagesCount, isHeader, scaleFactor, headerFooterLayout.HeaderFooter.Sheet);
        List<RichTextPart> parts = content.Parts;
        for (int partIndex = 0; partIndex < parts.Count; partIndex++)
        {
            Brick brick;
            if (containsImage && partIndex == richTextCalculator.PicturePartIndex)
            {
                brick = CreateHeaderFooterImagePanel(item.PictureBox, parts[partIndex].Bounds);
            }
            else
            {
                brick = CreateHeaderFooterTextBrick(parts[partIndex]);
            }
            headerFooterPanel.Bricks.Add(brick);
        }
    }

    private TextBrick CreateHeaderFooterTextBrick(RichTextPart part)
    {
        SpreadsheetHeaderFooterTextBrick result = new SpreadsheetHeaderFooterTextBrick(sheetExporter.LayoutUnitDocumentConverter);
        RectangleF textBounds = Converter.Convert(part.Bounds, 1);
        // The width is replaced with int.MaxValue so the brick never limits the text. Together
        // with NoClip and NoWrap, each part draws on one line from its computed position.
        textBounds = new RectangleF(textBounds.X, textBounds.Y, int.MaxValue, textBounds.Height);
        result.Rect = textBounds;
        result.NoClip = true;
        result.BackColor = Color.Transparent;
        result.Text = part.Text;
        // The part color is mapped through the sheet exporter's text-color rule instead of being
        // used directly.
        result.ForeColor = sheetExporter.GetTextColor(part.Color);
        result.Font = part.FontInfo.DXFont;
        result.StringFormat = new BrickStringFormat(DXStringFormatFlags.NoClip | DXStringFormatFlags.NoWrap | DXStringFormatFlags.FitBlackBox);
        if (part.HasUnderline)
        {
            RectangleF underlineBounds = Converter.Convert(part.UnderlineBounds, 1);
            result.UnderlineSize = underlineBounds.Size;
            // The underline offset is relative to the text rectangle. For example, text at (10,5)
            // and underline at (10,17) give (0,12).
            result.RelOffsetUnderline = new SizeF(underlineBounds.X - textBounds.X, underlineBounds.Y - textBounds.Y);
        }
        return result;
    }

    /// <summary>
    /// The image sits in its own clipping panel at the part's location, sized to ClipSize, so the
    /// picture is cut to that area.
    /// </summary>
    private PanelBrick CreateHeaderFooterImagePanel(HeaderFooterPictureBox pictureBox, RectangleF bounds)
    {
        RectangleF clipBounds = CalculateClipBounds(bounds, pictureBox.ClipSize);

        PanelBrick result = CreateHeaderFooterPanel(Converter.Convert(clipBounds, 1));

        OfficeImageBrick imageBrick = CreateOfficeImageBrick(pictureBox.Picture, pictureBox.ImageBounds, sheetExporter.BlackAndWhite);
        result.Bricks.Add(imageBrick);

        return result;
    }

    /// <summary>
    /// Keeps the part's location and replaces its size with the clip size.
    /// </summary>
    private RectangleF CalculateClipBounds(RectangleF bounds, SizeF clipSize)
    {
        return new RectangleF(bounds.Location, new SizeF(clipSize.Width, clipSize.Height));
    }

    private OfficeImageBrick CreateOfficeImageBrick(HFPicture picture, RectangleF bounds, bool blackAndWhite)
    {
        OfficeImageBrick result = sheetExporter.CreateOfficeImageBrick(bounds, 1);

        DXImage image = picture.Image.DXImage;
        // In black-and-white printing a new grayscale bitmap is made, and DisposeImage is set only
        // then. The brick therefore disposes its own copy but never the picture's shared image.
        DXImage resultImage = blackAndWhite ? GetGrayscaleImage(image, sheetExporter.LayoutUnitConverter) : image;
        result.ImageSource = new ImageSource(resultImage);
        // A picture with a locked aspect ratio zooms to fit; otherwise it is stretched to the
        // bounds.
        result.SizeMode = picture.LockAspectRatio ? ImageSizeMode.ZoomImage : ImageSizeMode.StretchImage;

        result.BackColor = DXColor.Transparent;
        result.DisposeImage = blackAndWhite;

        return result;
    }

    /// <summary>
    /// Draws the original onto a new bitmap of the same size, then builds a second bitmap from it
    /// through a grayscale color matrix. The intermediate bitmap is disposed by the using block,
    /// and the caller owns the returned one.
    /// </summary>
    public static DXBitmap GetGrayscaleImage(DXImage original, DocumentLayoutUnitConverter layoutUnitConverter)
    {
        using (DXBitmap bitmap = ShapeRenderHelper.CreateBitmapCore(original.Size, layoutUnitConverter))
        {
            using (IDXGraphics gr = bitmap.CreateGraphics())
            {
                gr.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height));
            }
            return DXBitmapCreator.CreateFromImage(bitmap, DXColorMatrix.CreateGrayscaleColorMatrix());
        }
    }

}
