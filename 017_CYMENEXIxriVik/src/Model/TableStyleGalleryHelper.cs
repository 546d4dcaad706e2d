/*
 * Builds preview data for a table-style gallery. It computes a hash from a style's border,
 * text-color and cell-setting indices, and finds the table that holds the current selection. It
 * renders a style as a bitmap by copying that style into a scratch document, inserting a 5×5 table
 * that uses it, and painting the table cell by cell. Cell backgrounds are painted before borders,
 * and each cell also gets a short line drawn in its text color.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Commands;
using System.Collections.Generic;
using System;

namespace CYMENEX.IxriVik.Model {
	#region TableStyleGalleryHelper
	public static class TableStyleGalleryHelper {
		/// <summary>
		/// Combines the indices of the six table borders, then the character fore-color index and
		/// the cell general-settings index, into one value.
		/// </summary>
		static int CalculateHashCore(ITableStyle tableStyle) {
			TableBorders borders = tableStyle.TableProperties.Borders;
			int result = HashCodeHelper.Start(
				borders.BottomBorder.Index,
				borders.InsideHorizontalBorder.Index,
				borders.InsideVerticalBorder.Index,
				borders.LeftBorder.Index,
				borders.RightBorder.Index,
				borders.TopBorder.Index);
			return HashCodeHelper.Finish(result, tableStyle.CharacterProperties.ForeColorIndex, tableStyle.TableCellProperties.GeneralSettings.Index);
		}
		public static int CalculateHash(TableStyle tableStyle) {
			// When conditional entries exist, the hash covers only those entries, in dictionary
			// enumeration order, and the style's own properties are not hashed directly.
			if (tableStyle.HasConditionalStyleProperties) {
				List<int> styleHashes = new List<int>();
				foreach (KeyValuePair<ConditionalTableStyleFormattingTypes, TableConditionalStyle> item in tableStyle.ConditionalStyleProperties.Items) {
					TableConditionalStyle conditionalStyle = item.Value;
					if (conditionalStyle != null)
						styleHashes.Add(CalculateHashCore(conditionalStyle));
				}
				return HashCodeHelper.CalculateInt32List(styleHashes);
			}
			else
				return CalculateHashCore(tableStyle);
		}
		/// <summary>
		/// Returns a table only when the paragraphs at both ends of the selection lie in cells of
		/// the same table. Otherwise it returns null, including when either end is outside a table.
		/// </summary>
		public static Table GetSourceTable(DocumentModel documentModel) {
			DocumentModelPosition startPosition = documentModel.Selection.Interval.Start;
			DocumentModelPosition endPosition = documentModel.Selection.Interval.End;
			TableCell startCell = documentModel.ActivePieceTable.Paragraphs[startPosition.ParagraphIndex].GetCell();
			TableCell endCell = documentModel.ActivePieceTable.Paragraphs[endPosition.ParagraphIndex].GetCell();
			if (startCell != null && endCell != null && startCell.Table == endCell.Table)
				return startCell.Table;
			return null;
		}
		public static Bitmap CreateBitmap(DocumentModel sourceDocumentModel, Table sourceTable, StyleFormattingBase currentStyleFormatting, int width, int height, int cellWidth, int cellHeight, float scaleFactor) {
			// The scratch document shares the source's format dependencies and theme, so copied
			// colors can resolve the same way.
			DocumentModel docModel = new DocumentModel(sourceDocumentModel.DocumentFormatsDependencies);
			docModel.CopyUseTheme(sourceDocumentModel);
			TableStyleCollection styles = docModel.TableStyles;
			// The table-style collection is emptied before the copy, and the inserted table's
			// style index is then looked up by the copied style's name.
			while (styles.Count > 0) {
				styles.RemoveLastStyle();
			}
			TableStyle style = sourceDocumentModel.TableStyles.GetStyleById(currentStyleFormatting.StyleId);
			docModel.BeginUpdate();
			try {
				// Copy runs between BeginUpdate and EndUpdate, and the finally block ensures
				// EndUpdate runs even if the copy throws.
				style.Copy(docModel);
			}
			finally {
				docModel.EndUpdate();
			}
			Rectangle rect = new Rectangle(0, 0, width, height);
			PieceTable pieceTable = docModel.ActivePieceTable;
			Table t = pieceTable.InsertTable(docModel.ActivePieceTable.DocumentStartLogPosition, 5, 5);
			t.StyleIndex = styles.GetStyleIndexByName(style.StyleName);
			if (sourceTable != null) {
				// Copying the source table's TableLook makes the preview use the same look
				// settings as the selected table. With no source table, the new table's default
				// look is kept.
				t.TableLook = sourceTable.TableLook;
			}
			Bitmap img = new Bitmap(rect.Width, rect.Height);
			using (Graphics g = Graphics.FromImage(img)) {
				DrawGalleryBackground(Color.FromArgb(255, 255, 255), g, rect);
				// Cell size and the 2-pixel margin are scaled by scaleFactor. Backgrounds are
				// painted before borders so borders stay on top.
				int cellWidthMaldImage = GetActualValue(cellWidth, scaleFactor);
				int cellHeightMaldImage = GetActualValue(cellHeight, scaleFactor);
				int leftImageLocation = GetActualValue(2, scaleFactor);
				int topImageLocation = GetActualValue(2, scaleFactor);
				DrawStyleBackground(g, t, cellWidthMaldImage, cellHeightMaldImage, leftImageLocation, topImageLocation);
				DrawBorders(g, t, cellWidthMaldImage, cellHeightMaldImage, leftImageLocation, topImageLocation, scaleFactor);
			}
			return img;
		}
		static int GetActualValue(int rawValue, float scaleFactor) {
			// Rounds half to even. Example: 3 × 1.5 = 4.5 gives 4, while 5 × 1.5 = 7.5 gives 8.
			return (int)Math.Round((double)(rawValue * scaleFactor));
		}
		public static void DrawGalleryBackground(Color backgroundColor, Graphics graphics, Rectangle rect) {
			// Skipped when DXColor reports the color as transparent or empty, leaving the bitmap's
			// existing pixels.
			if (!DXColor.IsTransparentOrEmpty(backgroundColor)) {
				using (SolidBrush brush = new SolidBrush(backgroundColor))
					graphics.FillRectangle(brush, rect);
			}
		}
		static void DrawBordersCore(TableCell cell, Graphics graphics, int leftImageLocation, int topImageLocation, int cellWidth, int cellHeight, float scaleFactor) {
			// Cells are placed on a uniform grid by IndexInRow and RowIndex, not by their real
			// widths. Example: cellWidth 20, left margin 2 and IndexInRow 3 give left = 62 and
			// right = 82.
			int left = leftImageLocation + cellWidth * cell.IndexInRow;
			int top = topImageLocation + cellHeight * cell.RowIndex;
			int right = left + cellWidth;
			int bottom = top + cellHeight;
			Point leftTopPoint = new Point(left, top);
			Point leftBottomPoint = new Point(left, bottom);
			Point rightTopPoint = new Point(right, top);
			Point rightBottomPoint = new Point(right, bottom);
			// The "inside" points are shifted one pixel right and down. DrawBorder uses them for
			// wide borders.
			Point leftTopPointInside = new Point(left + 1, top + 1);
			Point leftBottomPointInside = new Point(left + 1, bottom + 1);
			Point rightTopPointInside = new Point(right + 1, top + 1);
			Point rightBottomPointInside = new Point(right + 1, bottom + 1);
			DrawBorder(cell.GetActualLeftCellBorder(), leftTopPoint, leftBottomPoint, leftTopPointInside, leftBottomPointInside, graphics);
			DrawBorder(cell.GetActualRightCellBorder(), rightTopPoint, rightBottomPoint, rightTopPointInside, rightBottomPointInside, graphics);
			DrawBorder(cell.GetActualTopCellBorder(), leftTopPoint, rightTopPoint, leftTopPointInside, rightTopPointInside, graphics);
			DrawBorder(cell.GetActualBottomCellBorder(), leftBottomPoint, rightBottomPoint, leftBottomPointInside, rightBottomPointInside, graphics);
			// The short line drawn last stands in for text, in the color of the cell's first run.
			DrawCharacterLine(cell, left, top, graphics, scaleFactor);
		}
		public static void DrawBorder(BorderBase border, Point start, Point finish, Point startBold, Point finishBold, Graphics graphics) {
			// Nil and None borders draw nothing.
			if (border.Style == BorderLineStyle.Nil || border.Style == BorderLineStyle.None)
				return;
			Color color = border.GetColor();
			if (color == Color.Empty)
				color = Color.Black;
			using (Pen pen = new Pen(color)) {
				// Borders wider than 20 are drawn on the shifted line, plus two one-pixel stubs
				// that reach startBold from its left and from above. Narrower borders use the
				// plain edge.
				if (border.Width > 20) {
					graphics.DrawLine(pen, startBold, finishBold);
					graphics.DrawLine(pen, new Point(startBold.X - 1, startBold.Y), startBold);
					graphics.DrawLine(pen, new Point(startBold.X, startBold.Y - 1), startBold);
				}
				else
					graphics.DrawLine(pen, start, finish);
			}
		}
		static void DrawCharacterLine(TableCell cell, int horizontalCellLocation, int verticalCellLocation, Graphics graphics, float scaleFactor) {
			PieceTable pieceTable = cell.DocumentModel.ActivePieceTable;
			ParagraphIndex startParagraphIndex = cell.StartParagraphIndex;
			// The color comes from the first run of the cell's first paragraph. An empty color
			// falls back to black.
			RunIndex runIndex = pieceTable.Paragraphs[startParagraphIndex].FirstRunIndex;
			Color foreColor = pieceTable.Runs[runIndex].GetForeColor();
			if (foreColor == Color.Empty)
				foreColor = Color.Black;
			using (Pen pen = new Pen(foreColor)) {
				// At scale 1 the line runs from (x+4, y+5) to (x+9, y+5) relative to the cell's
				// top-left corner.
				graphics.DrawLine(pen, horizontalCellLocation + GetActualValue(4, scaleFactor), verticalCellLocation + GetActualValue(5, scaleFactor), horizontalCellLocation + GetActualValue(9, scaleFactor), verticalCellLocation + GetActualValue(5, scaleFactor));
			}
		}
		static void DrawBorders(Graphics graphics, Table table, int cellWidth, int cellHeight, int leftImageLocation, int topImageLocation, float scaleFactor) {
			// The closure captures the graphics object and the layout values, so ForEachCell can
			// supply just the cell.
			TableCellProcessorDelegate func = delegate(TableCell cell) {
				DrawBordersCore(cell, graphics, leftImageLocation, topImageLocation, cellWidth, cellHeight, scaleFactor);
			};
			table.ForEachCell(func);
		}
		static void DrawStyleBackgroundCore(TableCell cell, Graphics graphics, int leftImageLocation, int topImageLocation, int cellWidth, int cellHeight) {
			int left = leftImageLocation + cellWidth * cell.IndexInRow;
			int top = topImageLocation + cellHeight * cell.RowIndex;
			// The brush is disposed after each cell's fill.
			using (Brush brush = new SolidBrush(cell.GetActualBackgroundColor())) {
				graphics.FillRectangle(brush, left, top, cellWidth, cellHeight);
			}
		}
		static void DrawStyleBackground(Graphics graphics, Table table, int cellWidth, int cellHeight, int leftImageLocation, int topImageLocation) {
			TableCellProcessorDelegate func = delegate(TableCell cell) {
				DrawStyleBackgroundCore(cell, graphics, leftImageLocation, topImageLocation, cellWidth, cellHeight);
			};
			table.ForEachCell(func);
		}
	}
	#endregion
}
