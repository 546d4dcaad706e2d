/*
 * Draws a sample cell for a conditional formatting differential format: its fill, four borders and
 * a centred caption. InitializeSpreadsheetControl must be called before any paint, because the
 * document model, unit converter and skin colour are all read through that control. Callers set
 * the format with SetDifferentialFormat and then call RefreshPreview to repaint. The paint handler
 * stores the Graphics in a field, and both the draw methods and the IPatternLinePaintingSupport
 * callbacks use it. The pattern line painters call back into those callbacks. A null or default
 * format gets no fill or border, and the localized "not set" text in the skin colour.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CYMENEX.SyvoRia;
using CYMENEX.XtraEditors;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Localization;
using DocumentFormat = CYMENEX.Spreadsheet.DocumentFormat;
using DXColor = CYMENEX.Utils.DXColor;
using GdiFontInfoMeasurer = CYMENEX.Office.Drawing.GdiFontInfoMeasurer;
using WindowsPlatformFontInfo = CYMENEX.Office.Drawing.WindowsPlatformFontInfo;
using DocumentLayoutUnitConverter = CYMENEX.Office.Layout.DocumentLayoutUnitConverter;
using IPatternLinePaintingSupport = CYMENEX.Office.Drawing.IPatternLinePaintingSupport;
using FontInfoMeasurer = CYMENEX.Office.Drawing.FontInfoMeasurer;
using FontInfo = CYMENEX.Office.Drawing.FontInfo;
using DXGraphicsPath = CYMENEX.Drawing.DXGraphicsPath;
using DXBrush = CYMENEX.Drawing.DXBrush;
using DXPen = CYMENEX.Drawing.DXPen;
using SystemDrawingConverter = CYMENEX.Drawing.Internal.SystemDrawingConverter;
using XlBorderLineStyle = CYMENEX.Export.Xl.XlBorderLineStyle;
using XlUnderlineType = CYMENEX.Export.Xl.XlUnderlineType;
using TextUtils = CYMENEX.Utils.Text.TextUtils;
using DXSolidBrush = CYMENEX.Drawing.DXSolidBrush;

namespace CYMENEX.SyvoRia.Forms.Design
{
    [DXToolboxItemAttribute(false)]
    public class ConditionalFormattingPreview :XtraUserControl, IPatternLinePaintingSupport
    {
        ISpreadsheetControl control;
        MergedDifferentialFormat format;
        SpreadsheetHorizontalPatternLinePainter horizontalLinePainter;
        SpreadsheetVerticalPatternLinePainter verticalLinePainter;
        /// <summary>
        /// Valid only during a paint of drawPanel, because it is replaced on each Paint event and
        /// used by the pattern line painter callbacks.
        /// </summary>
        Graphics graphics;
        /// <summary>
        /// The panel's client area inset by offset pixels on each side, recomputed on every paint.
        /// </summary>
        Rectangle drawingRectangle;
        readonly int offset = 3;
        /// <summary>
        /// Passed as the width to every BorderLine.Draw call.
        /// </summary>
        readonly int widthBorder = 1;
        GdiFontInfoMeasurer fontMeasurer;
        FontInfo fontInfo;
        private IContainer components;
        private PanelControl drawPanel;
        /// <summary>
        /// Reads through control, so it works only after InitializeSpreadsheetControl has been
        /// called.
        /// </summary>
        private DocumentModel DocumentModel { get { return control.InnerControl.DocumentModel; } }

        public ConditionalFormattingPreview()
        {
            InitializeComponent();
            SubscriveEvents();
        }
        public DocumentLayoutUnitConverter UnitConverter { get { return DocumentModel.LayoutUnitConverter; } }
        public void InitializeSpreadsheetControl(ISpreadsheetControl control)
        {
            this.control = control;
        }
        public void SetDifferentialFormat(MergedDifferentialFormat format)
        {
            this.format = format;
        }
        /// <summary>
        /// Fallback colour for unset or empty border and font colours, and the colour of the "not
        /// set" caption.
        /// </summary>
        public Color SkinForeColor { get { return DocumentModel.SkinForeColor; } }
        public void RefreshPreview()
        {
            drawPanel.Refresh();
        }
        void SubscriveEvents()
        {
            drawPanel.Paint += OnDrawPanelPaint;
        }
        void OnDrawPanelPaint(object sender, PaintEventArgs e)
        {
            this.graphics = e.Graphics;
            // For a 207 by 48 client area, the rectangle is (3, 3, 201, 42).
            drawingRectangle = new Rectangle(offset, offset, drawPanel.ClientRectangle.Width - offset * 2, drawPanel.ClientRectangle.Height - offset * 2);
            // Fill goes first, then borders, then text, so each later layer is painted over the
            // earlier ones.
            DrawFill();
            DrawBorder();
            DrawText();
        }
        void DrawFill()
        {
            if (format != null && !format.IsDefault)
            {
                FillPreviewPainter.DrawFill(DocumentModel, format.Fill, graphics, drawingRectangle);
            }
        }
        void DrawBorder()
        {
            // A null or default format draws no borders at all.
            if (format == null || format.IsDefault)return;
            // The line painters are created on the first border paint and reused afterwards.
            InitializeBorderPainters(control);
            DrawLeftBorder();
            DrawRightBorder();
            DrawTopBorder();
            DrawBottomBorder();
        }
        void DrawLeftBorder()
        {
            // An unset line style maps to None, and the repository then supplies the pattern line
            // for that style.
            XlBorderLineStyle lineStyle = GetNotNullableBorderLineStyle(format.Border.LeftLineStyle);
            BorderLine borderLine = DocumentModel.DefaultBorderLineRepository.GetPatternLineByType(lineStyle);
            Point start = new Point(drawingRectangle.X, drawingRectangle.Y);
            // The end point uses Height - 1 so the line stays on the last pixel row inside the
            // rectangle: with (3, 3, 201, 42) it runs from (3, 3) to (3, 44).
            Point end = new Point(drawingRectangle.X, drawingRectangle.Y + drawingRectangle.Height - 1);
            DrawBorderCore(verticalLinePainter, borderLine, start, end, GetNotEmptyColor(format.Border.LeftColor)); 
        }
        void DrawRightBorder()
        {
            XlBorderLineStyle lineStyle = GetNotNullableBorderLineStyle(format.Border.RightLineStyle);
            BorderLine borderLine = DocumentModel.DefaultBorderLineRepository.GetPatternLineByType(lineStyle);
            // With (3, 3, 201, 42) the right border sits at x = 3 + 201 - 1 = 203.
            Point start = new Point(drawingRectangle.X + drawingRectangle.Width - 1, drawingRectangle.Y);
            Point end = new Point(drawingRectangle.X + drawingRectangle.Width - 1, drawingRectangle.Y + drawingRectangle.Height - 1);
            DrawBorderCore(verticalLinePainter, borderLine, start, end, GetNotEmptyColor(format.Border.RightColor));
        }
        void DrawTopBorder()
        {
            XlBorderLineStyle lineStyle = GetNotNullableBorderLineStyle(format.Border.TopLineStyle);
            BorderLine borderLine = DocumentModel.DefaultBorderLineRepository.GetPatternLineByType(lineStyle);
            Point start = new Point(drawingRectangle.X, drawingRectangle.Y);
            Point end = new Point(drawingRectangle.X + drawingRectangle.Width - 1, drawingRectangle.Y);
            DrawBorderCore(horizontalLinePainter, borderLine, start, end, GetNotEmptyColor(format.Border.TopColor));
        }
        void DrawBottomBorder()
        {
            XlBorderLineStyle lineStyle = GetNotNullableBorderLineStyle(format.Border.BottomLineStyle);
            BorderLine borderLine = DocumentModel.DefaultBorderLineRepository.GetPatternLineByType(lineStyle);
            // With (3, 3, 201, 42) the bottom border sits at y = 3 + 42 - 1 = 44.
            Point start = new Point(drawingRectangle.X, drawingRectangle.Y + drawingRectangle.Height - 1);
            Point end = new Point(drawingRectangle.X + drawingRectangle.Width - 1, drawingRectangle.Y + drawingRectangle.Height - 1);
            DrawBorderCore(horizontalLinePainter, borderLine, start, end, GetNotEmptyColor(format.Border.BottomColor));
        }

        private void DrawBorderCore(SpreadsheetPatternLinePainter linePainter, BorderLine borderLine, Point start, Point end, Color color)
        {
            borderLine.Draw(linePainter, start, end, color, widthBorder);
        }

        private void InitializeBorderPainters(ISpreadsheetControl control)
        {
            // The painters receive this control as their IPatternLinePaintingSupport, so their
            // drawing comes back through DrawLine, DrawLines and FillPath below.
            DocumentLayoutUnitConverter unitConverter = ((InnerSpreadsheetDocumentServer)control.InnerControl).DocumentModel.LayoutUnitConverter;
            if (horizontalLinePainter == null)
                horizontalLinePainter = new SpreadsheetHorizontalPatternLinePainter(this, unitConverter);
            if (verticalLinePainter == null)
                verticalLinePainter = new SpreadsheetVerticalPatternLinePainter(this, unitConverter);
        }
        XlBorderLineStyle GetNotNullableBorderLineStyle(XlBorderLineStyle? lineStyle)
        {
               return lineStyle.HasValue ? lineStyle.Value : XlBorderLineStyle.None;
        }
        /// <summary>
        /// An empty colour, per DXColor.IsEmpty, falls back to SkinForeColor.
        /// </summary>
        Color GetNotEmptyColor(Color color)
        {
            if (!DXColor.IsEmpty(color))
                return color;
            else return SkinForeColor;
        }
        /// <summary>
        /// An unset colour falls back to SkinForeColor, and a set colour still goes through the
        /// empty-colour check.
        /// </summary>
        Color GetNotEmptyColor(Color? color)
        {
            if (!color.HasValue)
                return SkinForeColor;
            else return GetNotEmptyColor(color.Value);
        }
        void DrawText()
        {
            // A new measurer is built on every paint from the current unit converter.
            InitializeFontInfoMeasurer();
            string text;
            Color drawingColor;
            if (format == null || format.IsDefault)
            {
                InitializeDefaultFontInfo();
                text = SyvoRiaLocalizer.GetString(SyvoRiaStringId.CFDialog_FormatNotSet);
                drawingColor = SkinForeColor;
            }
            else
            {
                InitializeFontInfo(format);
                text = SyvoRiaLocalizer.GetString(SyvoRiaStringId.CFDialog_FormatSet);
                drawingColor = GetNotEmptyColor(format.Font.Color);
            }
            Size textSize = fontMeasurer.MeasureString(text, fontInfo);
            // The position centres the text using only the rectangle's width and height: for 201
            // by 42 and text measured at 60 by 18, it is (100 - 30, 21 - 9) = (70, 12).
            Point drawingLocation = new Point(drawingRectangle.Width / 2 - textSize.Width / 2, drawingRectangle.Height / 2 - textSize.Height / 2);
            TextUtils.DrawString(graphics, text, fontInfo.Font, drawingColor, drawingLocation);
            // The underline check uses format.Font even in the default-format branch, as long as
            // format is not null.
            if (format != null && format.Font.Underline != null && format.Font.Underline != XlUnderlineType.None)
                DrawUnderline(drawingLocation, textSize, drawingColor);
        }

        private void DrawUnderline(Point topLeft, Size textSize, Color drawingColor)
        {
            if (format.Font.Underline.Value == XlUnderlineType.Single)
                DrawUnderlineCore(topLeft, textSize, drawingColor, 1, 2);
            else
                if (format.Font.Underline.Value == XlUnderlineType.Double)
                {
                    DrawUnderlineCore(topLeft, textSize, drawingColor, 1, 1);
                    DrawUnderlineCore(topLeft, textSize, drawingColor, 1, 3);
                }
        }
        void DrawUnderlineCore(Point topLeft, Size textSize, Color drawingColor, int xOffset, int yOffset)
        {
            // The line's y is top + height - yOffset, and xOffset trims the right end: at (70, 12)
            // with 60 by 18 and offsets 1 and 2, it runs from (70, 28) to (129, 28).
            Point start = new Point(topLeft.X, topLeft.Y + textSize.Height - yOffset);
            Point end = new Point(topLeft.X + textSize.Width - xOffset, topLeft.Y + textSize.Height - yOffset);
            graphics.DrawLine(new Pen(drawingColor), start, end);
        }

        void InitializeFontInfoMeasurer()
        {
            this.fontMeasurer = new PureGdiFontInfoMeasurer(UnitConverter);
        }
        void InitializeDefaultFontInfo()
        {
            // The default caption uses a fixed Calibri at 22 with every style flag false.
            this.fontInfo = new WindowsPlatformFontInfo(fontMeasurer, "Calibri", 22, false, false, false, false, false, false, null);
        }
        void InitializeFontInfo(MergedDifferentialFormat format)
        {
            // A null Bold, Italic or StrikeThrough counts as false.
            bool isBold = format.Font.Bold.HasValue && format.Font.Bold.Value;
            bool isItalic = format.Font.Italic.HasValue && format.Font.Italic.Value;
            bool isStrike = format.Font.StrikeThrough.HasValue && format.Font.StrikeThrough.Value;
            // Only bold, italic and strikethrough come from the format; the font name and size
            // stay fixed.
            this.fontInfo = new WindowsPlatformFontInfo(fontMeasurer, "Calibri", 22, isBold, isItalic, isStrike, false, false, false, null);
        }
        #region IPatternLinePaintingSupport 
        /// <summary>
        /// Converts the DX pen to a GDI pen for this one call, disposes it afterwards, and draws on
        /// the Graphics of the current paint.
        /// </summary>
        public void DrawLine(DXPen pen, float x1, float y1, float x2, float y2)
        {
            using (Pen gdiPen = SystemDrawingConverter.CreatePen(pen))
                graphics.DrawLine(gdiPen, x1, y1, x2, y2);
        }
        public void DrawLines(DXPen pen, PointF[] points)
        {
            using (Pen gdiPen = SystemDrawingConverter.CreatePen(pen))
                graphics.DrawLines(gdiPen, points);
        }
        public void FillPath(DXBrush brush, DXGraphicsPath path)
        {
            // Converts the DX brush and path into their GDI forms before filling on the current
            // Graphics.
            graphics.FillPath(SystemDrawingConverter.CreateBrush(brush), SystemDrawingConverter.UnwrapGraphicsPath(path));
        }
        public DXBrush GetBrush(Color color)
        {
            return new DXSolidBrush(color);
        }
        public DXPen GetPen(Color color, float thickness)
        {
            return new DXPen(color, thickness);
        }
        public DXPen GetPen(Color color)
        {
            return new DXPen(color);
        }
        /// <summary>
        /// Pairs with GetBrush, and ReleasePen pairs with GetPen: objects handed out to the
        /// painters are disposed when they return them.
        /// </summary>
        public void ReleaseBrush(DXBrush brush)
        {
            brush.Dispose();
        }
        public void ReleasePen(DXPen pen)
        {
            pen.Dispose();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.drawPanel = new PanelControl();
            ((ISupportInitialize)(this.drawPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // drawPanel
            // 
            this.drawPanel.Appearance.BackColor = Color.Transparent;
            this.drawPanel.Appearance.Options.UseBackColor = true;
            this.drawPanel.Location = new Point(0, 0);
            this.drawPanel.Name = "panelControl1";
            this.drawPanel.Size = new Size(207, 48);
            this.drawPanel.TabIndex = 53;
            // 
            // ConditionalFormattingPreview
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.drawPanel);
            this.Name = "ConditionalFormattingPreview";
            this.Size = new Size(207, 48);
            ((ISupportInitialize)(this.drawPanel)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
