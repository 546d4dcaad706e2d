/*
 * Computes where each drawing object lands when a worksheet is printed. It reads the drawing's
 * anchor data, asks the drawing box factory for a box starting at the origin, and, if the box's
 * fitted bounds differ from the starting bounds, moves the from/to anchor points by that
 * difference. The result pairs the box with the corrected anchors. Two-cell anchors take their
 * size from the cells between the anchors, or from the stored width and height when rotated to
 * anything other than 0 or 180 degrees; one-cell and absolute anchors always use the stored width
 * and height. Every read or validation of anchor data runs with the workbook's print layout
 * manager disabled, and the manager is re-enabled in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.Print;

namespace CYMENEX.SyvoRia.Model {
	public class ShapeCachedActualInfoHelper : IEnumerable<IDrawingObject> {
		readonly Worksheet sheet;
		readonly DrawingBoxFactory factory;
		/// <summary>
		/// Filled only through AddToCache; GetActualInfo computes a result but never stores it
		/// here.
		/// </summary>
		readonly List<IDrawingActualPrintInfo> cache;
		readonly PrintingAccumulatedOffset accumulatedOffset;
		public ShapeCachedActualInfoHelper(Worksheet sheet, GridCalculator gridCalculator, GridItems gridRows, bool printsWithSheet) {
			this.sheet = sheet;
			this.factory = CreateDrawingBoxFactory(printsWithSheet);
			this.cache = new List<IDrawingActualPrintInfo>();
			this.accumulatedOffset = new PrintingAccumulatedOffset(sheet, gridCalculator, gridRows);
			// Both correction factors are computed once, so later changes to the workbook's
			// compatibility options are not picked up by this instance.
			this.ColumnOffsetCorrectionFactor = this.GetColumnOffsetCorrectionFactor(sheet.Workbook);
			this.RowOffsetCorrectionFactor = this.GetRowOffsetCorrectionFactor(sheet);
		}
		public bool HasCachedDrawingInfos { get { return cache.Count > 0; } }
		DocumentModel DocumentModel { get { return this.sheet.Workbook; } }
		float ColumnOffsetCorrectionFactor { get; set; }
		float RowOffsetCorrectionFactor { get; set; }
		/// <summary>
		/// Overridable hook for choosing the factory; the base version ignores printsWithSheet.
		/// </summary>
		protected virtual DrawingBoxFactory CreateDrawingBoxFactory(bool printsWithSheet) {
			return new DrawingBoxFactory();
		}
		/// <summary>
		/// Returns null when the factory makes no box, or, for two-cell anchors, when the box or
		/// the anchor span is empty.
		/// </summary>
		public IDrawingActualPrintInfo GetActualInfo(IDrawingObject drawing) {
			// The print layout manager is switched off while anchor data is read, and the finally
			// block switches it back on even if GetAnchorData throws.
			sheet.Workbook.DisablePrintLayoutManager();
			AnchorData anchorData;
			try {
				anchorData = drawing.DrawingObject.GetAnchorData();
			} finally {
				sheet.Workbook.EnablePrintLayoutManager();
			}
			if (drawing.AnchorType == AnchorType.TwoCell)
				return CalculateInfoForTwoCellAnchorsDrawing(drawing, anchorData);
			else {
				// The box starts at the origin, so any X/Y in its fitted bounds is the shift that
				// the fitting introduced.
				RectangleF initBounds = new RectangleF(PointF.Empty, this.GetDrawingSize(anchorData));
				IDrawingBox drawingBox = factory.Create(drawing, initBounds);
				if (drawingBox == null)
					return null;
				return CreateDrawingPrintInfo(drawingBox, initBounds, anchorData);
			}
		}
		#region two cell anchors drawing
		DrawingObjectActualPrintInfo CalculateInfoForTwoCellAnchorsDrawing(IDrawingObject drawing, AnchorData anchorData) {
			float angle = drawing.GetRotationAngleInDegrees();
			// Any angle except 0 or 180, for example 90, counts as rotated: the cell span no
			// longer matches the drawing's own width and height, so the stored size is used
			// instead.
			bool isRotated = angle != 0 && angle != 180;
			// Validation runs when any of the from-row, from-column, to-row or to-column flags is
			// invalid.
			if (!(!anchorData.InvalidFromRow &&
				!anchorData.InvalidFromColumn &&
				!anchorData.InvalidToRow) ||
				anchorData.InvalidToColumn)
				ValidateAnchorData(anchorData);
			AnchorPoint from = GetNormalAnchorPoint(anchorData, true);
			AnchorPoint to = GetNormalAnchorPoint(anchorData, false);
			SizeF size = isRotated ? GetDrawingSize(anchorData) : CalculateSizeFromAnchors(from, to);
			RectangleF initBounds = new RectangleF(PointF.Empty, size);
			IDrawingBox drawingBox = factory.Create(drawing, initBounds);
			return CreateInfoForTwoCellType(drawingBox, initBounds, from, to, isRotated);
		}
		#region OneCell and AbsoluteType
		DrawingObjectActualPrintInfo CreateDrawingPrintInfo(IDrawingBox drawingBox, RectangleF initBounds, AnchorData anchorData) {
			Rectangle frawingAreaBounds = Rectangle.Round(initBounds);
			if (drawingBox.InnerObject.AnchorType == AnchorType.OneCell)
				return CreateInfoForOneCellType(drawingBox, frawingAreaBounds, anchorData);
			else
				return CreateInfoForAbsoluteType(drawingBox, frawingAreaBounds, anchorData);
		}
		#endregion
		SizeF CalculateSizeFromAnchors(AnchorPoint from, AnchorPoint to) {
			// Width is the accumulated width between the two columns, minus the from offset, plus
			// the to offset: with a span of 200, a from offset of 10 and a to offset of 5, this
			// gives 195 model units before conversion.
			float width = ConvertModelUnitsToLayoutUnits(accumulatedOffset.CellKeyToWidth(from.Col, to.Col) - from.ColOffset + to.ColOffset);
			float height = ConvertModelUnitsToLayoutUnits(accumulatedOffset.CellKeyToHeight(from.Row, to.Row) - from.RowOffset + to.RowOffset);
			// An empty size is returned only when a zero extent comes from every spanned row or
			// column being hidden; a zero extent over visible cells is kept.
			if ((height == 0 && IsHiddenAllRows(from.Row, to.Row)) || (width == 0 && IsHiddenAllColumns(from.Col, to.Col)))
				return SizeF.Empty;
			return new SizeF(width, height);
		}
		SizeF GetDrawingSize(AnchorData anchorData) {
			if (anchorData.InvalidWidth || anchorData.InvalidHeight)
				ValidateWidhtHeight(anchorData);
			float width = ConvertModelUnitsToLayoutUnits(anchorData.GetOriginWidth());
			float height = ConvertModelUnitsToLayoutUnits(anchorData.GetOriginHeight());
			return new SizeF(width, height);
		}
		DrawingObjectActualPrintInfo CreateInfoForTwoCellType(IDrawingBox drawingBox, RectangleF bounds, AnchorPoint from, AnchorPoint to, bool isRotated) {
			if (drawingBox == null || drawingBox.Bounds.IsEmpty) return null;
			Rectangle initBounds = Rectangle.Round(bounds);
			// Anchors move only when fitting changed the bounds; otherwise the original anchors
			// are returned unchanged.
			if (initBounds != drawingBox.Bounds) {
				Rectangle fitBounds = drawingBox.Bounds;
				// Edge shifts are converted to model units: the left and top shifts move the from
				// anchor, and the right and bottom shifts move the to anchor.
				float offsetX = ConvertLayoutUnitsToModelUnits(fitBounds.X - initBounds.X);
				float offsetY = ConvertLayoutUnitsToModelUnits(fitBounds.Y - initBounds.Y);
				float offsetRight = ConvertLayoutUnitsToModelUnits(fitBounds.Right - initBounds.Right);
				float offsetBottom = ConvertLayoutUnitsToModelUnits(fitBounds.Bottom - initBounds.Bottom);
				// Rotated drawings move their anchors through the sheet's own accumulated offset
				// with the layout manager off, then get a box at the origin whose size is rebuilt
				// from the moved anchors.
				if (isRotated) {
					sheet.Workbook.DisablePrintLayoutManager();
					PointF upDelta;
					PointF downDelta;
					try {
						from = MoveAnchorPoint(sheet.AccumulatedOffset, offsetX, offsetY, from, out upDelta);
						to = MoveAnchorPoint(sheet.AccumulatedOffset, offsetRight, offsetBottom, to, out downDelta);
					} finally {
						sheet.Workbook.EnablePrintLayoutManager();
					}
					SizeF fitSize = CalculateSizeFromAnchors(from, to);
					if (fitSize.IsEmpty) return null;
					drawingBox.Bounds = new Rectangle(Point.Empty, Size.Round(fitSize));
				} else {
					PointF upDelta;
					PointF downDelta;
					// Non-rotated drawings move their anchors through the print accumulated
					// offset, and the box is then shifted back by the from anchor's reported
					// offset, so its position becomes relative to the moved anchor.
					from = MoveAnchorPoint(accumulatedOffset, offsetX, offsetY, from, out upDelta);
					to = MoveAnchorPoint(accumulatedOffset, offsetRight, offsetBottom, to, out downDelta);
					fitBounds.Offset(-ConvertModelUnitsToLayoutUnits(upDelta.X), -ConvertModelUnitsToLayoutUnits(upDelta.Y));
					drawingBox.Bounds = fitBounds;
				}
			}
			return new DrawingObjectActualPrintInfo(drawingBox, new AnchorPointPair(from, to));
		}
		/// <summary>
		/// Only the from anchor comes from the model; the to anchor is derived from the fitted
		/// box's right and bottom edges measured from that anchor.
		/// </summary>
		DrawingObjectActualPrintInfo CreateInfoForOneCellType(IDrawingBox drawingBox, Rectangle initBounds, AnchorData anchorData) {
			Rectangle fitBounds = drawingBox.Bounds;
			if (anchorData.InvalidFromRow || anchorData.InvalidFromColumn)
				ValidateAnchorData(anchorData);
			AnchorPoint from = GetNormalAnchorPoint(anchorData, true);
			if (initBounds != fitBounds) {
				PointF realOffset;
				from = MoveAnchorPoint(initBounds.X, initBounds.Y, fitBounds.X, fitBounds.Y, from, out realOffset);
				fitBounds.Offset(-ConvertModelUnitsToLayoutUnits(realOffset.X), -ConvertModelUnitsToLayoutUnits(realOffset.Y));
			}
			bool oneCell;
			AnchorPoint to = accumulatedOffset.AnchorPointCalculatorCore(from, ConvertLayoutUnitsToModelUnits(fitBounds.Right), ConvertLayoutUnitsToModelUnits(fitBounds.Bottom), out oneCell);
			drawingBox.Bounds = fitBounds;
			return new DrawingObjectActualPrintInfo(drawingBox, new AnchorPointPair(from, to));
		}
		/// <summary>
		/// The from anchor is computed from the stored origin plus the fitted box's X/Y, and the to
		/// anchor from the box's width and height. The box is then reset to the origin because the
		/// anchors now hold its position.
		/// </summary>
		DrawingObjectActualPrintInfo CreateInfoForAbsoluteType(IDrawingBox drawingBox, RectangleF initBounds, AnchorData anchorData) {
			if (anchorData.InvalidCoordinateX || anchorData.InvalidCoordinateY)
				ValidateAnchorData(anchorData);
			Rectangle fitBounds = drawingBox.Bounds;
			bool oneCell;
			float x = anchorData.GetOriginCoordinateX() + ConvertLayoutUnitsToModelUnits(fitBounds.X);
			float y = anchorData.GetOriginCoordinateY() + ConvertLayoutUnitsToModelUnits(fitBounds.Y);
			AnchorPoint from = accumulatedOffset.AnchorPointCalculatorCore(new AnchorPoint(), x, y, out oneCell);
			AnchorPoint to = accumulatedOffset.AnchorPointCalculatorCore(from, ConvertLayoutUnitsToModelUnits(fitBounds.Width), ConvertLayoutUnitsToModelUnits(fitBounds.Height), out oneCell);
			fitBounds.Location = Point.Empty;
			drawingBox.Bounds = fitBounds;
			return new DrawingObjectActualPrintInfo(drawingBox, new AnchorPointPair(from, to));
		}
		/// <summary>
		/// Layout-unit overload: converts the change in position to model units and moves the
		/// anchor using the print accumulated offset.
		/// </summary>
		AnchorPoint MoveAnchorPoint(int initX, int initY, int actualX, int actualY, AnchorPoint point, out PointF realOffset) {
			float shiftX = ConvertLayoutUnitsToModelUnits(actualX - initX);
			float shiftY = ConvertLayoutUnitsToModelUnits(actualY - initY);
			return MoveAnchorPoint(accumulatedOffset, shiftX, shiftY, point, out realOffset);
		}
		AnchorPoint MoveAnchorPoint(IAccumulatedOffset accumulatedOffset, float shiftX, float shiftY, AnchorPoint point, out PointF realOffset) {
			// Columns are moved with the false flag and rows with the true flag; realOffset
			// collects the offsets that MovePositionPair reports.
			CalculateNewPositionPairResult columnResult = accumulatedOffset.MovePositionPair(false, new PositionPair(point.Col, point.ColOffset), shiftX);
			CalculateNewPositionPairResult rowResult = accumulatedOffset.MovePositionPair(true, new PositionPair(point.Row, point.RowOffset), shiftY);
			realOffset = new PointF(columnResult.Offset, rowResult.Offset);
			return new AnchorPoint(point.CellKey.SheetId, columnResult.PositionPair.CellIndex, rowResult.PositionPair.CellIndex, columnResult.PositionPair.Offset, rowResult.PositionPair.Offset);
		}
		/// <summary>
		/// Scales the stored offset by the correction factor and clamps it to the size of its own
		/// cell: an offset of 80 with a factor of 1.1 becomes 88, but only 85 if the column is 85
		/// wide.
		/// </summary>
		AnchorPoint GetNormalAnchorPoint(AnchorData anchorData, bool isFrom) {
			AnchorPoint point = isFrom ? anchorData.GetOriginFrom() : anchorData.GetOriginTo();
			float offsetX = Math.Min(point.ColOffset * ColumnOffsetCorrectionFactor, accumulatedOffset.GetOneColumnWidth(point.Col));
			float offsetY = Math.Min(point.RowOffset * RowOffsetCorrectionFactor, accumulatedOffset.GetOneRowHeight(point.Row));
			return new AnchorPoint(point.CellKey, offsetX, offsetY);
		}
		void ValidateAnchorData(AnchorData anchorData) {
			sheet.Workbook.DisablePrintLayoutManager();
			try {
				anchorData.ValidateAll(anchorData.AnchorType);
			} finally {
				sheet.Workbook.EnablePrintLayoutManager();
			}
		}
		void ValidateWidhtHeight(AnchorData anchorData) {
			sheet.Workbook.DisablePrintLayoutManager();
			try {
				if (anchorData.InvalidWidth)
					anchorData.ValidateWidth();
				if (anchorData.InvalidHeight)
					anchorData.ValidateHeight();
			} finally {
				sheet.Workbook.EnablePrintLayoutManager();
			}
		}
		#endregion
		/// <summary>
		/// True when no visible column range exists in start..end.
		/// </summary>
		bool IsHiddenAllColumns(int start, int end) {
			IEnumerator<IColumnRange> enumerator = this.sheet.Columns.GetVisibleColumnRanges(start, end).GetEnumerator();
			return !enumerator.MoveNext();
		}
		bool IsHiddenAllRows(int start, int end) {
			int hidden = this.sheet.Rows.RowsVisibility.GetHiddenRowsCount(start, end);
			// The range is inclusive: rows 3..5 are 3 rows, so all are hidden only if the hidden
			// count is 3.
			return hidden == end - start + 1;
		}
		/// <summary>
		/// Rounds to the nearest whole layout unit, so converting back to model units may not
		/// return the exact original value.
		/// </summary>
		int ConvertModelUnitsToLayoutUnits(float value) {
			return (int)Math.Round(this.DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(value));
		}
		float ConvertLayoutUnitsToModelUnits(float value) {
			return this.DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(value);
		}
		/// <summary>
		/// When enhanced column width is on, this is the ratio of the layout maximum digit width to
		/// the view maximum digit width, both in model units; otherwise it is 1.
		/// </summary>
		float GetColumnOffsetCorrectionFactor(DocumentModel documentModel) {
			if (!documentModel.CompatibilityOptions.EnhancedColumnWidth)
				return 1f;
			float documentMaxDigitWidth = documentModel.ViewLayoutUnitManager.ToDocumentLayoutUnitConverter.ToModelUnits(documentModel.ViewLayoutUnitManager.ColumnWidthCalculator.MaxDigitWidth);
			return ConvertLayoutUnitsToModelUnits(documentModel.LayoutUnitManager.ColumnWidthCalculator.MaxDigitWidth) / documentMaxDigitWidth;
		}
		/// <summary>
		/// When enhanced row height is on, this is the ratio of the heading layout height in model
		/// units to the normal-style row height without borders; otherwise it is 1.
		/// </summary>
		float GetRowOffsetCorrectionFactor(Worksheet sheet) {
			if (!sheet.Workbook.CompatibilityOptions.EnhancedRowHeight)
				return 1f;
			float headingHeight = ConvertLayoutUnitsToModelUnits(this.DocumentModel.LayoutUnitManager.RowHeightCalculator.GetHeadingsLayoutHeight());
			int oneRowHeight = this.DocumentModel.RowHeightCalculator.NormalStyleModelHeight.GetHeightNoBorders(this.DocumentModel);
			return headingHeight / oneRowHeight;
		}
		public IEnumerable<IDrawingActualPrintInfo> GetCachedDrawingInfos() {
			return this.cache;
		}
		public void AddToCache(IDrawingActualPrintInfo info) {
			this.cache.Add(info);
		}
		/// <summary>
		/// The foreach casts each entry to DrawingObjectActualPrintInfo, so any other
		/// IDrawingActualPrintInfo in the cache throws InvalidCastException.
		/// </summary>
		public IEnumerator<IDrawingObject> GetEnumerator() {
			foreach (DrawingObjectActualPrintInfo info in this.cache)
				yield return info.DrawingObject;
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
