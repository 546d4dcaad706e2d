/*
 * Draws small previews of conditional-formatting rules onto a caller-supplied Graphics inside a
 * fixed rectangle. The abstract base stores the surface and rectangle, and Draw passes that
 * rectangle to each subclass's DrawCore. Four subclasses cover colour scales, data bars, icon sets
 * and formula rules. Colour-scale and data-bar previews fill gradients or solid bars, and the
 * icon-set preview composes up to five icons into one bitmap. The formula preview draws fill, then
 * borders, then sample text, and acts as its own IPatternLinePaintingSupport, so the shared
 * pattern-line painters draw back through its Graphics.
 */
namespace CYMENEX.SyvoRia.Forms {
    #region DrawConditionalFormattingPreviewBase
    public abstract class DrawConditionalFormattingPreviewBase {
        readonly System.Drawing.Graphics graphics;
        readonly System.Drawing.Rectangle drawingRectangle;
        /// <summary>
        /// Receives the rectangle captured at construction, so a subclass never reads the stored
        /// field directly.
        /// </summary>
        protected abstract void DrawCore(System.Drawing.Rectangle drawingRectangle);
        protected DrawConditionalFormattingPreviewBase(System.Drawing.Graphics graphics, System.Drawing.Rectangle drawingRectangle) {
            this.graphics = graphics;
            this.drawingRectangle = drawingRectangle;
        }
        protected System.Drawing.Graphics Graphics { get { return graphics; } }
        public void Draw() {
            DrawCore(drawingRectangle);
        }
    }
    #endregion
    #region DrawColorScaleConditionalFormattingPreview
    public class DrawColorScaleConditionalFormattingPreview : DrawConditionalFormattingPreviewBase {
        readonly ColorScaleConditionalFormattingViewInfo viewInfo;
        public DrawColorScaleConditionalFormattingPreview(ColorScaleConditionalFormattingViewInfo viewInfo, System.Drawing.Graphics graphics, System.Drawing.Rectangle drawingRectangle)
            : base(graphics, drawingRectangle) {
            this.viewInfo = viewInfo;
        }
        /// <summary>
        /// With no valid middle point, the brush is a plain two-colour horizontal gradient (angle
        /// 0) from the low colour on the left to the high colour on the right. Otherwise a
        /// three-stop blend at 0, 0.5 and 1 puts the middle colour exactly at the centre.
        /// </summary>
        protected override void DrawCore(System.Drawing.Rectangle drawingRectangle) {
            System.Drawing.Drawing2D.LinearGradientBrush brush;
            if (!viewInfo.MiddlePoint.IsValid) {
                brush = new System.Drawing.Drawing2D.LinearGradientBrush(drawingRectangle, viewInfo.LowPointColor, viewInfo.HighPointColor, 0f, false);
            } else {
                // The two black colours are placeholders only; assigning InterpolationColors below
                // replaces them with the three-colour blend.
                brush = new System.Drawing.Drawing2D.LinearGradientBrush(drawingRectangle, System.Drawing.Color.Black, System.Drawing.Color.Black, 0f, false);
                System.Drawing.Drawing2D.ColorBlend ourColorBlend = new System.Drawing.Drawing2D.ColorBlend();
                ourColorBlend.Positions = new[] { 0f, 0.5f, 1f };
                ourColorBlend.Colors = new[] { viewInfo.LowPointColor, viewInfo.MiddlePointColor, viewInfo.HighPointColor };
                brush.InterpolationColors = ourColorBlend;
            }
            Graphics.FillRectangle(brush, drawingRectangle);
        }
    }
    #endregion
    #region DrawDataBarConditionalFormattingPreview
    public class DrawDataBarConditionalFormattingPreview : DrawConditionalFormattingPreviewBase {
        readonly CYMENEX.SyvoRia.ISpreadsheetControl control;
        readonly DataBarConditionalFormattingViewInfo viewInfo;
        /// <summary>
        /// Inset in pixels applied on every side of both the background and the bar.
        /// </summary>
        const int offset = 3;
        public DrawDataBarConditionalFormattingPreview(CYMENEX.SyvoRia.ISpreadsheetControl control, DataBarConditionalFormattingViewInfo viewInfo, System.Drawing.Graphics graphics, System.Drawing.Rectangle drawingRectangle) : base(graphics, drawingRectangle) {
            this.control = control;
            this.viewInfo = viewInfo;
        }
        public System.Drawing.Color SkinBackColor { get { return ((CYMENEX.SyvoRia.Internal.InnerSpreadsheetDocumentServer)control.InnerControl).DocumentModel.SkinBackColor; } }
        public bool IsRightToLeft { get { return control.Document.Options.Culture.TextInfo.IsRightToLeft; } }
        #region DrawCore
        protected override void DrawCore(System.Drawing.Rectangle drawingRectangle) {
            DrawBackground(drawingRectangle);
            DrawPreviewContent(drawingRectangle);
        }
        /// <summary>
        /// Insets the skin background by 3 on each side, so a 100x20 rectangle at (0,0) is filled
        /// at (3,3) with size 94x14.
        /// </summary>
        private void DrawBackground(System.Drawing.Rectangle drawingRectangle) {
            System.Drawing.Rectangle backgroundRectangle = new System.Drawing.Rectangle(drawingRectangle.X + offset, drawingRectangle.Y + offset, drawingRectangle.Width - 2 * offset, drawingRectangle.Height - 2 * offset);
            System.Drawing.SolidBrush backgroundBrush = new System.Drawing.SolidBrush(SkinBackColor);
            Graphics.FillRectangle(backgroundBrush, backgroundRectangle);
        }
        /// <summary>
        /// The bar covers about three quarters of the width, anchored to the left or right edge.
        /// The condition reads as RightToLeft || (Context &amp;&amp; IsRightToLeft), because
        /// &amp;&amp; binds tighter. For example, with X=0 and Width=100, right-to-left gives
        /// x=25+3=28 and width=100-28-3=69, ending 3 pixels short of the right edge. Left-to-right
        /// gives x=3 and width=300/4-3=72.
        /// </summary>
        private void DrawPreviewContent(System.Drawing.Rectangle drawingRectangle) {
            int x;
            int width;
            if (viewInfo.DataBarDirection == CYMENEX.SyvoRia.Model.ConditionalFormattingDataBarDirection.RightToLeft || viewInfo.DataBarDirection == CYMENEX.SyvoRia.Model.ConditionalFormattingDataBarDirection.Context && IsRightToLeft) {
                x = (drawingRectangle.Width / 4) + offset;
                width = drawingRectangle.Width - x - offset;
                // The offset from the left is computed relative to the rectangle first, and only
                // then shifted by the rectangle's X.
                x += drawingRectangle.X;
            } else {
                x = drawingRectangle.X + offset;
                width = drawingRectangle.Width * 3 / 4 - offset;
            }
            int y = drawingRectangle.Y + offset;
            int height = drawingRectangle.Height - 2 * offset;
            System.Drawing.Rectangle dataBarRectangle = new System.Drawing.Rectangle(x, y, width, height);
            System.Drawing.Brush dataBarBrush = GetBrush(drawingRectangle);
            Graphics.FillRectangle(dataBarBrush, dataBarRectangle);
            // An outline is drawn if either border colour is set, and the pen always uses
            // BorderColor.
            if (viewInfo.BorderColor != System.Drawing.Color.Empty || viewInfo.NegativeValueBorderColor != System.Drawing.Color.Empty)
                Graphics.DrawRectangle(new System.Drawing.Pen(viewInfo.BorderColor), dataBarRectangle);
        }
        #endregion
        #region GetBrush
        /// <summary>
        /// For gradient fill, the opaque fill colour sits on the side where the bar starts and
        /// fades to transparent towards its end. The gradient spans the whole drawing rectangle
        /// rather than just the bar, so it fades across the full preview width.
        /// </summary>
        private System.Drawing.Brush GetBrush(System.Drawing.Rectangle drawingRectangle) {
            if (viewInfo.GradientFill) {
                System.Drawing.Color color1, color2;
                if (viewInfo.DataBarDirection == CYMENEX.SyvoRia.Model.ConditionalFormattingDataBarDirection.RightToLeft || viewInfo.DataBarDirection == CYMENEX.SyvoRia.Model.ConditionalFormattingDataBarDirection.Context && IsRightToLeft) {
                    color1 = System.Drawing.Color.Transparent;
                    color2 = viewInfo.FillColor;
                } else {
                    color1 = viewInfo.FillColor;
                    color2 = System.Drawing.Color.Transparent;
                }
                return new System.Drawing.Drawing2D.LinearGradientBrush(drawingRectangle, color1, color2, 0f, false);
            }
            return new System.Drawing.SolidBrush(viewInfo.FillColor);
        }
        #endregion
    }
    #endregion
    #region DrawIconSetConditionalFormattingPreview
    public class DrawIconSetConditionalFormattingPreview : DrawConditionalFormattingPreviewBase {
        readonly IconSetConditionalFormattingViewInfo viewInfo;
        /// <summary>
        /// Set once in the constructor to 3, 4 or 5, and used by GetImage for both the bitmap width
        /// and the number of icons read.
        /// </summary>
        int iconCount;
        public DrawIconSetConditionalFormattingPreview(IconSetConditionalFormattingViewInfo viewInfo, System.Drawing.Graphics graphics, System.Drawing.Rectangle drawingRectangle) : base(graphics, drawingRectangle) { 
            this.viewInfo = viewInfo;
            SetIconCount();
        }
        protected override void DrawCore(System.Drawing.Rectangle drawingRectangle) {
            System.Drawing.Image image = GetImage();
            System.Drawing.Point point = GetPoint(image.Size, drawingRectangle);
            Graphics.DrawImage(image, point);
        }
        #region GetImage
        /// <summary>
        /// Builds one bitmap with a 20-pixel slot per icon, in reverse order. For example, with
        /// three icons the bitmap is 60x16, CustomIcons[2] goes at x=0, [1] at x=20 and [0] at
        /// x=40.
        /// </summary>
        private System.Drawing.Image GetImage() {
            int imageWidth = 16;
            int imageHeight = 16;
            System.Drawing.Image totalImage = new System.Drawing.Bitmap((imageWidth + 4) * iconCount, imageHeight);
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(totalImage)) {
                int reverseIterator = iconCount - 1;
                for (int iterator = 0; reverseIterator >= 0; ) {
                    CustomIconViewInfo currentViweInfo = viewInfo.CustomIcons[reverseIterator]; 
                    // Entries whose set is NoIcons are skipped but keep their slot, leaving a
                    // blank gap.
                    if (currentViweInfo.IconSet != CYMENEX.SyvoRia.Model.IconSetType.NoIcons) {
                        // The x position iterator*(16+2)+iterator*2 is simply iterator*20.
                        graphics.DrawImage(CYMENEX.XtraPrinting.Native.ImageHelper.ToImage(CYMENEX.SyvoRia.Model.ConditionalFormattingIconSet.GetImage(currentViweInfo.IconSet, currentViweInfo.IconIndex), false), (iterator * (imageWidth + 2) + (iterator * 2)), 0);
                    }
                    reverseIterator--;
                    iterator++;
                }
            }
            return totalImage;
        }
        #endregion
        #region GetPoint
        /// <summary>
        /// Left-aligns the image 3 pixels inside the rectangle and centres it vertically. For
        /// example, a height of 24 and a 16-pixel image give Y+(12-8)=Y+4.
        /// </summary>
        private System.Drawing.Point GetPoint(System.Drawing.Size imageSize, System.Drawing.Rectangle drawingRectangle) {
            int offSet = 3;
            return new System.Drawing.Point(drawingRectangle.X + offSet, drawingRectangle.Y + (drawingRectangle.Height / 2 - imageSize.Height / 2));
        }
        #endregion
        #region SetIconCount
        /// <summary>
        /// Five icons when the fifth is valid, whatever the fourth is. Four when only the fourth is
        /// valid, and three when neither is.
        /// </summary>
        private void SetIconCount() {
            if (viewInfo.FifthCustomIcon.IsValid)
                iconCount = 5;
            if (viewInfo.FourthCustomIcon.IsValid) {
                if (!viewInfo.FifthCustomIcon.IsValid)
                    iconCount = 4;
            }
            if (!viewInfo.FourthCustomIcon.IsValid)
                if (!viewInfo.FifthCustomIcon.IsValid)
                    iconCount = 3;
        }
        #endregion
    }
    #endregion
    #region DrawFormulaConditionalFormattingPreview
    public class DrawFormulaConditionalFormattingPreview : DrawConditionalFormattingPreviewBase, CYMENEX.Office.Drawing.IPatternLinePaintingSupport {
        readonly CYMENEX.SyvoRia.ISpreadsheetControl control;
        readonly CYMENEX.SyvoRia.Model.MergedDifferentialFormat format;
        CYMENEX.SyvoRia.Drawing.SpreadsheetHorizontalPatternLinePainter horizontalLinePainter;
        CYMENEX.SyvoRia.Drawing.SpreadsheetVerticalPatternLinePainter verticalLinePainter;
        CYMENEX.Office.Drawing.GdiFontInfoMeasurer fontMeasurer;
        CYMENEX.Office.Drawing.FontInfo fontInfo;
        /// <summary>
        /// Line thickness for borders. It is also subtracted from the right and bottom coordinates
        /// so those lines stay inside the rectangle.
        /// </summary>
        const int widthBorder = 1;
        public DrawFormulaConditionalFormattingPreview(CYMENEX.SyvoRia.ISpreadsheetControl control, CYMENEX.SyvoRia.Model.MergedDifferentialFormat format, System.Drawing.Graphics graphics, System.Drawing.Rectangle drawingRectangle) : base(graphics, drawingRectangle) { 
            this.control = control;
            this.format = format;
        }
        private CYMENEX.SyvoRia.Model.DocumentModel DocumentModel { get { return ((CYMENEX.SyvoRia.Internal.InnerSpreadsheetDocumentServer)control.InnerControl).DocumentModel; } }
        public CYMENEX.Office.Layout.DocumentLayoutUnitConverter UnitConverter { get { return DocumentModel.LayoutUnitConverter; } }
        public System.Drawing.Color SkinForeColor { get { return DocumentModel.SkinForeColor; } }
        /// <summary>
        /// The order matters: the fill goes underneath, and the text is drawn last so neither the
        /// fill nor the borders cover it.
        /// </summary>
        protected override void DrawCore(System.Drawing.Rectangle drawingRectangle) {
            DrawFill(drawingRectangle);
            DrawBorder(drawingRectangle);
            DrawText(drawingRectangle);
        }
        #region DrawFill
        /// <summary>
        /// A null or default format draws no fill, leaving whatever is already on the surface.
        /// </summary>
        private void DrawFill(System.Drawing.Rectangle drawingRectangle) {
            if (format != null && !format.IsDefault)
                CYMENEX.SyvoRia.Forms.Design.FillPreviewPainter.DrawFill(DocumentModel, format.Fill, Graphics, drawingRectangle);
        }
        #endregion
        #region DrawBorder
        private void DrawBorder(System.Drawing.Rectangle drawingRectangle) {
            if (format == null || format.IsDefault)
                return;
            // Painters are created lazily on the first bordered draw and then reused by later
            // draws on the same instance.
            InitializeBorderPainters(control);
            DrawLeftBorder(drawingRectangle);
            DrawRightBorder(drawingRectangle);
            DrawTopBorder(drawingRectangle);
            DrawBottomBorder(drawingRectangle);
        }
        private void DrawLeftBorder(System.Drawing.Rectangle drawingRectangle) {
            var lineStyle = GetNotNullableBorderLineStyle(format.Border.LeftLineStyle);
            var line = DocumentModel.DefaultBorderLineRepository.GetPatternLineByType(lineStyle);
            System.Drawing.Point start = new System.Drawing.Point(drawingRectangle.X, drawingRectangle.Y);
            // The end point is Height-1 below the top, so for a 20-pixel-high rectangle at Y=0 the
            // line runs from row 0 to row 19.
            System.Drawing.Point end = new System.Drawing.Point(drawingRectangle.X, drawingRectangle.Y + drawingRectangle.Height - widthBorder);
            DrawBorderCore(verticalLinePainter, line, start, end, GetNotEmptyColor(format.Border.LeftColor));
        }
        private void DrawRightBorder(System.Drawing.Rectangle drawingRectangle) {
            var lineStyle = GetNotNullableBorderLineStyle(format.Border.RightLineStyle);
            var line = DocumentModel.DefaultBorderLineRepository.GetPatternLineByType(lineStyle);
            System.Drawing.Point start = new System.Drawing.Point(drawingRectangle.X + drawingRectangle.Width - widthBorder, drawingRectangle.Y);
            System.Drawing.Point end = new System.Drawing.Point(drawingRectangle.X + drawingRectangle.Width - widthBorder, drawingRectangle.Y + drawingRectangle.Height - widthBorder);
            DrawBorderCore(verticalLinePainter, line, start, end, GetNotEmptyColor(format.Border.RightColor));
        }
        private void DrawTopBorder(System.Drawing.Rectangle drawingRectangle) {
            var lineStyle = GetNotNullableBorderLineStyle(format.Border.TopLineStyle);
            var line = DocumentModel.DefaultBorderLineRepository.GetPatternLineByType(lineStyle);
            System.Drawing.Point start = new System.Drawing.Point(drawingRectangle.X, drawingRectangle.Y);
            System.Drawing.Point end = new System.Drawing.Point(drawingRectangle.X + drawingRectangle.Width - widthBorder, drawingRectangle.Y);
            DrawBorderCore(verticalLinePainter, line, start, end, GetNotEmptyColor(format.Border.TopColor));
        }
        private void DrawBottomBorder(System.Drawing.Rectangle drawingRectangle) {
            var lineStyle = GetNotNullableBorderLineStyle(format.Border.BottomLineStyle);
            var line = DocumentModel.DefaultBorderLineRepository.GetPatternLineByType(lineStyle);
            System.Drawing.Point start = new System.Drawing.Point(drawingRectangle.X, drawingRectangle.Y + drawingRectangle.Height - widthBorder);
            System.Drawing.Point end = new System.Drawing.Point(drawingRectangle.X + drawingRectangle.Width - widthBorder, drawingRectangle.Y + drawingRectangle.Height - widthBorder);
            DrawBorderCore(verticalLinePainter, line, start, end, GetNotEmptyColor(format.Border.BottomColor));
        }
        /// <summary>
        /// The border line object decides the dash pattern and calls back into this class's
        /// IPatternLinePaintingSupport members through the painter.
        /// </summary>
        private void DrawBorderCore(CYMENEX.SyvoRia.Drawing.SpreadsheetPatternLinePainter linePainter, CYMENEX.SyvoRia.Layout.BorderLine borderLine, System.Drawing.Point start, System.Drawing.Point end, System.Drawing.Color color) {
            borderLine.Draw(linePainter, start, end, color, widthBorder);
        }
        private void InitializeBorderPainters(CYMENEX.SyvoRia.ISpreadsheetControl control) {
            CYMENEX.Office.Layout.DocumentLayoutUnitConverter converter = ((CYMENEX.SyvoRia.Internal.InnerSpreadsheetDocumentServer)control.InnerControl).DocumentModel.LayoutUnitConverter;
            // This instance is passed as the painting support, so every line the painter produces
            // is drawn on this preview's Graphics.
            if (horizontalLinePainter == null) {
                horizontalLinePainter = new CYMENEX.SyvoRia.Drawing.SpreadsheetHorizontalPatternLinePainter(this, converter);
            }
            if (verticalLinePainter == null) {
                verticalLinePainter = new CYMENEX.SyvoRia.Drawing.SpreadsheetVerticalPatternLinePainter(this, converter);
            }
        }
        /// <summary>
        /// A side with no line style set is treated as None.
        /// </summary>
        private CYMENEX.Export.Xl.XlBorderLineStyle GetNotNullableBorderLineStyle(CYMENEX.Export.Xl.XlBorderLineStyle? lineStyle) {
            if (!lineStyle.HasValue)
                return CYMENEX.Export.Xl.XlBorderLineStyle.None;

            return lineStyle.Value;
        }
        /// <summary>
        /// Empty colours, and null colours in the overload below, fall back to the skin's
        /// foreground colour so borders and text stay visible on the skin background.
        /// </summary>
        private System.Drawing.Color GetNotEmptyColor(System.Drawing.Color color) {
            if (!CYMENEX.Utils.DXColor.IsEmpty(color))
                return color;

            return SkinForeColor;
        }
        private System.Drawing.Color GetNotEmptyColor(System.Drawing.Color? color) {
            if (!color.HasValue)
                return SkinForeColor;

            return GetNotEmptyColor(color.Value);
        }
        #endregion
        #region DrawText
        /// <summary>
        /// A fresh measurer is created on every call, and the font info is rebuilt from it, so
        /// measuring always uses the current unit converter. A null or default format shows the
        /// localised formula-preview text in the skin colour. Otherwise the localised sample string
        /// is drawn in the format's font colour.
        /// </summary>
        private void DrawText(System.Drawing.Rectangle drawingRectangle) {
            InitializeFontInfoMeasurer();
            System.Drawing.Size textSize;
            string text;
            System.Drawing.Color textColor;
            if (format == null || format.IsDefault) {
                InitializeDefaultFontInfo();
                text = CYMENEX.SyvoRia.Localization.SyvoRiaLocalizer.GetString(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.FormulaPreview);
                textColor = SkinForeColor;
            } else {
                InitializeFontInfo(format);
                text = CYMENEX.SyvoRia.Localization.SyvoRiaLocalizer.GetString(CYMENEX.SyvoRia.Localization.SyvoRiaStringId.AaBbCcYyZz);
                textColor = GetNotEmptyColor(format.Font.Color);
            }
            // The measured size centres the text. For example, a 100x30 rectangle at (0,0) with
            // 60x14 text places it at (20,8).
            textSize = fontMeasurer.MeasureString(text, fontInfo);
            System.Drawing.Point textCoordinates = new System.Drawing.Point(drawingRectangle.X + (drawingRectangle.Width / 2 - textSize.Width / 2),
                drawingRectangle.Y + (drawingRectangle.Height / 2 - textSize.Height / 2));
            CYMENEX.Utils.Text.TextUtils.DrawString(Graphics, text, fontInfo.Font, textColor, textCoordinates);
            // Underline is nullable, so an unset value draws no underline, just like None.
            if (format != null && format.Font.Underline != null && format.Font.Underline != CYMENEX.Export.Xl.XlUnderlineType.None)
                DrawUnderline(textCoordinates, textSize, textColor);
        }
        private void DrawUnderline(System.Drawing.Point topLeft, System.Drawing.Size textSize, System.Drawing.Color drawingColor) {
            if (format.Font.Underline.Value == CYMENEX.Export.Xl.XlUnderlineType.Single)
                DrawUnderlineCore(topLeft, textSize, drawingColor, 1, 2);
            else if (format.Font.Underline.Value == CYMENEX.Export.Xl.XlUnderlineType.Double) {
                DrawUnderlineCore(topLeft, textSize, drawingColor, 1, 1);
                DrawUnderlineCore(topLeft, textSize, drawingColor, 1, 3);
            }
        }
        /// <summary>
        /// The line runs from the text's left edge to xOffset pixels short of its measured width,
        /// at a height of top + textHeight - yOffset.
        /// </summary>
        private void DrawUnderlineCore(System.Drawing.Point topLeft, System.Drawing.Size textSize, System.Drawing.Color drawingColor, int xOffset, int yOffset) {
            System.Drawing.Point lineStart = new System.Drawing.Point(topLeft.X, topLeft.Y + textSize.Height - yOffset);
            System.Drawing.Point lineFinish = new System.Drawing.Point(topLeft.X + textSize.Width - xOffset, topLeft.Y + textSize.Height - yOffset);
            Graphics.DrawLine(new System.Drawing.Pen(drawingColor), lineStart, lineFinish);
        }
        private void InitializeFontInfoMeasurer() {
            fontMeasurer = new CYMENEX.SyvoRia.Drawing.PureGdiFontInfoMeasurer(UnitConverter);
        }
        private void InitializeDefaultFontInfo() {
            fontInfo = new CYMENEX.Office.Drawing.WindowsPlatformFontInfo(fontMeasurer, "Calibri", 22, false, false, false, false, false, false, null);
        }
        /// <summary>
        /// Unset nullable flags count as false. The family and size stay fixed at Calibri 22, so
        /// only bold, italic and strikethrough vary with the format.
        /// </summary>
        private void InitializeFontInfo(CYMENEX.SyvoRia.Model.MergedDifferentialFormat format) {
            bool bold = (format.Font.Bold.HasValue && format.Font.Bold.Value) ? true : false;
            bool italic = (format.Font.Italic.HasValue && format.Font.Italic.Value) ? true : false;
            bool strikethrough = (format.Font.StrikeThrough.HasValue && format.Font.StrikeThrough.Value) ? true : false;
            fontInfo = new CYMENEX.Office.Drawing.WindowsPlatformFontInfo(fontMeasurer, "Calibri", 22, bold, italic, strikethrough, false, false, false, null);
        }
        #endregion
        #region IPatternLinePaintingSupport
        /// <summary>
        /// Converts the library pen to a GDI pen for this single call and disposes the GDI pen
        /// afterwards.
        /// </summary>
        public void DrawLine(CYMENEX.Drawing.DXPen pen, float x1, float y1, float x2, float y2) {
            using (System.Drawing.Pen gdiPen = CYMENEX.Drawing.Internal.SystemDrawingConverter.CreatePen(pen))
                Graphics.DrawLine(gdiPen, x1, y1, x2, y2);
        }
        public void DrawLines(CYMENEX.Drawing.DXPen pen, System.Drawing.PointF[] points) {
            using (System.Drawing.Pen gdiPen = CYMENEX.Drawing.Internal.SystemDrawingConverter.CreatePen(pen))
                Graphics.DrawLines(gdiPen, points);
        }
        /// <summary>
        /// The converted GDI brush is passed directly to FillPath.
        /// </summary>
        public void FillPath(CYMENEX.Drawing.DXBrush brush, CYMENEX.Drawing.DXGraphicsPath path) {
            Graphics.FillPath(CYMENEX.Drawing.Internal.SystemDrawingConverter.CreateBrush(brush), CYMENEX.Drawing.Internal.SystemDrawingConverter.UnwrapGraphicsPath(path));
        }
        /// <summary>
        /// Brushes and pens handed to the line painters are library objects, and ReleaseBrush and
        /// ReleasePen dispose them.
        /// </summary>
        public CYMENEX.Drawing.DXBrush GetBrush(System.Drawing.Color color) {
            return new CYMENEX.Drawing.DXSolidBrush(color);
        }
        public CYMENEX.Drawing.DXPen GetPen(System.Drawing.Color color, float thickness) {
            return new CYMENEX.Drawing.DXPen(color, thickness);
        }
        public CYMENEX.Drawing.DXPen GetPen(System.Drawing.Color color) {
            return new CYMENEX.Drawing.DXPen(color);
        }
        public void ReleaseBrush(CYMENEX.Drawing.DXBrush brush) {
            brush.Dispose();
        }
        public void ReleasePen(CYMENEX.Drawing.DXPen pen) {
            pen.Dispose();
        }
        #endregion
    }
    #endregion
}
