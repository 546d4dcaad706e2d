/*
 * Builds the HTML for rotated text in a spreadsheet cell, doing all the work inside the
 * constructor and appending elements to the supplied baseDivision. The rotation angle is
 * normalized first, and then one of two paths runs. A bordered cell that is neither merged nor
 * drawn with gridlines gets a skewed background div carrying its borders, and CalcAlignment
 * computes its text offset. Every other cell gets its offset from the vertical and horizontal
 * alignment helpers. Both paths end in CompileElement, which wraps the text control in a div moved
 * with a CSS translate and rotate. The steps read and rewrite the shared fields degree, textBound
 * and shift, so their order matters.
 */
#region Using Directives
using CYMENEX.Export.Xl;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.XtraPrinting.Export.Web;
using CYMENEX.XtraPrinting.HtmlExport;
using CYMENEX.XtraPrinting.HtmlExport.Controls;
using CYMENEX.SyvoRia.Model;
using System;
using System.Drawing;

#endregion

namespace CYMENEX.SyvoRia.Export.Html {
	public class RotateRectangle {
		readonly DXHtmlDivision result;
		readonly DXHtmlLiteralControl textControl;
		readonly ICell cell;
		readonly IActualCellAlignmentInfo alignment;
		readonly IActualBorderInfo borders;
		readonly DocumentModel documentModel;

		/// <summary>
		/// Holds the text box size in pixels. CalculateMultiLineText narrows it and makes it taller
		/// when wrapping, so every later geometry step sees the wrapped size.
		/// </summary>
		Size textBound;
		Size spaceCell;
		/// <summary>
		/// Holds the final CSS translate, with Width as x and Height as y; either part may be
		/// negative.
		/// </summary>
		Size shift;
		readonly bool isMergedCell;
		readonly bool isGridlines;
		double alfaRad;
		double bettaRad;
		/// <summary>
		/// CalculateAngle rewrites this value. Inputs above 90 lose 90 and stay positive, and other
		/// inputs are negated, so DegreeLessThan separates the two groups (0 stays 0).
		/// </summary>
		int degree;

		bool longText;

		public RotateRectangle(ICell cell, Size space, Size textBound, DXHtmlLiteralControl textControl, bool isMergedCell, bool isGridlines, DXHtmlDivision baseDivision) {
			this.cell = cell;
			this.documentModel = cell.DocumentModel;
			this.alignment = cell.ActualAlignment;
			this.borders = cell.ActualBorder;
			this.spaceCell = space;
			this.textBound = textBound;
			this.textControl = textControl;
			this.isMergedCell = isMergedCell;
			this.isGridlines = isGridlines;
			longText = false;
			result = baseDivision;
			degree = documentModel.UnitConverter.ModelUnitsToDegree(alignment.TextRotation);
			// This call must stay last, because InitCalculation reads every field set above.
			InitCalculation();
		}
		bool DegreeLessThan { get { return degree < 0; } }
		public bool IsVerticalRotatedText { get { return degree == 90 || degree == -90; } }
		public bool IsParallelogram { get { return IsBorder() && !isMergedCell && !isGridlines; } }

		bool IsBorder() {
			if (borders.LeftLineStyle != XlBorderLineStyle.None) return true;
			if (borders.BottomLineStyle != XlBorderLineStyle.None) return true;
			if (borders.RightLineStyle != XlBorderLineStyle.None) return true;
			return borders.TopLineStyle != XlBorderLineStyle.None;
		}
		void InitCalculation() {
			// CalculateAngle runs first because it rewrites degree and sets the angles that every
			// later step uses.
			CalculateAngle();
			if (IsParallelogram) {
				// Gives the skew's horizontal offset across the cell height. For example, a height
				// of 20 with betta at 45 degrees gives tan 1, so prefix is 20.
				int prefix = (int)(spaceCell.Height * Math.Tan(bettaRad));
				CalculateMultiLineText(spaceCell.Width);
				shift = CalculatAfterShift();
				DXHtmlDivision parallelogram = CompaleParallelogramElement(prefix);
				parallelogram.Style.Add(DXHtmlTextWriterStyle.BackgroundColor, HtmlConvert.ToHtml(cell.ActualBackgroundColor));
				// Scales shift.Width by tan betta twice, truncating after each step. For example,
				// 10 with betta at 60 degrees gives 17, then 29. The result becomes
				// CalcAlignment's prefix argument.
				var width = (int)(shift.Width * Math.Round(Math.Tan(bettaRad), 3));
				width = (int)(width * Math.Round(Math.Tan(bettaRad), 3));

				shift = CalcAlignment(width);
				AddChildToControl(result, parallelogram);
				CompileElement(result);
			} else {
				int maxRotatedWidth = RotatedTextUtils.GetMaxRotatedWidth(textBound.Height, spaceCell.Height, degree);
				CalculateMultiLineText(maxRotatedWidth);
				// Must run after wrapping so it uses the wrapped textBound. The alignment steps
				// then adjust or overwrite its result.
				shift = CalculatAfterShift();
				CalculateVerticalAlignment();
				CalculateHorizontalAlignment();
				CompileElement(result);
			}
		}
		void CalculateMultiLineText(int width) {
			// Wraps only when WrapText is set and the text is more than 2 px wider than the
			// allowed width. The width must be positive here, or the division and modulo throw.
			if (cell.Alignment.WrapText && width < textBound.Width - 2) {
				// Computes the ceiling of (textWidth + 2) / width. For example, a textWidth of 100
				// with width 40 gives 102 / 40 = 2 remainder 22, so 3 lines. The box then becomes
				// 38 wide and three times as tall.
				int mod = (textBound.Width + 2) % width;
				int countLine = (textBound.Width + 2) / width;
				if (mod > 0) countLine++;
				textBound.Width = width - 2;
				textBound.Height *= countLine;
				longText = true;
			}
		}

		DXHtmlDivision CompaleParallelogramElement(int width) {
			DXHtmlDivision parallelogram = new DXHtmlDivision();

			Size innerBorder = BorderCorrection(new Size(spaceCell.Width, spaceCell.Height));
			parallelogram.Style.Add(DXHtmlTextWriterStyle.Height, ConvertPixelToString(innerBorder.Height));
			parallelogram.Style.Add(DXHtmlTextWriterStyle.Width, ConvertPixelToString(innerBorder.Width));
			AddTransform(parallelogram, MatrixTransform(width));
			AddBorders(parallelogram);
			AddChildToControl(result, parallelogram);
			return parallelogram;
		}
		Size CalcAlignment(int prefix) {
			Size point = new Size();
			// The text starts one text height up. For non-negative degree, x starts at minus the
			// text width times cos alfa, or minus the full width when truncation gives 0.
			point.Height = -textBound.Height;
			if (!DegreeLessThan) {
				point.Width = -(int)(textBound.Width * Math.Cos(alfaRad));
				if (point.Width == 0)
					point.Width = -textBound.Width;
			}
			// Here prefix is the argument, and shift.Width is still the CalculatAfterShift value,
			// because shift is reassigned only after this method returns.
			switch (alignment.Horizontal) {
				case (XlHorizontalAlignment.Left):
				case (XlHorizontalAlignment.Fill):
				case (XlHorizontalAlignment.Distributed):
					if (DegreeLessThan)
						point.Width = textBound.Height + prefix + 2;
					break;
				case (XlHorizontalAlignment.Right):
					if (DegreeLessThan) point.Width += spaceCell.Width - 2;
					else point.Width += spaceCell.Width - prefix - 2 - shift.Width;
					break;
				case (XlHorizontalAlignment.General):
					if (DegreeLessThan&&degree>-90) point.Width += spaceCell.Width - 2;
					else point.Width += textBound.Height + prefix + 2;
					break;
				default:
					int height = textBound.Height + prefix + 2;
					if (DegreeLessThan) point.Width += ((spaceCell.Width - height) >> 1) + height;
					else point.Width += (spaceCell.Width - prefix - 2 - shift.Width) >> 1;
					break;
			}
			if (alignment.Vertical != XlVerticalAlignment.Bottom) {
				// Measures Top and Center offsets along the slanted axis, then splits them into x
				// and y using sin betta and sin alfa. For example, a cell height of 50 with alfa
				// at 30 degrees gives a slanted length of 100.
				var highlightPoint = (int)(spaceCell.Height / Math.Sin(alfaRad));
				if (alignment.Vertical == XlVerticalAlignment.Top) highlightPoint -= textBound.Width + prefix;
				if (alignment.Vertical == XlVerticalAlignment.Center) highlightPoint = (highlightPoint - textBound.Width) >> 1;
				if (DegreeLessThan) point.Width += (int)(highlightPoint * Math.Sin(bettaRad));
				else point.Width -= (int)(highlightPoint * Math.Sin(bettaRad));
				point.Height -= (int)(highlightPoint * Math.Sin(alfaRad));
			}
			else {
				if (borders.BottomLineStyle != XlBorderLineStyle.None)
					point.Height -= BorderInfo.LinePixelThicknessTable[borders.BottomLineStyle];
			}
			return point;
		}
		void AddBorders(DXHtmlDivision element) {
			AddBorder(element, borders.TopLineStyle, "top", borders.TopColorIndex);
			AddBorder(element, borders.LeftLineStyle, "left", borders.LeftColorIndex);
			AddBorder(element, borders.BottomLineStyle, "bottom", borders.BottomColorIndex);
			// Skips the right border when the next visible cell to the right also has a right
			// border. Hidden cells are stepped over, and reaching a missing cell ends the search
			// and keeps the border.
			if (borders.RightLineStyle != XlBorderLineStyle.None) {
				int count = 1;
				ICell nextCell = null;
				do {
					nextCell = cell.Sheet.TryGetCell(cell.ColumnIndex + count++, cell.RowIndex) as ICell;
				} while (nextCell != null && !nextCell.IsVisible());
				if (nextCell == null || nextCell.ActualBorder.RightLineStyle == XlBorderLineStyle.None)
					AddBorder(element, borders.RightLineStyle, "right", borders.RightColorIndex);
			}
		}
		void AddBorder(DXHtmlDivision element, XlBorderLineStyle style, string border, int colorIndex) {
			if (style != XlBorderLineStyle.None) {
				// An Auto color is drawn black; any other color resolves through the palette and
				// theme colors.
				Color color = GetBorderColor(documentModel.Cache.ColorModelInfoCache[colorIndex], documentModel);
				element.Style.Add("border-" + border + "-style", ExportTextStyle.BorderStyles.Value[style]);
				element.Style.Add("border-" + border + "-color", HtmlConvert.ToHtml(color));
				element.Style.Add("border-" + border + "-width", DXWebUnit.Pixel(BorderInfo.LinePixelThicknessTable[style]).ToString());
			}
		}
		Color GetBorderColor(ColorModelInfo colorInfo, DocumentModel documentModel) {
			if (colorInfo.Auto)
				return Color.Black;
			return colorInfo.ToRgb(documentModel.StyleSheet.Palette, documentModel.OfficeTheme.Colors);
		}
		string MatrixTransform(int width) {
			// The CSS matrix is a horizontal skew by tan betta plus an x shift of half the width,
			// with opposite signs for negative and non-negative degree. For example, betta at 60
			// degrees, width 34 and a negative degree give matrix(1, 0, -1.732, 1, 17, 0).
			var matrix = Math.Round(Math.Tan(bettaRad), 3);
			if (DegreeLessThan)
				matrix = -matrix;
			else
				width = -width;
			return string.Format("matrix(1, 0, {0}, 1, {1}, 0)", matrix, width >> 1);
		}
		Size BorderCorrection(Size size) {
			// Subtracts each present border's pixel thickness, then gives the height back 2 px if
			// a top or bottom border exists.
			bool isHorTrans = false;
			if (borders.LeftLineStyle != XlBorderLineStyle.None)
				size.Width -= BorderInfo.LinePixelThicknessTable[borders.LeftLineStyle];
			if (borders.BottomLineStyle != XlBorderLineStyle.None) {
				size.Height -= BorderInfo.LinePixelThicknessTable[borders.BottomLineStyle];
				isHorTrans = true;
			}
			if (borders.RightLineStyle != XlBorderLineStyle.None)
				size.Width -= BorderInfo.LinePixelThicknessTable[borders.RightLineStyle];
			if (borders.TopLineStyle != XlBorderLineStyle.None) {
				size.Height -= BorderInfo.LinePixelThicknessTable[borders.TopLineStyle];
				isHorTrans = true;
			}
			if (isHorTrans)
				size.Height += 2;
			return size;
		}
		Size CalculatAfterShift() {
			// Returns the pair (textHeight·sin alfa, textHeight·cos alfa + textWidth·cos betta),
			// with trig values rounded to 3 decimals and products truncated. For example, height
			// 20, width 100 and alfa at 30 degrees give (10, 17 + 50) = (10, 67).
			int y = (int)(textBound.Height * Math.Round(Math.Sin(alfaRad), 3));
			int x = (int)(textBound.Height * Math.Round(Math.Cos(alfaRad), 3));
			int xx = (int)(textBound.Width * Math.Round(Math.Cos(bettaRad), 3));
			return new Size(y, x + xx);
		}
		void CalculateAngle() {
			bool z;
			// For example, an input of 120 gives alfa 30, betta 60 and degree 30, while an input
			// of 30 gives the same angles but degree -30.
			if (degree > 90) {
				degree -= 90;
				z = false;
			}
			else {
				z = true;
			}
			alfaRad = RotatedTextUtils.ConvertDegreesToRadian(degree);
			bettaRad = RotatedTextUtils.ConvertDegreesToRadian(90 - degree);
			if (z)
				degree = -degree;
		}
		void CompileElement(DXHtmlDivision parent) {
			DXHtmlDivision textParent = new DXHtmlDivision();
			textParent.Style.Add(DXHtmlTextWriterStyle.Height, ConvertPixelToString(textBound.Height));
			textParent.Style.Add(DXHtmlTextWriterStyle.Width, ConvertPixelToString(textBound.Width));
			if (longText) {
				textParent.Style.Add("word-break", "normal");
				textParent.Style.Add(DXHtmlTextWriterStyle.WordWrap, "normal");
			}
			AddTransform(textParent, RotateMatrixShift());
			AddTransformOrigin(textParent, TransformOrigin());
			AddChildToControl(textParent, textControl);
			AddChildToControl(parent, textParent);
		}
		string TransformOrigin() {
			if (DegreeLessThan) return " bottom left";
			return IsBorder() ? " bottom right" : " top left";
		}
		string RotateMatrixShift() {
			return string.Format("translate({0}px,{1}px) rotate({2}deg)", shift.Width, shift.Height, degree);
		}
		void CalculateHorizontalAlignment() {
			// Computes the rotated text's horizontal span plus 2 px. Right places that span
			// against the cell's right edge, and General does the same unless degree is negative
			// and not -90. Other non-left values center the span.
			int rectHeight = (int)(textBound.Width * Math.Round(Math.Cos(alfaRad), 3)) + 2;
			switch (alignment.Horizontal) {
				case (XlHorizontalAlignment.Left):
				case (XlHorizontalAlignment.Fill):
				case (XlHorizontalAlignment.Distributed):
					shift.Width += 2;
					break;
				case (XlHorizontalAlignment.Right):
					shift.Width = spaceCell.Width - rectHeight;
					break;
				case (XlHorizontalAlignment.General):
					if (!DegreeLessThan || degree == -90) shift.Width = spaceCell.Width - rectHeight;
					else shift.Width += 2;
					break;
				default:
					shift.Width = (spaceCell.Width - rectHeight + shift.Width) >> 1;
					break;
			}
		}
		void CalculateVerticalAlignment() {
			// The reference is the text height for negative degree and the shifted height
			// otherwise. For example, Center with non-negative degree, cell height 50 and shift
			// height 67 gives 25 - 33 = -8.
			int typeShift = DegreeLessThan ? textBound.Height : shift.Height;
			switch (alignment.Vertical) {
				case (XlVerticalAlignment.Top):
					shift.Height -= typeShift - 2;
					break;
				case (XlVerticalAlignment.Bottom):
					shift.Height = spaceCell.Height - typeShift - 2;
					break;
				default:
					if (DegreeLessThan) shift.Height = (spaceCell.Height >> 1) + (shift.Height >> 1) - textBound.Height;
					else shift.Height = (spaceCell.Height >> 1) - (shift.Height >> 1);
					break;
			}
		}
		void AddTransform(DXHtmlDivision control, string value) {
			// The vendor-prefixed copies let browsers without unprefixed transform support apply
			// the same value.
			control.Style.Add("transform", value);
			control.Style.Add("-webkit-transform", value);
			control.Style.Add("-moz-transform", value);
			control.Style.Add("-o-transform", value);
			control.Style.Add("-ms-transform", value);
		}
		void AddTransformOrigin(DXHtmlDivision control, string value) {
			control.Style.Add("transform-origin", value);
			control.Style.Add("-webkit-transform-origin", value);
			control.Style.Add("-moz-transform-origin", value);
			control.Style.Add("-o-transform-origin", value);
			control.Style.Add("-ms-transform-origin", value);
		}
		static string ConvertPixelToString(double value) {
			return new DXWebUnit(value, DXWebUnitType.Pixel).ToString();
		}
		void AddChildToControl(DXWebControlBase parent, DXWebControlBase control) {
			parent.Controls.Add(control);
		}
	}
}
