/*
 * Holds shared export settings and one text drawing contract. Two mode enums choose between
 * exporting formulas or custom functions as written and exporting their calculated values.
 * ExportContentType selects all, text or non-text content, and TextQuotationMode picks when text
 * is quoted. IRotatedTextExporter measures and draws text under a transform that callers can
 * reset, rotate, translate or multiply.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office.Layout;
using CYMENEX.SyvoRia.Export.OpenDocument;
using CYMENEX.SyvoRia.Export.Rtf;
using CYMENEX.SyvoRia.DocumentFormats.OpenXml.Internal;
using CYMENEX.SyvoRia.DocumentFormats.OpenXml;
using CYMENEX.Office.Utils;
using System.Drawing.Text;
using CYMENEX.SyvoRia.DocumentFormats.Xls;
using CYMENEX.SyvoRia.Caching;
using CYMENEX.SyvoRia.Export.Html;
using CYMENEX.SyvoRia.Export.Pdf;
using System.Drawing.Drawing2D;
using CYMENEX.SyvoRia.Zoom;
using CYMENEX.SyvoRia.Drawing.Shape;
using CYMENEX.SyvoRia.Drawing.Chart;

namespace CYMENEX.SyvoRia.Export {
    #region ExportHelper
    /// <summary>
    /// CalculatedValue is 0 in both mode enums, so an unset field of either type defaults to
    /// exporting the calculated value.
    /// </summary>
    public enum CustomFunctionExportMode {
        CalculatedValue = 0,
        Function = 1
    }
    public enum FormulaExportMode {
        CalculatedValue = 0,
        Formula = 1
    }
    #endregion

    #region ExportContentType
    public enum ExportContentType
    {
        All,

        Text,
        NonText
    }
    #endregion

    /// <summary>
    /// Each transform call takes a DXMatrixOrder that decides how the new step combines with the
    /// current Transform, so the order of these calls changes the result.
    /// </summary>
    public interface IRotatedTextExporter {
        DXGraphicsUnit PageUnit { get; set; }
        DXMatrix Transform { get; }
        SizeF MeasureString(string text, FontInfo fontInfo, DXGraphicsUnit graphicsUnit);
        SizeF MeasureString(string text, FontInfo fontInfo, float width, DXStringFormat stringFormat, DXGraphicsUnit graphicsUnit);
        void DrawString(string text, FontInfo fontInfo, DXBrush brush, RectangleF bounds, DXStringFormat format);
        void DrawRectangle(DXPen pen, RectangleF bounds);
        void DrawJustifiedString(string text, FontInfo fontInfo, DXBrush brush, RectangleF bounds, DXStringFormat stringFormat);
        void ResetTransform();
        void RotateTransform(float angle, DXMatrixOrder order);
        void TranslateTransform(float dx, float dy, DXMatrixOrder order);
        void MultiplyTransform(DXMatrix matrix, DXMatrixOrder order);
    }
    public enum TextQuotationMode {
        Auto,
        Always,
        Never
    }
}
