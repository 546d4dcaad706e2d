/*
 * Adapts the PDF accessible graphics base to the spreadsheet export interfaces. Brushes and pens
 * come from one primitives cache that is disposed together with the graphics. Drawing, measuring
 * and wrapping text all turn a FontInfo into PDF font info, copy the caller's string format into
 * one shared typographic format, and run inside PerformIsolatedAction. UnitConverter translates
 * layout units to points for measuring and wrapping. For tagged output the overridden Begin hooks
 * build a logical structure tree: a "Workbook" root, "Worksheet" or "Chartsheet" parts, and
 * custom-tagged figures, with a role map translating those names to standard PDF roles.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Pdf;
using CYMENEX.Pdf.ContentGeneration;
using CYMENEX.Printing.Core.NativePdfExport;
using CYMENEX.XtraPrinting.Accessibility;
using CYMENEX.SyvoRia.Printing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;

namespace CYMENEX.SyvoRia.Export.Pdf
{
    /// <summary>
    /// One shared line-break analyzer, passed to both drawing and line formatting so wrapping
    /// follows the same rules; the private constructor leaves Instance as the only way to get one.
    /// </summary>
    internal class SpreadsheetLineBreakAnalyzer : DXLineBreakAnalyzer
    {
        SpreadsheetLineBreakAnalyzer() {}
        public static SpreadsheetLineBreakAnalyzer Instance { get; } = new SpreadsheetLineBreakAnalyzer();
    }

    public class PdfSpreadsheetGraphics : PdfGraphicsAccessibleImplementation, IExportGraphics, IRotatedTextExporter
    {
        /// <summary>
        /// The same Fitted kerning mode is used for drawing, measuring and wrapping, so measured
        /// widths line up with drawn text.
        /// </summary>
        readonly DXKerningMode kerningMode = DXKerningMode.Fitted;
        readonly DXDrawingPrimitivesCache cache;

        /// <summary>
        /// Shared format that ApplyStringFormat overwrites before each text operation; the caller's
        /// format is never handed to the command constructor directly, so its settings are whatever
        /// the last ApplyStringFormat call left.
        /// </summary>
        readonly DXStringFormat textDrawFormat = DXStringFormat.CreateGenericTypographic();

        const string DefaultName = "Document";

        /// <summary>
        /// The base receives the current thread culture and the default name "Document".
        /// </summary>
        public PdfSpreadsheetGraphics(PdfExportDocument document) :
            base(document, Thread.CurrentThread.CurrentCulture, DefaultName)
        {
            this.cache = new DXDrawingPrimitivesCache();
        }

        /// <summary>
        /// Must be set before MeasureString or DrawRotatedString's FormatText callback run, since
        /// both dereference it to convert between layout units and points.
        /// </summary>
        public DocumentLayoutUnitConverter UnitConverter { get; set; }

        public DXSolidBrush GetCachedSolidBrush(Color color)
        {
            return cache.GetSolidBrush(color);
        }
        public DXPen GetCachedPen(Color color)
        {
            return cache.GetPen(color);
        }
        public DXPen GetCachedPen(Color color, Single width)
        {
            return cache.GetPen(color, width);
        }

        /// <summary>
        /// Takes the brush from the cache, so repeated fills with the same color reuse one brush.
        /// </summary>
        public void FillRectangle(System.Drawing.Color color, RectangleF bounds)
        {
            FillRectangle(cache.GetSolidBrush(color), bounds);
        }
        public void DrawRectangle(DXPen pen, Rectangle bounds)
        {
            base.DrawRectangle(pen, bounds);
        }
        /// <summary>
        /// A single line is sent as a two-point polyline through DrawLines.
        /// </summary>
        public void DrawLine(DXPen pen, PointF pt1, PointF pt2)
        {
            DrawLines(pen, new PointF[] { pt1, pt2 });
        }
        public void DrawLine(DXPen pen, Single x1, Single y1, Single x2, Single y2)
        {
            DrawLines(pen, new PointF[] { new PointF(x1, y1), new PointF(x2, y2) });
        }

        public void DrawImage(System.IO.Stream imageStream, RectangleF rect)
        {
            // The constructor is validated before the image is added to the export document; the
            // XObject is then drawn inside an isolated action.
            ValidateConstructor();

            PdfXObjectCachedResource pdfXObjectCachedImage = ExportDocument.AddImage(imageStream);
            PerformIsolatedAction(() => CommandConstructor.DrawXObject(pdfXObjectCachedImage, rect));
        }

        public void DrawString(string text, FontInfo fontInfo, DXBrush brush, RectangleF bounds,
            DXStringFormat stringFormat)
        {
            // Only the color of a solid brush is forwarded, so text drawn with any other brush
            // type produces no output.
            DXSolidBrush solidBrush = brush as DXSolidBrush;
            if (solidBrush != null)
                DrawString(text, fontInfo, solidBrush.Color, bounds, stringFormat);
        }
        public void DrawString(string text, FontInfo fontInfo, Color color, RectangleF bounds, DXStringFormat stringFormat)
        {
            PerformIsolatedAction(() =>
            {
                PdfExportFontInfo pdfFontInfo = CreatePdfFontInfo(fontInfo);
                DrawStringCore(text, pdfFontInfo, color, bounds, stringFormat);
            });
        }

        PdfExportFontInfo CreatePdfFontInfo(FontInfo fontInfo)
        {
            // Cross-platform fonts get their decorations from the Strikeout and Underline flags;
            // any other FontInfo uses the decorations derived from its GDI font style.
            CrossPlatformFontInfo crossFont = fontInfo as CrossPlatformFontInfo;
            if (crossFont != null)
            {
                DXFontDecorations newDecorations = DXFontDecorations.None;
                if (crossFont.Strikeout)
                    newDecorations |= DXFontDecorations.Strikethrough;
                if (crossFont.Underline)
                    newDecorations |= DXFontDecorations.Underline;
                return ExportDocument.GetFontInfo(
                    new PdfExportDXPlatformFontProvider(crossFont.InternalFont), crossFont.SizeInPoints, newDecorations);
            }
            else
                return ExportDocument.GetFontInfo(new PdfExportGdiPlatformFontProvider(fontInfo.Font), fontInfo.SizeInPoints, DXFontExtensions.GetDecorations(fontInfo.Font.Style));
        }

        void DrawStringCore(string text, PdfExportFontInfo pdfFontInfo, Color color, RectangleF bounds, DXStringFormat stringFormat)
        {
            // The text color is set first, then the shared format is prepared, and only then is
            // the string drawn with it.
            DXSolidBrush brush = cache.GetSolidBrush(color);
            SetTextColor(pdfFontInfo, brush);

            // Any decoration, underline or strikethrough, forces MeasureTrailingSpaces onto the
            // shared format.
            ApplyStringFormat(stringFormat, (uint)pdfFontInfo.Decorations != 0);

            this.CommandConstructor.DrawString(text, pdfFontInfo, bounds, textDrawFormat, new DXLineFormatterOptions(kerningMode, false), SpreadsheetLineBreakAnalyzer.Instance);
        }

        /// <summary>
        /// No justification is done here; the text is drawn exactly as DrawString would draw it.
        /// </summary>
        public void DrawJustifiedString(string text, FontInfo fontInfo, DXBrush brush, RectangleF bounds,
            DXStringFormat stringFormat)
        {
            DrawString(text, fontInfo, brush, bounds, stringFormat);
        }
        public void DrawRotatedString(string text, FontInfo fontInfo, Color textColor, int angle, Rectangle textBounds, DXStringFormat stringFormat)
        {
            // Rotation is left to RotatedTextPainter, which receives this object as its
            // rotated-text exporter and FormatText as a delegate.
            DXSolidBrush brush = GetCachedSolidBrush(textColor);
            RotatedTextPainter.DrawRotatedString(this, text, fontInfo, brush, angle, textBounds, stringFormat, FormatText);
        }

        /// <summary>
        /// Wraps text to a width given in layout units, using a height of 999999 layout units so
        /// height never limits the result, and joins the lines with "\n". For example, text that
        /// wraps into two lines comes back as "first\nsecond", each line rebuilt from its cluster
        /// texts.
        /// </summary>
        string FormatText(string text, FontInfo fontInfo, int width, DXStringFormat stringFormat)
        {
            IReadOnlyList<DXTextLine> lines = null;
            PerformIsolatedAction(() =>
            {
                PdfExportFontInfo pdfFontInfo = CreatePdfFontInfo(fontInfo);
                ApplyStringFormat(stringFormat, (uint)pdfFontInfo.Decorations != 0);
                SizeF pointBounds = new SizeF(UnitConverter.LayoutUnitsToPointsF(width), UnitConverter.LayoutUnitsToPointsF(999999));
                using (PdfLineFormatterFont font = new PdfLineFormatterFont(pdfFontInfo, SpreadsheetLineBreakAnalyzer.Instance))
                    lines = DXLineFormatter.FormatLines(text, pointBounds, font, textDrawFormat, new DXLineFormatterOptions(kerningMode, false));
            });
            // If the isolated action did not assign lines, the original text is returned
            // unwrapped.
            if (lines == null) 
                return text; 
            var sb = new StringBuilder();
            for (int i = 0; i < lines.Count; i++)
            {
                // The separator depends on the builder length, not on the index, so a leading line
                // with no cluster text adds no "\n" before the next line.
                if (sb.Length > 0)
                    sb.Append("\n");
                var line = lines[i];
                foreach (var clusterRun in line)
                {
                    foreach (var cluster in clusterRun.Clusters)
                        sb.Append(cluster.Text.GetText());
                }
            }
            return sb.ToString();
        }

        void SetTextColor(PdfExportFontInfo fontInfo, DXSolidBrush brush)
        {
            PdfGraphicsCommandConstructor commandConstructor = CommandConstructor;
            // A new brush is built from the cached brush's color, and the stroking pen is set only
            // when the font info asks for it, using the font's line size.
            commandConstructor.SetBrush(new DXSolidBrush(brush.Color));

            if (fontInfo.ShouldSetStrokingColor)
                commandConstructor.SetUnscaledPen(brush.Color, fontInfo.FontLineSize);
        }

        void ApplyStringFormat(DXStringFormat format, bool forceMeasureTrailingSpaces)
        {
            // Alignment and flags replace the previous values entirely, so a flag added for one
            // call does not carry over into the next.
            textDrawFormat.Alignment = format.Alignment;
            textDrawFormat.LineAlignment = format.LineAlignment;
            textDrawFormat.FormatFlags = format.FormatFlags;
            if (forceMeasureTrailingSpaces)
                textDrawFormat.FormatFlags |= DXStringFormatFlags.MeasureTrailingSpaces;
        }

        public SizeF MeasureString(string text, FontInfo fontInfo, DXGraphicsUnit graphicsUnit)
        {
            // The graphicsUnit argument is not used; the text is measured in a 999999 by 999999
            // box with a generic typographic format.
            return MeasureString(text, fontInfo, new SizeF(999999, 999999), DXStringFormat.Create(DXStringFormatPrototypeKind.GenericTypographic));
        }
        public SizeF MeasureString(string text, FontInfo fontInfo, float width, DXStringFormat stringFormat, DXGraphicsUnit graphicsUnit)
        {
            return MeasureString(text, fontInfo, new SizeF(width, 999999), stringFormat);
        }
        /// <summary>
        /// Converts the box from layout units to points, measures in points, then converts the size
        /// back to layout units; if the action does not run, SizeF.Empty is returned.
        /// </summary>
        SizeF MeasureString(string text, FontInfo fontInfo, SizeF size, DXStringFormat stringFormat)
        {
            SizeF result = SizeF.Empty;
            PerformIsolatedAction(() =>
            {
                PdfExportFontInfo pdfFontInfo = CreatePdfFontInfo(fontInfo);
                ApplyStringFormat(stringFormat, (uint)pdfFontInfo.Decorations != 0);
                SizeF pointBounds = new SizeF(UnitConverter.LayoutUnitsToPointsF(size.Width), UnitConverter.LayoutUnitsToPointsF(size.Height));
                using (PdfLineFormatterFont font = new PdfLineFormatterFont(pdfFontInfo, SpreadsheetLineBreakAnalyzer.Instance))
                {
                    SizeF measuredSize = DXLineFormatter.MeasureText(text, pointBounds, font, textDrawFormat, kerningMode).Size;
                    result = new SizeF(UnitConverter.PointsToLayoutUnitsF(measuredSize.Width), UnitConverter.PointsToLayoutUnitsF(measuredSize.Height));
                }
            });
            return result;
        }

        protected override void BeginDocument(CultureInfo culture, string alternativeTitle)
        {
            // Untagged output skips the structure setup entirely, including the title and
            // language.
            if (!Tagged) return;

            LogicalStructure.RoleMap = CreateRoleMapPdfAccessibility();

            // The alternative title is used only when the document has no title or an empty one.
            if (String.IsNullOrEmpty(ExportDocument.Document.Title))
                ExportDocument.Document.Title = alternativeTitle;

            // A null culture falls back to the current thread culture.
            ExportDocument.DocumentCatalog.LanguageCulture = culture ?? Thread.CurrentThread.CurrentCulture;

            // The root entry becomes the current entry, so the parts that follow are added beneath
            // it.
            RootLogicalEntry = LogicalStructure.AddCustom("Workbook");
            CurrentLogicalEntry = RootLogicalEntry;
        }

        protected override void BeginPart(IAccessibleObject accessibleObject)
        {
            // Only a description exactly equal to "Worksheet" makes a Worksheet part; any other
            // description makes a Chartsheet part.
            var part = accessibleObject.AccessibleDescription == "Worksheet"
                ? CurrentLogicalEntry.AddCustom("Worksheet")
                : CurrentLogicalEntry.AddCustom("Chartsheet");
            CurrentLogicalEntry = part;
        }

        protected override void BeginFigure(IImageAccessibleObject accessibleObject)
        {
            // The custom tag comes from a SpreadsheetImageAccessibleObject, so callers pass that
            // type here.
            SpreadsheetImageAccessibleObject spreadsheetAccessibleObject = accessibleObject as SpreadsheetImageAccessibleObject;
            var figure = CurrentLogicalEntry.AddCustom(spreadsheetAccessibleObject.CustomTag);
            if (!string.IsNullOrEmpty(spreadsheetAccessibleObject.AccessibleDescription))
                figure.AlternateDescription = spreadsheetAccessibleObject.AccessibleDescription;

            // A bounding box is set only when the object carries a rectangle.
            if (accessibleObject.Rectangle.HasValue)
                figure.SetBBox(GetPdfRectangle(accessibleObject.Rectangle.Value));

            figure.SetPlacement(PdfLayoutLogicalStructureElementAttributePlacement.Inline);
            // The figure becomes the current entry before marked content begins, so its content is
            // attached to the figure.
            CurrentLogicalEntry = figure;

            BeginMarkedContentWithLink(accessibleObject, figure);
        }
        /// <summary>
        /// Maps each custom structure tag used here and by the exporters to a standard PDF role:
        /// "Workbook" to Document, the sheet parts to Part, and the figure tags such as "Chart" and
        /// "Diagram" to Figure.
        /// </summary>
        System.Collections.Generic.Dictionary<string, string> CreateRoleMapPdfAccessibility()
        {
            var rolemap = new System.Collections.Generic.Dictionary<string, string>();
            rolemap.Add("Workbook", "Document");
            rolemap.Add("Worksheet", "Part");
            rolemap.Add("Chartsheet", "Part");
            rolemap.Add("Picture", "Figure");
            rolemap.Add("Chart", "Figure");
            rolemap.Add("Shape", "Figure");
            rolemap.Add("Group Shape", "Figure");
            rolemap.Add("Unsupported", "Figure");
            rolemap.Add("Diagram", "Figure");

            return rolemap;
        }

        protected override void Dispose(Boolean disposing)
        {
            // The base is disposed before the cache of brushes and pens.
            base.Dispose(disposing);
            cache?.Dispose();
        }

        /// <summary>
        /// Explicit interface members forward to the base, so the interfaces are served without
        /// adding public members; both PageUnit properties share the base value.
        /// </summary>
        RectangleF IExportGraphics.ClipBounds { get { return base.ClipBounds; } set { base.ClipBounds = value; } }
        DXGraphicsUnit IRotatedTextExporter.PageUnit { get { return base.PageUnit; } set { base.PageUnit = value; } }
        DXGraphicsUnit IExportGraphics.PageUnit { get { return base.PageUnit; } set { base.PageUnit = value; } }
        void IExportGraphics.FillRectangle(DXBrush brush, RectangleF bounds) => base.FillRectangle(brush, bounds);
        void IExportGraphics.DrawRectangle(DXPen pen, RectangleF bounds) => base.DrawRectangle(pen, bounds);
        void IExportGraphics.DrawLines(DXPen pen, PointF[] points) => base.DrawLines(pen, points);
        void IExportGraphics.FillPath(DXBrush brush, DXGraphicsPath path) => base.FillPath(brush, path);
        void IExportGraphics.DrawImage(DXImage image, RectangleF bounds) => base.DrawImage(image, bounds);
        void IRotatedTextExporter.DrawRectangle(DXPen pen, RectangleF bounds) => base.DrawRectangle(pen, bounds);

        #region IRotatedTextExporter
        DXMatrix IRotatedTextExporter.Transform => Transform;

        void IRotatedTextExporter.ResetTransform() => base.ResetTransform();
        void IRotatedTextExporter.RotateTransform(float angle, DXMatrixOrder order) => base.RotateTransform(angle, order);
        void IRotatedTextExporter.TranslateTransform(float dx, float dy, DXMatrixOrder order) => base.TranslateTransform(dx, dy, order);
        void IRotatedTextExporter.MultiplyTransform(DXMatrix matrix, DXMatrixOrder order) => base.MultiplyTransform(matrix, order);
        #endregion
    }
    /// <summary>
    /// An image accessible object that also carries the custom structure tag BeginFigure uses to
    /// name the figure's element.
    /// </summary>
    public class SpreadsheetImageAccessibleObject : ImageAccessibleObject
    {
        public SpreadsheetImageAccessibleObject(string desription, RectangleF? rectangle, string customTag, IAccessibleLink link = null)
                : base(desription, rectangle, link)
        {
            CustomTag = customTag;
        }
        public string CustomTag { get; }
    }
}
