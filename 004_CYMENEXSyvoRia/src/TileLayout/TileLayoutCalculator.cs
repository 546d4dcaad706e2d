/*
 * Computes the tiled screen layout of one worksheet area and caches it in a TileLayout. Calculate
 * first checks whether every tile over the requested cells is already Fully calculated. If not, it
 * widens the grid so that merged ranges, drawing objects, comments and text spilling in from
 * outside are included. It then builds tiles and layers onto them table, row, column and cell
 * formats, merged-cell ranges, conditional formats, drawings, comments, hyperlinks and long-text
 * ranges, and finally marks the tiles as calculated. The mergedCells, drawingObjects and comments
 * fields are filled during range expansion and read by the later passes, so the steps must run in
 * the order Calculate uses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Layout.Engine;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace CYMENEX.SyvoRia.TileLayout {
	#region TileLayoutCalculator
	/// <summary>
	/// Base calculator bound to one layout and one behaviour. The grid and rich-text calculators
	/// are created lazily and reused across Calculate calls, while layoutRange and the collected
	/// object lists are replaced on every recalculation. Derived classes supply the rich-text,
	/// text-as-rich-text and drawing-box factories, the state given to tiles created on demand, and
	/// optional column-grid hooks.
	/// </summary>
	public abstract class TileLayoutCalculator<TLayout> where TLayout : TileLayout {
		/// <summary>
		/// Key under which ApplyComment looks up the comment box border width in the layout's line
		/// thickness table.
		/// </summary>
		const XlBorderLineStyle CommentBorderLineStyle = (XlBorderLineStyle)16;
		/// <summary>
		/// Style key that CalculateLinePixelThicknessTable gives the print-gridline thickness
		/// instead of a thickness derived from pixels.
		/// </summary>
		const XlBorderLineStyle PrintGridlinesLineStyle = (XlBorderLineStyle)17;
		readonly TLayout layout;
		readonly ILayoutCalculatorBehaviour behaviour;
		readonly LayoutCellFormatBuilder formatBuilder;
		readonly SubstituteFontBuilder substituteFontBuilder;
		/// <summary>
		/// Created on first use through the RichTextCalculator property.
		/// </summary>
		RichTextCalculator richTextCalculator;
		/// <summary>
		/// Created on first use through the GridCalculator property; the ProgressIndication setter
		/// keeps its progress wrapper in sync once it exists.
		/// </summary>
		GridCalculator gridCalculator;
		/// <summary>
		/// Replaced at the start of every Calculate call; ExpandLayoutRange may later widen its
		/// total range.
		/// </summary>
		LayoutRange layoutRange;
		/// <summary>
		/// Drawing objects whose actual anchors overlap the required range. ExpandObjects collects
		/// them and ApplyDrawingObjects reads them, so they are null before the first full
		/// recalculation.
		/// </summary>
		IEnumerable<IDrawingObject> drawingObjects;
		/// <summary>
		/// Merged ranges that intersect the required range. They are collected during expansion and
		/// consumed by PrepareMergedCellsRanges.
		/// </summary>
		IEnumerable<CellRange> mergedCells;
		/// <summary>
		/// Comments whose box or reference cell touches the required range, wrapped with their
		/// default anchor and any outside merged range. They are read by both ApplyComments
		/// overloads.
		/// </summary>
		IEnumerable<CommentInfo> comments;
		ProgressIndicationWrapper progressIndication;
		#region Properties
		/// <summary>
		/// State given to tiles that are created while a long, centered-continuous or fill text
		/// walks past the tiles that were already set up.
		/// </summary>
		protected abstract LayoutTileState AddedTileState { get; }
		protected TLayout Layout { get { return layout; } }
		protected ILayoutCalculatorBehaviour Behaviour { get { return behaviour; } }
		protected LayoutRange LayoutRange {
			get { return layoutRange; }
			private set { layoutRange = value; }
		}
		protected LayoutCellFormatBuilder FormatBuilder { get { return formatBuilder; } }
		/// <summary>
		/// Lazily creates the grid calculator and hands it the current progress wrapper. Later
		/// changes reach it through the ProgressIndication setter.
		/// </summary>
		protected GridCalculator GridCalculator {
			get {
				if (gridCalculator == null) {
					gridCalculator = CreateGridCalculator();
					gridCalculator.ProgressIndication = progressIndication;
				}
				return gridCalculator;
			}
		}
		protected SubstituteFontBuilder SubstituteFontBuilder { get { return substituteFontBuilder; } }
		/// <summary>
		/// Lazily created by the derived class on first access and then kept for the life of this
		/// calculator.
		/// </summary>
		protected RichTextCalculator RichTextCalculator { get { return richTextCalculator ?? (richTextCalculator = CreateRichTextCalculator()); } }
		protected Worksheet Sheet { get { return layout.Worksheet; } }
		protected DocumentModel DocumentModel { get { return Sheet.Workbook; } }
		#endregion
		protected abstract RichTextCalculator CreateRichTextCalculator();
		protected abstract TextAsRichTextCalculator CreateTextAsRichTextCalculator();
		protected abstract IDrawingBoxFactory CreateDrawingBoxFactory();
		/// <summary>
		/// The layout must be assigned before DocumentModel is read, because DocumentModel goes
		/// through layout.Worksheet. The text bounds calculator receives the behaviour before any
		/// text is measured. CalculateLinePixelThicknessTable is virtual and called here, so a
		/// derived override runs before the derived constructor body has run.
		/// </summary>
		protected TileLayoutCalculator(TLayout layout, ILayoutCalculatorBehaviour behaviour) {
			this.layout = layout;
			this.behaviour = behaviour;
			layout.TextBoundsCalculator.UpdateBehaviour(behaviour);
			formatBuilder = new LayoutCellFormatBuilder(DocumentModel, layout);
			substituteFontBuilder = new SubstituteFontBuilder(DocumentModel, behaviour.UseFontSubstitution);
			CalculateLinePixelThicknessTable();
		}
		/// <summary>
		/// Default grid over the calculator's sheet; derived classes can return another grid
		/// calculator.
		/// </summary>
		protected virtual GridCalculator CreateGridCalculator() {
			return new GridCalculator(Sheet, 1f, Behaviour);
		}
		/// <summary>
		/// Setting this also updates an already created grid calculator. A calculator that is not
		/// yet created picks the value up when the GridCalculator property first creates it.
		/// </summary>
		protected internal ProgressIndicationWrapper ProgressIndication {
			get { return progressIndication; }
			set {
				progressIndication = value;
				if (gridCalculator != null)
					gridCalculator.ProgressIndication = progressIndication;
			}
		}
		/// <summary>
		/// Entry point for one requested sheet area. When all required tiles are already Fully,
		/// only the tile generation is renewed. Otherwise the steps run in a fixed order. Expansion
		/// fills the object lists and grid extents that CalculateTiles needs. Merged ranges are
		/// laid out before hyperlinks so that GetTileCellOrRange finds merged ranges. PrepareCells
		/// runs after merges so that merged cells are skipped. Finalization turns the Calculating
		/// states into final ones before the new generation is created.
		/// </summary>
		protected void Calculate(ISheetPosition range) {
			LayoutRange = new LayoutRange(Layout, range);
			if (!ShouldCalculate())
				Layout.Tiles.RenewGeneration(LayoutRange);
			else {
				ExpandLayoutRange(range);
				CalculateTiles();
				ApplyMergedCellsAndConditionalFormattings();
				ApplyDrawingObjects();
				ApplyComments();
				ApplyHyperlinks();
				PrepareCells();
				FinalizeCalculation();
				layout.Tiles.CreateGeneration(layoutRange);
			}
		}
		/// <summary>
		/// Scans the required tile rectangle row by row and reports true as soon as a tile is
		/// absent or is not Fully. An empty tile rectangle yields false.
		/// </summary>
		bool ShouldCalculate() {
			for (int tileIndexY = LayoutRange.TopTileIndex; tileIndexY <= LayoutRange.BottomTileIndex; tileIndexY++)
				for (int tileIndexX = LayoutRange.LeftTileIndex; tileIndexX <= LayoutRange.RightTileIndex; tileIndexX++) {
					LayoutTile tile = Layout.Tiles[tileIndexY, tileIndexX];
					if (tile == null || tile.State != LayoutTileState.Fully)
						return true;
				}
			return false;
		}
		/// <summary>
		/// Computes the grid bounds (cells that need grid items) and the total bounds (cells whose
		/// tiles are built) around the required range. Border expansion moves both sets of bounds.
		/// Merged cells, drawings and comments widen only the grid. Overflowing text widens the
		/// grid and total columns. The grid is recalculated only if the grid bounds grew past the
		/// required range, and the total range is expanded only if the total bounds also grew. For
		/// example, required columns 10..20 with a text cell at column 4 spilling right give grid
		/// and total left bounds of 4.
		/// </summary>
		bool ExpandLayoutRange(ISheetPosition range) {
			layoutRange.CalculateRanges(layout, Sheet);
			CellRange requiredRange = layoutRange.RequiredRange;
			int gridLeft = requiredRange.LeftColumnIndex;
			int gridTop = requiredRange.TopRowIndex;
			int gridRight = requiredRange.RightColumnIndex;
			int gridBottom = requiredRange.BottomRowIndex;
			// Both sets of bounds start from the border expansion, so the total bounds include the
			// extra row and column around the request.
			ExpandToBorder(range, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
			int totalLeft = gridLeft;
			int totalTop = gridTop;
			int totalRight = gridRight;
			int totalBottom = gridBottom;
			// These checks run against the unexpanded requiredRange. An object pulled in by
			// another object's expansion therefore does not drag in further objects.
			ExpandObjects(requiredRange, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
			// Passes the total left and right bounds in the top and bottom slots, so that only
			// columns are moved in both the grid and total bounds.
			ExpandComplexBoxes(layoutRange, ref gridLeft, ref gridRight, ref totalLeft, ref totalRight);
			CellRange totalRange = layoutRange.TotalRange;
			if (gridLeft < requiredRange.LeftColumnIndex || gridTop < requiredRange.TopRowIndex ||
				gridRight > requiredRange.RightColumnIndex || gridBottom > requiredRange.BottomRowIndex) {
				GridCalculator.Calculate(layout, gridLeft, gridTop, gridRight, gridBottom);
				if (totalLeft < totalRange.LeftColumnIndex || totalTop < totalRange.TopRowIndex ||
					totalRight > totalRange.RightColumnIndex || totalBottom > totalRange.BottomRowIndex)
					layoutRange.ExpandTotalRange(Layout, totalLeft, totalTop, totalRight, totalBottom);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Adds one row or column on each side where the requested range reaches the required
		/// range's edge, clamped to the sheet limits. With gridLeft 10 and range.LeftColumnIndex
		/// 10, 9 &lt; 10 holds and gridLeft becomes 9. With range.LeftColumnIndex 12 (required
		/// wider than requested), 11 &lt; 10 fails and nothing changes. gridLeft 0 never goes
		/// negative.
		/// </summary>
		void ExpandToBorder(ISheetPosition range, ref int gridLeft, ref int gridTop, ref int gridRight, ref int gridBottom) {
			if (gridLeft > 0 && range.LeftColumnIndex - 1 < gridLeft)
				gridLeft--;
			if (gridTop > 0 && range.TopRowIndex - 1 < gridTop)
				gridTop--;
			if (gridRight < IndicesChecker.MaxColumnIndex && range.RightColumnIndex + 1 > gridRight)
				gridRight++;
			if (gridBottom < IndicesChecker.MaxRowIndex && range.BottomRowIndex + 1 > gridBottom)
				gridBottom++;
		}
		/// <summary>
		/// Collects and stores the three object lists in sequence; each expansion widens the same
		/// ref bounds.
		/// </summary>
		void ExpandObjects(CellRange requiredRange, ref int gridLeft, ref int gridTop, ref int gridRight, ref int gridBottom) {
			mergedCells = ExpandMergedCells(requiredRange, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
			drawingObjects = ExpandDrawingObjects(requiredRange, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
			comments = ExpandComments(requiredRange, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
		}
		/// <summary>
		/// Each merged range that intersects the required range widens the grid to its full extent,
		/// even the part lying outside, because the whole merged area is needed to size the shared
		/// cell.
		/// </summary>
		IEnumerable<CellRange> ExpandMergedCells(CellRange range, ref int gridLeft, ref int gridTop, ref int gridRight, ref int gridBottom) {
			List<CellRange> mergedCells = Sheet.MergedCells.GetMergedCellRangesIntersectsRange(range);
			foreach (CellRange mergedRange in mergedCells)
				ExpandGrid(mergedRange.LeftColumnIndex, mergedRange.TopRowIndex, mergedRange.RightColumnIndex, mergedRange.BottomRowIndex, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
			return mergedCells;
		}
		[SuppressMessage("Microsoft.Design", "CA1045")]
		protected virtual IEnumerable<IDrawingObject> ExpandDrawingObjects(CellRange range, ref int gridLeft, ref int gridTop, ref int gridRight, ref int gridBottom) {
			List<IDrawingObject> objects = new List<IDrawingObject>();
			foreach (IDrawingObject drawingObject in Sheet.DrawingObjectsByZOrderCollections) {
				AnchorPointPair actualAnchorData = drawingObject.GetActualAnchorPoints();
				AnchorPoint from = actualAnchorData.From;
				AnchorPoint to = actualAnchorData.To;
				if (to.Col < range.LeftColumnIndex || from.Col > range.RightColumnIndex || to.Row < range.TopRowIndex || from.Row > range.BottomRowIndex)
					continue;
				ExpandGrid(from.Col, from.Row, to.Col, to.Row, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
				objects.Add(drawingObject);
			}
			return objects;
		}
		[SuppressMessage("Microsoft.Design", "CA1045")]
		protected virtual IEnumerable<CommentInfo> ExpandComments(CellRange range, ref int gridLeft, ref int gridTop, ref int gridRight, ref int gridBottom) {
			List<CommentInfo> comments = new List<CommentInfo>();
			int testToColumn = range.LeftColumnIndex;
			int testFromColumn = range.RightColumnIndex;
			int testToRow = range.TopRowIndex;
			int testFromRow = range.BottomRowIndex;
			foreach (Comment comment in Sheet.Comments) {
				VmlAnchorData anchor = comment.Shape.ClientData.Anchor;
				// anchorTo holds the anchor's From point and anchorFrom its To point; the checks
				// below use them in that crossed sense.
				AnchorPoint anchorTo = anchor.From;
				AnchorPoint anchorFrom = anchor.To;
				CellPosition reference = comment.Reference;
				int column = reference.Column;
				int row = reference.Row;
				// A comment is skipped only when its box and its reference cell both lie beyond
				// the same side of the range. A box left of the range whose reference cell is
				// inside is still kept.
				if (anchorFrom.Col < testToColumn && column < testToColumn || anchorTo.Col > testFromColumn && column > testFromColumn ||
					anchorFrom.Row < testToRow && row < testToRow || anchorTo.Row > testFromRow && row > testFromRow)
					continue;
				CommentInfo commentInfo = new CommentInfo(comment);
				// Hidden comments also get their default anchor, computed with default offsets
				// from the reference cell. DefaultFrom is stored so ApplyComment can locate the
				// box where it would appear, and that default rectangle widens the grid too.
				if (!comment.Visible) {
					CommentAnchorCalculator commentAnchorCalculator = new CommentAnchorCalculator(anchor) { UseDefaultOffsets = true };
					commentAnchorCalculator.CalculateAnchorPoints(reference);
					AnchorPoint anchorFromDefault = commentInfo.DefaultFrom = commentAnchorCalculator.From;
					AnchorPoint anchorToDefault = commentAnchorCalculator.To;
					ExpandGrid(anchorFromDefault.Col, anchorFromDefault.Row, anchorToDefault.Col, anchorToDefault.Row, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
				}
				// Widens the grid to the stored box rectangle and then to the reference cell, so
				// both the box and the line to the cell can be laid out.
				ExpandGrid(anchorTo.Col, anchorTo.Row, anchorFrom.Col, anchorFrom.Row, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
				ExpandGrid(column, row, column, row, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
				// When the reference cell is outside the required range and belongs to a merged
				// range that is entirely outside as well, the whole merged range is added to the
				// grid and recorded. ApplyComments then places the indicator on that merged range.
				if (OutsideComment(reference)) {
					CellRange mergedRange = Sheet.MergedCells.GetMergedCellRange(reference);
					if (mergedRange != null && OutsideMergedRange(mergedRange)) {
						ExpandGrid(mergedRange.LeftColumnIndex, mergedRange.TopRowIndex, mergedRange.RightColumnIndex, mergedRange.BottomRowIndex, ref gridLeft, ref gridTop, ref gridRight, ref gridBottom);
						commentInfo.OutsideMergedRange = mergedRange;
					}
				}
				comments.Add(commentInfo);
			}
			return comments;
		}
		/// <summary>
		/// True when the position falls outside the required range on any side.
		/// </summary>
		bool OutsideComment(CellPosition reference) {
			CellRange range = layoutRange.RequiredRange;
			return reference.Column < range.LeftColumnIndex || reference.Row < range.TopRowIndex ||
				reference.Column > range.RightColumnIndex || reference.Row > range.BottomRowIndex;
		}
		/// <summary>
		/// True only when the merged range lies completely outside the required range, with no
		/// overlap at all.
		/// </summary>
		bool OutsideMergedRange(CellRange mergedRange) {
			CellRange range = layoutRange.RequiredRange;
			return mergedRange.RightColumnIndex < range.LeftColumnIndex || mergedRange.BottomRowIndex < range.TopRowIndex ||
				mergedRange.LeftColumnIndex > range.RightColumnIndex || mergedRange.TopRowIndex > range.BottomRowIndex;
		}
		/// <summary>
		/// Finds text in cells outside the required tiles that can spill into them, and widens the
		/// grid and total columns to include those cells. For each visible existing row in the
		/// required rows, it scans left of the first required column and right of the last required
		/// column. Each scan is bounded by the nearest merged range on that side, because merged
		/// cells stop overflow. The left side keeps the smallest qualifying column and the right
		/// side the largest. For example, with leftRangeIndex 64 and a left-aligned long text at
		/// column 60 and no merged range between, left becomes 60.
		/// </summary>
		void ExpandComplexBoxes(LayoutRange layoutRange, ref int gridLeft, ref int gridRight, ref int totalLeft, ref int totalRight) {
			// Model column span of the required tiles: the first column of the left tile and the
			// last column of the right tile.
			int leftRangeIndex = layout.GridColumns[layoutRange.LeftTileIndex].FirstModelIndex;
			int rightRangeIndex = layout.GridColumns[layoutRange.RightTileIndex].LastModelIndex;
			int left = leftRangeIndex;
			int right = rightRangeIndex;
			foreach (Row row in Sheet.Rows.GetExistingVisibleRows(layoutRange.RequiredRange.TopRowIndex, layoutRange.RequiredRange.BottomRowIndex, false)) {
				// Start just right of the right-most merged range ending at or before
				// leftRangeIndex. With no merged range the result is -1 + 1 = 0, so the scan
				// reaches the first column.
				int firstColumnIndex = GetRightMergedCellColumnIndex(row.RowIndex, leftRangeIndex) + 1;
				IEnumerable<ICell> enumerable = row.Cells.GetExistingNonEmptyVisibleCells(firstColumnIndex, leftRangeIndex, true);
				left = Math.Min(left, GetLastLongTextCellIndex(XlHorizontalAlignment.Left, enumerable, leftRangeIndex));
				// End just left of the left-most merged range starting at or after
				// rightRangeIndex. With no merged range this is MaxColumnIndex + 1 - 1, the last
				// sheet column.
				firstColumnIndex = GetLeftMergedCellColumnIndex(row.RowIndex, rightRangeIndex) - 1;
				enumerable = row.Cells.GetExistingNonEmptyVisibleCells(rightRangeIndex, firstColumnIndex, false);
				right = Math.Max(right, GetLastLongTextCellIndex(XlHorizontalAlignment.Right, enumerable, rightRangeIndex));
			}
			// left and right are passed as both the horizontal and vertical arguments, but the ref
			// slots route them only to grid and total columns.
			ExpandGrid(left, left, right, right, ref gridLeft, ref totalLeft, ref gridRight, ref totalRight);
		}
		[SuppressMessage("Microsoft.Design", "CA1045")]
		protected void ExpandGrid(int left, int top, int right, int bottom, ref int gridLeft, ref int gridTop, ref int gridRight, ref int gridBottom) {
			if (gridLeft > left)
				gridLeft = left;
			if (gridTop > top)
				gridTop = top;
			if (gridRight < right)
				gridRight = right;
			if (gridBottom < bottom)
				gridBottom = bottom;
		}
		/// <summary>
		/// Walks the candidate cells and moves comparingIndex toward them. It uses Min for Left
		/// (text spilling rightward from the left) and Max for Right. Rotated non-vertical text
		/// counts for any cell. Unrotated text counts only for the first cell the enumeration
		/// yields, after which firstCell stays true whether or not that cell qualified. With no
		/// qualifying cell, the start column is returned.
		/// </summary>
		int GetLastLongTextCellIndex(XlHorizontalAlignment direction, IEnumerable<ICell> enumerable, int firstColumnIndex) {
			int comparingIndex = firstColumnIndex;
			bool firstCell = false;
			foreach (ICell cell in enumerable) {
				if (CellRotatedTextCanOvercomeBounds(cell, direction) || (!firstCell && CellTextCanOvercomeBounds(cell, direction)))
					comparingIndex = direction == XlHorizontalAlignment.Right ? Math.Max(comparingIndex, cell.ColumnIndex) : Math.Min(comparingIndex, cell.ColumnIndex);
				firstCell = true;
			}
			return comparingIndex;
		}
		/// <summary>
		/// Smallest left column among merged ranges touching the row from firstColumnIndex to the
		/// sheet end, or MaxColumnIndex + 1 when there are none.
		/// </summary>
		int GetLeftMergedCellColumnIndex(int rowIndex, int firstColumnIndex) {
			CellRange checkRange = new CellRange(Sheet, new CellPosition(firstColumnIndex, rowIndex), new CellPosition(IndicesChecker.MaxColumnIndex, rowIndex));
			int result = IndicesChecker.MaxColumnIndex + 1;
			foreach (CellRange mergedRange in Sheet.MergedCells.GetMergedCellRangesIntersectsRange(checkRange))
				result = Math.Min(result, mergedRange.LeftColumnIndex);
			return result;
		}
		/// <summary>
		/// Largest right column among merged ranges touching the row from column 0 to
		/// firstColumnIndex, or -1 when there are none.
		/// </summary>
		int GetRightMergedCellColumnIndex(int rowIndex, int firstColumnIndex) {
			CellRange checkRange = new CellRange(Sheet, new CellPosition(0, rowIndex), new CellPosition(firstColumnIndex, rowIndex));
			int result = -1;
			foreach (CellRange mergedRange in Sheet.MergedCells.GetMergedCellRangesIntersectsRange(checkRange))
				result = Math.Max(result, mergedRange.RightColumnIndex);
			return result;
		}
		/// <summary>
		/// Unrotated spill test on a model cell. The value must be text, without shrink-to-fit or
		/// wrap, and formulas must not be shown. Horizontal alignment must equal the scan direction
		/// or be Center, CenterContinuous or General, so General text qualifies for both scan
		/// sides. Pivot-button cells never qualify.
		/// </summary>
		bool CellTextCanOvercomeBounds(ICell cell, XlHorizontalAlignment direction) {
			IActualCellAlignmentInfo alignment = cell.ActualAlignment;
			if (alignment.ShrinkToFit || alignment.WrapText || !cell.Value.IsText || Sheet.ActiveView.ShowFormulas)
				return false;
			XlHorizontalAlignment horizontal = alignment.Horizontal;
			if (horizontal == XlHorizontalAlignment.Distributed || horizontal == XlHorizontalAlignment.Justify)
				return false;
			if (horizontal != direction && horizontal != XlHorizontalAlignment.CenterContinuous && horizontal != XlHorizontalAlignment.Center && horizontal != XlHorizontalAlignment.General)
				return false;
			if (cell.PivotButton)
				return false;
			return true;
		}
		/// <summary>
		/// Coarse test used before the detailed long-text checks: no shrink-to-fit and not exactly
		/// vertical (+90 or -90 degrees).
		/// </summary>
		bool CellTextCanOvercomeBoundsBasically(CellTextCalculationContext context) {
			return !context.Cell.DisplayFormat.Alignment.ApplyShrinkToFit && Math.Abs(context.AngleInDegree) != 90;
		}
		/// <summary>
		/// Rotated spill test on a model cell. It needs a rotation that is not vertical, and no
		/// shrink-to-fit. Distributed and Justify are treated as Left. Unlike the unrotated test,
		/// General alignment does not qualify and the value may be non-text.
		/// </summary>
		bool CellRotatedTextCanOvercomeBounds(ICell cell, XlHorizontalAlignment direction) {
			IActualCellAlignmentInfo alignment = cell.ActualAlignment;
			if (alignment.ShrinkToFit)
				return false;
			if (!IsRotatedNonVertical(GetAngleRotationInDegrees(alignment.TextRotation)))
				return false;
			XlHorizontalAlignment horizontal = alignment.Horizontal;
			if (horizontal == XlHorizontalAlignment.Distributed || horizontal == XlHorizontalAlignment.Justify)
				horizontal = XlHorizontalAlignment.Left;
			if (horizontal != direction && horizontal != XlHorizontalAlignment.CenterContinuous && horizontal != XlHorizontalAlignment.Center)
				return false;
			return true;
		}
		/// <summary>
		/// Layout-cell spill test used when creating long-text ranges. It requires text while
		/// formulas are hidden, no wrap, and no Fill, Justify or Distributed alignment. Direction
		/// and shrink-to-fit are handled by the callers.
		/// </summary>
		bool CellTextCanOvercomeBounds(LayoutTileCell cell) {
			if (!cell.Value.IsText || Sheet.ActiveView.ShowFormulas)
				return false;
			LayoutCellAlignment alignment = cell.DisplayFormat.Alignment;
			if (alignment.WrapText)
				return false;
			XlHorizontalAlignment horizontal = alignment.Horizontal;
			if (horizontal == XlHorizontalAlignment.Fill || horizontal == XlHorizontalAlignment.Justify || horizontal == XlHorizontalAlignment.Distributed)
				return false;
			return true;
		}
		/// <summary>
		/// Builds every tile in the total tile rectangle. Tiles inside the required rectangle are
		/// built fully and the others partially. A tile is rebuilt only when it is absent or its
		/// state orders below the required one, which relies on the ordering of LayoutTileState
		/// values. Progress is reported once per tile row.
		/// </summary>
		void CalculateTiles() {
			for (int tileY = layoutRange.TotalTopTileIndex; tileY <= layoutRange.TotalBottomTileIndex; tileY++) {
				if (ProgressIndication != null)
					ProgressIndication.IncrementByTime();
				bool isInsideRequiredVertically = tileY >= layoutRange.TopTileIndex && tileY <= layoutRange.BottomTileIndex;
				for (int tileX = layoutRange.TotalLeftTileIndex; tileX <= layoutRange.TotalRightTileIndex; tileX++) {
					bool isInsideRequiredHorizontally = tileX >= layoutRange.LeftTileIndex && tileX <= layoutRange.RightTileIndex;
					LayoutTileState requiredState = (isInsideRequiredVertically && isInsideRequiredHorizontally) ? LayoutTileState.CalculatingFully : LayoutTileState.CalculatingPartially;
					LayoutTile tile = layout.GetTile(tileY, tileX);
					if (tile == null || tile.State < requiredState) {
						// CreateTile replaces any existing tile at this slot, so a partially
						// calculated tile's content is discarded and recomputed.
						tile = CreateTile(tileY, tileX, requiredState);
						CellRange tileRange = layout.GetTileCellRange(Sheet, tileY, tileX);
						LayoutTileCalculationInfo tileInfo = new LayoutTileCalculationInfo(tile, tileY, tileX, tileRange, requiredState);
						CalculateTile(tileInfo);
					}
				}
			}
		}
		/// <summary>
		/// Registers the new tile in the layout right away, so that later lookups in the same
		/// calculation, such as long-text walks, find it.
		/// </summary>
		LayoutTile CreateTile(int tileY, int tileX, LayoutTileState requiredState) {
			LayoutTile result = new LayoutTile();
			result.State = requiredState;
			layout.SetTile(result, tileY, tileX);
			return result;
		}
		/// <summary>
		/// Formats come first, then cell values, then sparklines, which need cells to attach to.
		/// </summary>
		void CalculateTile(LayoutTileCalculationInfo tileInfo) {
			ApplyTileFormatting(tileInfo);
			ApplyCells(tileInfo);
			ApplySparklines(tileInfo);
		}
		/// <summary>
		/// Applies table formats, then column formats, then row formats. Each pass calls
		/// SetCellFormat on the same in-tile positions, so the format builder sees them in this
		/// order, and ApplyCells writes cell formats after all three.
		/// </summary>
		void ApplyTileFormatting(LayoutTileCalculationInfo tileInfo) {
			ApplyTableFormatting(tileInfo);
			ApplyColumnFormatting(tileInfo);
			ApplyRowFormatting(tileInfo);
		}
		void ApplyTableFormatting(LayoutTileCalculationInfo tileInfo) {
			CellRange tableFormattingRange = tileInfo.TileRange;
			// Regular tables overlapping the tile, followed by each pivot table overlapping it
			// once, which also gets its button and indent data.
			List<Table> tableRanges = Sheet.Tables.GetItems(tableFormattingRange.TopLeft, tableFormattingRange.BottomRight, true);
			foreach (Table table in tableRanges)
				formatBuilder.ApplyTableFormatting(tileInfo, table);
			List<PivotTable> tables = Sheet.PivotTables.GetUniqueItems(tableFormattingRange.TopLeft, tableFormattingRange.BottomRight, true);
			foreach (PivotTable table in tables) {
				formatBuilder.ApplyTableFormatting(tileInfo, table);
				ApplyPivotIndent(tileInfo, table);
			}
		}
		/// <summary>
		/// Maps rows to in-tile indexes by counting only rows in the visibility ranges. resultY
		/// advances by each range's length, and y adds the row's offset inside its range. For
		/// example, ranges 100..104 and 110..112 put row 111 at y = 5 + 1 = 6. Styled rows set
		/// their format on all 32 in-tile columns; unstyled rows are skipped.
		/// </summary>
		void ApplyRowFormatting(LayoutTileCalculationInfo tileInfo) {
			CellRange rowFormattingRange = tileInfo.TileRange;
			int resultY = 0;
			foreach (IIndexRange visibilityRange in Sheet.Rows.RowsVisibility.GetRowsIndexesRangeEnumerable(rowFormattingRange.TopRowIndex, rowFormattingRange.BottomRowIndex, true)) {
				foreach (Row row in Sheet.Rows.GetExistingRows(visibilityRange.StartIndex, visibilityRange.EndIndex, false)) {
					int rangeOffsetY = row.RowIndex - visibilityRange.StartIndex;
					int y = resultY + rangeOffsetY;
					if (!row.ApplyStyle)
						continue;
					for (int x = 0; x < 32; x++)
						formatBuilder.SetCellFormat(tileInfo.Tile, y, x, row.FormatIndex);
				}
				resultY += visibilityRange.EndIndex - visibilityRange.StartIndex + 1;
			}
		}
		/// <summary>
		/// Walks visible column ranges in order. x is the running count of visible columns before
		/// the range plus the offset inside it. A styled column range writes its format into
		/// in-tile rows 0 to 127 for each of its columns; resultX advances even for unstyled
		/// ranges.
		/// </summary>
		void ApplyColumnFormatting(LayoutTileCalculationInfo tileInfo) {
			CellRange columnFormattingRange = tileInfo.TileRange;
			int resultX = 0;
			foreach (Column range in Sheet.Columns.GetVisibleColumnRanges(columnFormattingRange.LeftColumnIndex, columnFormattingRange.RightColumnIndex)) {
				int columnCount = range.EndIndex - range.StartIndex + 1;
				if (range.ApplyStyle) {
					for (int y = 0; y < 128; y++)
						for (int x = 0; x < columnCount; x++)
							formatBuilder.SetCellFormat(tileInfo.Tile, y, x + resultX, range.FormatIndex);
				}
				resultX += columnCount;
			}
		}
		/// <summary>
		/// Clips the pivot table to the tile and converts each resulting area from model indexes to
		/// in-tile grid indexes using this tile's row and column items. For every in-tile cell with
		/// pivot button data, it creates the layout cell, attaches the data and, for collapse
		/// buttons, records whether the item is collapsed.
		/// </summary>
		void ApplyPivotIndent(LayoutTileCalculationInfo tileInfo, PivotTable table) {
			VariantValue variantRange = table.WholeRange.IntersectionWith(tileInfo.TileRange);
			CellRangeBase range = variantRange.CellRangeValue;
			TileGridItems itemsY = layout.GridRows[tileInfo.TileY];
			TileGridItems itemsX = layout.GridColumns[tileInfo.TileX];
			foreach (CellRange area in range.GetAreasEnumerable()) {
				int minInTileIndexY = (int)itemsY.GetFarItemIndex(area.TopRowIndex);
				int maxInTileIndexY = (int)itemsY.GetNearItemIndex(area.BottomRowIndex);
				int minInTileIndexX = (int)itemsX.GetFarItemIndex(area.LeftColumnIndex);
				int maxInTileIndexX = (int)itemsX.GetFarItemIndex(area.RightColumnIndex);
				for (int inTileY = minInTileIndexY; inTileY <= maxInTileIndexY; inTileY++) {
					GridItem itemY = itemsY[inTileY];
					for (int inTileX = minInTileIndexX; inTileX <= maxInTileIndexX; inTileX++) {
						GridItem itemX = itemsX[inTileX];
						CellPosition cellPosition = new CellPosition(itemX.ModelIndex, itemY.ModelIndex);
						PivotLayoutCellInfo buttonInfo;
						if (!table.LayoutCellCache.TryGetButtonInfo(cellPosition, out buttonInfo))
							continue;
						LayoutTileCell cell = tileInfo.Tile.GetCellOrCreate(inTileY, inTileX);
						cell.PivotLayoutCellInfo = buttonInfo;
						if (buttonInfo.CollapseButton)
							cell.IsPivotButtonCollapsed = table.ItemIsCollapsed(buttonInfo.FieldIndex, buttonInfo.ItemIndex);
					}
				}
			}
		}
		/// <summary>
		/// Walks existing rows with the same visibility-range index mapping as ApplyRowFormatting
		/// and fills each row's cells.
		/// </summary>
		void ApplyCells(LayoutTileCalculationInfo tileInfo) {
			CellRange cellFormattingRange = tileInfo.TileRange;
			int resultY = 0;
			foreach (IIndexRange visibilityRange in Sheet.Rows.RowsVisibility.GetRowsIndexesRangeEnumerable(cellFormattingRange.TopRowIndex, cellFormattingRange.BottomRowIndex, true)) {
				foreach (Row row in Sheet.Rows.GetExistingRows(visibilityRange.StartIndex, visibilityRange.EndIndex, false)) {
					int rangeOffsetY = row.RowIndex - visibilityRange.StartIndex;
					int y = resultY + rangeOffsetY;
					ApplyCellsForRow(tileInfo, row, y);
				}
				resultY += visibilityRange.EndIndex - visibilityRange.StartIndex + 1;
			}
		}
		/// <summary>
		/// Maps each existing cell of the row to its in-tile column by counting visible columns as
		/// ApplyColumnFormatting does. It then creates the layout cell, sets its format and copies
		/// its value and binding flags.
		/// </summary>
		void ApplyCellsForRow(LayoutTileCalculationInfo tileInfo, Row row, int inTileRowIndex) {
			CellRange cellFormattingRange = tileInfo.TileRange;
			int resultX = 0;
			foreach (IIndexRange visibilityRange in Sheet.Columns.GetVisibleColumnRanges(cellFormattingRange.LeftColumnIndex, cellFormattingRange.RightColumnIndex)) {
				foreach (ICell cell in row.Cells.GetExistingCells(visibilityRange.StartIndex, visibilityRange.EndIndex, false)) {
					int rangeOffsetX = cell.ColumnIndex - visibilityRange.StartIndex;
					int x = resultX + rangeOffsetX;
					LayoutTileCell tileCell = tileInfo.Tile.GetCellOrCreate(inTileRowIndex, x);
					formatBuilder.SetCellFormat(tileInfo.Tile, inTileRowIndex, x, cell.FormatIndex);
					ApplyCellData(cell, tileCell);
					ApplyBindingAttributes(cell, tileCell);
				}
				resultX += visibilityRange.EndIndex - visibilityRange.StartIndex + 1;
			}
		}
		/// <summary>
		/// Always copies the value. When formulas are shown, formula cells get the formula text, or
		/// an empty text on a protected sheet with a hidden cell. When mail-merge ranges are shown,
		/// error values display the formula body instead. Otherwise rich-text content is only
		/// flagged here and built later in PrepareRichText.
		/// </summary>
		void ApplyCellData(ICell cell, LayoutTileCell tileCell) {
			tileCell.Value = cell.Value;
			if (Sheet.ActiveView.ShowFormulas) {
				if (cell.HasFormula) {
					tileCell.HasFormula = true;
					LayoutCellTextFormat textFormat = new LayoutCellTextFormat();
					textFormat.Text = Sheet.IsProtected && cell.ActualProtection.Hidden ? String.Empty : cell.FormulaBody;
					tileCell.TextFormat = textFormat;
				}
			}
			else if (Sheet.Workbook.ShowMailMergeRanges && cell.Value.IsError) {
				tileCell.HasFormula = true;
				LayoutCellTextFormat textFormat = new LayoutCellTextFormat();
				textFormat.Text = cell.FormulaBody;
				tileCell.TextFormat = textFormat;
			}
			else if (cell.HasRichTextContent)
				tileCell.HasRichText = true;
		}
		/// <summary>
		/// Only formulas that contain an internal function are inspected. The visitor reports
		/// whether a field function or a field picture function is used, and the two flags are set
		/// only when at least one is found.
		/// </summary>
		void ApplyBindingAttributes(ICell cell, LayoutTileCell tileCell) {
			FormulaBase formula = cell.Formula;
			if (formula == null || !formula.ContainsInternalFunction()) return;
			FunctionFieldFinderVisitor visitor = new FunctionFieldFinderVisitor();
			visitor.Process(formula.Expression);
			if (!visitor.HaveFunctionField && !visitor.HaveFunctionFieldPicture) return;
			tileCell.HasBindingField = visitor.HaveFunctionField;
			tileCell.HasBindingPicture = visitor.HaveFunctionFieldPicture;
		}
		/// <summary>
		/// Merged ranges are laid out before conditional formats are applied. Their formatting is
		/// built afterwards, because ApplyMergedCellFormatting creates the top-left cell's format
		/// from the tile's format key once conditional formats have been applied to the tiles.
		/// </summary>
		void ApplyMergedCellsAndConditionalFormattings() {
			PrepareMergedCellsRanges();
			ApplyConditionalFormattings();
			ApplyMergedCellsFormatting();
		}
		void PrepareMergedCellsRanges() {
			foreach (CellRange mergedRange in mergedCells)
				PrepareMergedCellsRange(mergedRange);
		}
		/// <summary>
		/// Only tiles being calculated fully carry merged-range copies that still need their format
		/// and text.
		/// </summary>
		void ApplyMergedCellsFormatting() {
			for (int tileY = layoutRange.TotalTopTileIndex; tileY <= layoutRange.TotalBottomTileIndex; tileY++)
				for (int tileX = layoutRange.TotalLeftTileIndex; tileX <= layoutRange.TotalRightTileIndex; tileX++) {
					LayoutTile tile = layout.GetTile(tileY, tileX);
					if (tile != null && tile.State == LayoutTileState.CalculatingFully)
						foreach (LayoutTileRange mergedLayoutRange in tile.Ranges)
							if (mergedLayoutRange.IsMergedCell)
								ApplyMergedCellFormatting(mergedLayoutRange);
				}
		}
		/// <summary>
		/// Lays out one merged range. The exact layout position of its top-left cell may be empty
		/// when that cell is not laid out. In that case the first laid-out position inside the
		/// range is used, and the range is dropped if that position or the last laid-out position
		/// is empty, or if they cross. When the top-left cell has no tile, a stand-alone cell is
		/// built from the model and its text is computed at once against the whole merged bounds.
		/// </summary>
		void PrepareMergedCellsRange(CellRange mergedRange) {
			CellPosition mergedRangeTopLeft = mergedRange.TopLeft;
			LayoutPosition topLeftTileCellPosition = layout.GetLayoutPosition(mergedRangeTopLeft);
			LayoutPosition bottomRightTileCellPosition = layout.GetNearLayoutPosition(mergedRange.BottomRight);
			LayoutPosition topLeftTileExactCellPosition;
			if (topLeftTileCellPosition.IsEmpty) {
				topLeftTileExactCellPosition = layout.GetFarLayoutPosition(mergedRangeTopLeft);
				if (topLeftTileExactCellPosition.IsEmpty || bottomRightTileCellPosition.IsEmpty)
					return;
				if (topLeftTileExactCellPosition.PositionX > bottomRightTileCellPosition.PositionX || topLeftTileExactCellPosition.PositionY > bottomRightTileCellPosition.PositionY)
					return;
			}
			else
				topLeftTileExactCellPosition = topLeftTileCellPosition;
			bool isOutside = false;
			LayoutTileCell topLeftTileCell = GetTopLeftCell(topLeftTileCellPosition);
			if (topLeftTileCell == null) {
				topLeftTileCell = PrepareOutsideTopLeftCell(mergedRangeTopLeft);
				isOutside = true;
			}
			// A comment on the merged range's top-left cell gets its indicator in the range's
			// first shown row and last shown column.
			ApplyComments(mergedRangeTopLeft, new LayoutPosition(topLeftTileExactCellPosition.PositionY, bottomRightTileCellPosition.PositionX), topLeftTileCell);
			Rectangle mergedRangeBounds = layout.GetCellRangeBounds(topLeftTileExactCellPosition, bottomRightTileCellPosition);
			if (isOutside) {
				CalculateTextFomatting(topLeftTileCell, mergedRangeBounds);
				CorrectRichTextPlacementForMergedCell(topLeftTileCell, mergedRangeBounds.Width / 2);
			}
			// Passes the first shown position into the range's host slot and the exact top-left
			// position into its top-left slot. ApplyMergedCellFormatting later swaps them.
			CreateMergedLayoutRanges(topLeftTileExactCellPosition, topLeftTileCellPosition, bottomRightTileCellPosition, topLeftTileCell, mergedRangeBounds);
			topLeftTileCell.IsMergedCell = true;
			// Spreads the value and merged flag over the part of the range inside the required
			// range and removes inner borders.
			ProcessMergedCellsRegion(mergedRange, topLeftTileCell.Value);
		}
		/// <summary>
		/// Until this point the range's TopLeft holds the exact top-left position stored at
		/// creation. It is replaced by the host (first shown) position, and the exact position is
		/// used to find and format the real top-left cell. When that cell cannot be found, the
		/// range keeps the content copied at creation.
		/// </summary>
		void ApplyMergedCellFormatting(LayoutTileRange mergedLayoutRange) {
			LayoutPosition topLeftTileExactCellPosition = mergedLayoutRange.TopLeft;
			mergedLayoutRange.TopLeft = mergedLayoutRange.HostCell;
			LayoutTileCell topLeftTileCell = PrepareTopLeftCell(topLeftTileExactCellPosition);
			if (topLeftTileCell == null)
				return;
			// Text is laid out against the merged range's full size at the origin; per-tile
			// offsets are already in Bounds.
			Rectangle mergedRangeBounds = new Rectangle(Point.Empty, mergedLayoutRange.Bounds.Size);
			CalculateTextFomatting(topLeftTileCell, mergedRangeBounds);
			// CopyFrom overwrites the pivot data, so the range's own value is saved and restored
			// around it.
			PivotLayoutCellInfo pivotLayoutCellInfo = mergedLayoutRange.PivotLayoutCellInfo;
			mergedLayoutRange.CopyFrom(topLeftTileCell);
			mergedLayoutRange.PivotLayoutCellInfo = pivotLayoutCellInfo;
			CorrectRichTextPlacementForMergedCell(mergedLayoutRange, mergedRangeBounds.Width / 2);
		}
		/// <summary>
		/// Returns the layout cell at the position, creating it in its tile, or null when the
		/// position is empty or its tile does not exist.
		/// </summary>
		LayoutTileCell GetTopLeftCell(LayoutPosition topLeftTileExactCellPosition) {
			if (!topLeftTileExactCellPosition.IsEmpty) {
				LayoutTile tile = layout.GetTile(topLeftTileExactCellPosition);
				if (tile != null)
					return tile.GetCellOrCreate(topLeftTileExactCellPosition.TileCellY, topLeftTileExactCellPosition.TileCellX);
			}
			return null;
		}
		/// <summary>
		/// Like GetTopLeftCell, but also builds the display format from the tile's format key. This
		/// happens only when the tile is not Fully and the cell's format is absent or not fully
		/// calculated. Fully tiles have had their key tables cleared by MarkUpTilesAsCalculated,
		/// and their formats are final.
		/// </summary>
		LayoutTileCell PrepareTopLeftCell(LayoutPosition topLeftTileExactCellPosition) {
			if (!topLeftTileExactCellPosition.IsEmpty) {
				LayoutTile tile = layout.GetTile(topLeftTileExactCellPosition);
				if (tile != null) {
					LayoutTileCell tileCell = tile.GetCellOrCreate(topLeftTileExactCellPosition.TileCellY, topLeftTileExactCellPosition.TileCellX);
					if (tile.State != LayoutTileState.Fully && (tileCell.DisplayFormat == null || tileCell.DisplayFormat.NotFullCalculated)) {
						PrecalculatedFormattingKey formatKey = tile.GetFormatKey(topLeftTileExactCellPosition.TileCellY, topLeftTileExactCellPosition.TileCellX);
						if (formatKey != null)
							CreateLayoutCellFormat(tileCell, formatKey);
					}
					return tileCell;
				}
			}
			return null;
		}
		/// <summary>
		/// Builds a cell that lives in no tile from the model cell, if one exists, with its
		/// formatting (including conditional formats) and hyperlink.
		/// </summary>
		LayoutTileCell PrepareOutsideTopLeftCell(CellPosition topLeftPosition) {
			LayoutTileCell cell = new LayoutTileCell();
			ICell topLeftCell = Sheet.TryGetCell(topLeftPosition.Column, topLeftPosition.Row);
			if (topLeftCell != null)
				ApplyCellData(topLeftCell, cell);
			// A null key makes SetFormatting derive the key from the cell, row or column format.
			PrecalculatedFormattingKey formatKey = null;
			SetFormatting(cell, formatKey, topLeftCell, topLeftPosition);
			ApplyHyperlink(topLeftPosition, cell);
			return cell;
		}
		/// <summary>
		/// Without a key, the format index is resolved and a key is created. Conditional formats
		/// for the single position are then applied to the key before the display format is built.
		/// </summary>
		void SetFormatting(LayoutTileCell tileCell, PrecalculatedFormattingKey formatKey, ICell cell, CellPosition cellPosition) {
			if (formatKey == null) {
				int cellXfIndex = GetCellFormatting(cell, cellPosition);
				formatKey = formatBuilder.CreateFormatKeyAndSetCellFormat(cellXfIndex);
				ApplyConditionalFormattingForMergedCell(tileCell, formatKey, cellPosition);
			}
			CreateLayoutCellFormat(tileCell, formatKey);
		}
		/// <summary>
		/// Precedence is the cell's own format, then the row's format if the row applies a style,
		/// then the column's if it applies one, else -1. For an absent cell in an unstyled row
		/// under a styled column, the column format index is returned.
		/// </summary>
		int GetCellFormatting(ICell cell, CellPosition cellPosition) {
			if (cell != null)
				return cell.FormatIndex;
			Row row = Sheet.Rows.TryGetRow(cellPosition.Row);
			if (row != null && row.ApplyStyle)
				return row.FormatIndex;
			Column column = Sheet.Columns.TryGetColumn(cellPosition.Column);
			if (column != null && column.ApplyStyle)
				return column.FormatIndex;
			return -1;
		}
		/// <summary>
		/// Lays out the text of a merged cell's host within the merged bounds. Empty values are
		/// skipped. Shared-string rich text is used when PrepareRichText accepts it. Otherwise
		/// plain text is formatted, and Fill alignment repeats the text to the available width.
		/// </summary>
		void CalculateTextFomatting(LayoutTileCell topLeftTileCell, Rectangle mergedRangeBounds) {
			if (!topLeftTileCell.Value.IsEmpty) {
				if (topLeftTileCell.TextFormat == null)
					topLeftTileCell.TextFormat = new LayoutCellTextFormat();
				LayoutCellTextFormat mergedCellFormat = topLeftTileCell.TextFormat;
				Rectangle textBouds = layout.TextBoundsCalculator.CreateTextBounds(mergedRangeBounds, topLeftTileCell);
				mergedCellFormat.TextBounds = textBouds;
				int textWidth = mergedCellFormat.TextBounds.Width;
				LayoutCellAlignment alignment = topLeftTileCell.DisplayFormat.Alignment;
				int angle = GetAngleRotationInDegrees(alignment.TextRotation);
				ExtendedNumberFormatResult numberFormatResult = GetNumberFormatResult(topLeftTileCell, textWidth, mergedRangeBounds.Height, angle);
				if (topLeftTileCell.HasRichText && PrepareRichText(topLeftTileCell, numberFormatResult, textBouds, mergedRangeBounds))
					return;
				PrepareTextFormat(topLeftTileCell, textWidth, numberFormatResult, mergedRangeBounds, angle, null);
				if (alignment.Horizontal == XlHorizontalAlignment.Fill)
					CalculateTextForCellWithFillAlignment(topLeftTileCell, textWidth);
			}
		}
		/// <summary>
		/// Adds one range copy to every fully calculating tile the merged range crosses. gridX and
		/// gridY start as the offset of the range's first cell inside its first tile. They are
		/// reduced by each tile's extent when moving on, so each copy's Bounds are relative to its
		/// own tile. For example, a range starting 40 units into a tile 200 wide sits at x 40 there
		/// and at x -160 in the next tile.
		/// </summary>
		void CreateMergedLayoutRanges(LayoutPosition topLeftTileCellPosition, LayoutPosition topLeftTileExactCellPosition, LayoutPosition bottomRightTileCellPosition, LayoutTileCell topLeftTileCell, Rectangle mergedRangeBounds) {
			int gridX = layout.GridColumns[topLeftTileCellPosition.TileX].GetExtent(0, topLeftTileCellPosition.TileCellX - 1);
			int gridY = layout.GridRows[topLeftTileCellPosition.TileY].GetExtent(0, topLeftTileCellPosition.TileCellY - 1);
			for (int currentTileY = topLeftTileCellPosition.TileY; currentTileY <= bottomRightTileCellPosition.TileY; currentTileY++) {
				int currentTileGridX = gridX;
				for (int currentTileX = topLeftTileCellPosition.TileX; currentTileX <= bottomRightTileCellPosition.TileX; currentTileX++) {
					LayoutTile currentTile = layout.GetTile(currentTileY, currentTileX);
					if (currentTile != null && currentTile.State == LayoutTileState.CalculatingFully) {
						LayoutTileRange rangeCopy = new LayoutTileRange(topLeftTileCellPosition, topLeftTileExactCellPosition, bottomRightTileCellPosition);
						rangeCopy.CopyFrom(topLeftTileCell);
						Rectangle rect = mergedRangeBounds;
						rect.Offset(currentTileGridX, gridY);
						rangeCopy.Bounds = rect;
						rangeCopy.IsMergedCell = true;
						rangeCopy.TextCenterX = mergedRangeBounds.Width / 2;
						currentTile.Ranges.Add(rangeCopy);
					}
					currentTileGridX -= layout.GridColumns[currentTileX].Extent;
				}
				// Row offset is reduced per tile row, while the column offset is reset from gridX
				// for each tile row.
				gridY -= layout.GridRows[currentTileY].Extent;
			}
		}
		/// <summary>
		/// Clips the merged range to the required range and visits every laid-out cell in the clip.
		/// Each cell is marked merged, loses pivot data and shows the top-left value. Borders are
		/// removed on inner edges: top for every row after the first and for the first row when the
		/// clip cut the range at the top, left likewise for columns. Bottom and right borders are
		/// removed only at a clip edge that cuts the range. For example, merged rows 5..9 clipped
		/// to 7..20 remove the top border from row 7 but keep row 9's bottom border.
		/// </summary>
		void ProcessMergedCellsRegion(CellRange mergedRange, VariantValue topLeftCellValue) {
			CellRange requiredRange = layoutRange.RequiredRange;
			int rowStartIndex = Math.Max(mergedRange.TopRowIndex, requiredRange.TopRowIndex);
			int rowEndIndex = Math.Min(mergedRange.BottomRowIndex, requiredRange.BottomRowIndex);
			int columnStartIndex = Math.Max(mergedRange.LeftColumnIndex, requiredRange.LeftColumnIndex);
			int columnEndIndex = Math.Min(mergedRange.RightColumnIndex, requiredRange.RightColumnIndex);
			GridItems rowGridItems = layout.GridRows;
			GridItems columnGridItems = layout.GridColumns;
			int modelIndexY;
			int modelIndexX;
			bool hTop = rowStartIndex != mergedRange.TopRowIndex;
			foreach (LayoutCoordinate inTileIndexY in rowGridItems.Positions(rowStartIndex, rowEndIndex)) {
				modelIndexY = rowGridItems[inTileIndexY].ModelIndex;
				bool hBottom = modelIndexY == rowEndIndex && rowEndIndex != mergedRange.BottomRowIndex;
				bool hLeft = columnStartIndex != mergedRange.LeftColumnIndex;
				foreach (LayoutCoordinate inTileIndexX in layout.GridColumns.Positions(columnStartIndex, columnEndIndex)) {
					modelIndexX = columnGridItems[inTileIndexX].ModelIndex;
					LayoutTileCell tileCell = layout.Tiles[inTileIndexY.Tile, inTileIndexX.Tile].GetCellOrCreate(inTileIndexY.InTile, inTileIndexX.InTile);
					tileCell.IsMergedCell = true;
					tileCell.PivotLayoutCellInfo = null;
					tileCell.Value = topLeftCellValue;
					bool hRight = modelIndexX == columnEndIndex && columnEndIndex != mergedRange.RightColumnIndex;
					if (hLeft || hTop || hRight || hBottom)
						formatBuilder.RemoveBordersFromMergedCells(tileCell, hLeft, hTop, hRight, hBottom);
					hLeft = true;
				}
				hTop = true;
			}
		}
		/// <summary>
		/// Runs over every tile in the total rectangle that is still being calculated, whether
		/// fully or partially, and applies all conditional formats overlapping that tile's cells.
		/// </summary>
		void ApplyConditionalFormattings() {
			for (int tileY = layoutRange.TotalTopTileIndex; tileY <= layoutRange.TotalBottomTileIndex; tileY++) {
				for (int tileX = layoutRange.TotalLeftTileIndex; tileX <= layoutRange.TotalRightTileIndex; tileX++) {
					LayoutTile tile = layout.GetTile(tileY, tileX);
					if (tile == null || (tile.State != LayoutTileState.CalculatingFully && tile.State != LayoutTileState.CalculatingPartially))
						continue;
					CellRange tileRange = layout.GetTileCellRange(Sheet, tileY, tileX);
					List<ConditionalFormatting> conditionalFormattings = Sheet.ConditionalFormattings.GetConditionalFormattings(tileRange.TopLeft, tileRange.BottomRight);
					if (conditionalFormattings.Count > 0)
						formatBuilder.ApplyConditionalFormattings(new LayoutTileCalculationInfo(tile, tileY, tileX, tileRange, tile.State), conditionalFormattings);
				}
			}
		}
		/// <summary>
		/// Per-tile variant that uses the state and range already held in tileInfo.
		/// </summary>
		void ApplyConditionalFormattings(LayoutTileCalculationInfo tileInfo) {
			CellRange tileRange = tileInfo.TileRange;
			List<ConditionalFormatting> conditionalFormattings = Sheet.ConditionalFormattings.GetConditionalFormattings(tileRange.TopLeft, tileRange.BottomRight);
			if (conditionalFormattings.Count > 0)
				formatBuilder.ApplyConditionalFormattings(tileInfo, conditionalFormattings);
		}
		/// <summary>
		/// Conditional formats for one cell position, applied to a stand-alone merged host cell and
		/// its format key.
		/// </summary>
		void ApplyConditionalFormattingForMergedCell(LayoutTileCell tileCell, PrecalculatedFormattingKey formatKey, CellPosition cellPosition) {
			IList<ConditionalFormatting> conditionalFormattings = Sheet.ConditionalFormattings.GetConditionalFormattings(cellPosition.Column, cellPosition.Row);
			if (conditionalFormattings.Count > 0)
				formatBuilder.ApplyConditionalFormattingsForMergedCell(conditionalFormattings, tileCell, formatKey, cellPosition);
		}
		/// <summary>
		/// Hyperlinks are visited from last to first. SetHyperlink does not replace an existing
		/// link, so where links overlap, the one later in the collection is kept. The top-left cell
		/// is handled first. If it is laid out as a cell or as a merged or long-text range, the
		/// cells it covers are removed from the positions still to visit; if nothing remains, the
		/// link is done.
		/// </summary>
		void ApplyHyperlinks() {
			ModelHyperlinkCollection hyperlinks = Sheet.Hyperlinks;
			for (int iHyperlink = Sheet.Hyperlinks.Count - 1; iHyperlink >= 0; iHyperlink--) {
				ModelHyperlink hyperlink = hyperlinks[iHyperlink];
				CellRangeBase range = hyperlink.Range;
				CellPosition topLeft = range.TopLeft;
				LayoutTileCell tileCell = layout.GetTileCellOrRange(topLeft);
				if (tileCell != null) {
					SetHyperlink(tileCell, hyperlink);
					range = ExcludeFindedTileRangeFromHyperlinkRange(tileCell, topLeft, range);
					if (range == null)
						continue;
				}
				// Remaining positions get the link on their existing cell or range, or a new empty
				// cell when none exists.
				foreach (CellRange area in range.GetAreasEnumerable()) {
					foreach (CellPosition position in area.GetAllPositionsEnumerable()) {
						tileCell = layout.GetTileCellOrRange(position);
						if (tileCell == null)
							CreateNewTileCell(position, hyperlink);
						else
							SetHyperlink(tileCell, hyperlink);
					}
				}
			}
		}
		/// <summary>
		/// Creates an empty, default-formatted cell that only holds the link and empty text.
		/// Positions that are not laid out, or whose tile is absent, are skipped.
		/// </summary>
		void CreateNewTileCell(CellPosition position, ModelHyperlink hyperlink) {
			LayoutPosition layoutPosition = layout.GetLayoutPosition(position);
			if (layoutPosition.IsEmpty)
				return;
			LayoutTileCell tileCell = layout.GetTileCellOrCreate(layoutPosition);
			if (tileCell == null)
				return;
			tileCell.DisplayFormat = formatBuilder.GetEmptyCellFormat();
			tileCell.TextFormat = new LayoutCellTextFormat();
			tileCell.TextFormat.Hyperlink = hyperlink;
			tileCell.TextFormat.Text = String.Empty;
			tileCell.Value = VariantValue.Empty;
		}
		/// <summary>
		/// Sets the link only when the cell has no link yet.
		/// </summary>
		void SetHyperlink(LayoutTileCell tileCell, ModelHyperlink hyperlink) {
			if (tileCell.TextFormat == null) {
				tileCell.TextFormat = new LayoutCellTextFormat();
				tileCell.TextFormat.Hyperlink = hyperlink;
			}
			else {
				if (tileCell.TextFormat.Hyperlink == null)
					tileCell.TextFormat.Hyperlink = hyperlink;
			}
		}
		/// <summary>
		/// For a range cell, the whole range span is excluded from the link's range; for a plain
		/// cell, only that position is excluded. The remainder may be null when nothing is left.
		/// </summary>
		CellRangeBase ExcludeFindedTileRangeFromHyperlinkRange(LayoutTileCell tileCell, CellPosition position, CellRangeBase hyperlinkRange) {
			CellRange topLeftTileCellRange;
			LayoutTileRange tileRange = tileCell as LayoutTileRange;
			if (tileRange != null) {
				topLeftTileCellRange = CellRange.PrepareCellRangeBaseValue(Sheet, layout.GetCellPosition(tileRange.TopLeft), layout.GetCellPosition(tileRange.BottomRight));
			}
			else
				topLeftTileCellRange = CellRange.PrepareCellRangeBaseValue(Sheet, position, position);
			return hyperlinkRange.ExcludeRange(topLeftTileCellRange);
		}
		/// <summary>
		/// Unlike SetHyperlink, this replaces any existing link; a null link leaves the cell
		/// unchanged.
		/// </summary>
		void ApplyHyperlink(LayoutTileCell tileCell, ModelHyperlink hyperlink) {
			if (hyperlink != null) {
				if (tileCell.TextFormat == null)
					tileCell.TextFormat = new LayoutCellTextFormat();
				tileCell.TextFormat.Hyperlink = hyperlink;
			}
		}
		void ApplyHyperlink(CellPosition cellPosition, LayoutTileCell tileCell) {
			ModelHyperlink hyperlink = Sheet.Hyperlinks.TryGetHyperlink(cellPosition);
			ApplyHyperlink(tileCell, hyperlink);
		}
		/// <summary>
		/// Prepares text overflow row by row. Tile rows whose tiles are all Fully are skipped. At
		/// this point, tiles calculated in this run still carry Calculating states, because
		/// finalization comes later.
		/// </summary>
		void PrepareCells() {
			for (int tileY = layoutRange.TotalTopTileIndex; tileY <= layoutRange.TotalBottomTileIndex; tileY++) {
				if (IsFullTiles(tileY, layoutRange.TotalLeftTileIndex, layoutRange.TotalRightTileIndex))
					continue;
				if (ProgressIndication != null)
					ProgressIndication.IncrementByTime();
				int rowCount = layout.GridRows[tileY].Count;
				for (int tileCellY = 0; tileCellY < rowCount; tileCellY++)
					PrepareRow(tileY, tileCellY);
			}
		}
		/// <summary>
		/// Walks tiles from leftTile to the right and returns true only when every tile through
		/// rightTile is Fully. The walk stops at the first tile that is not.
		/// </summary>
		bool IsFullTiles(int tileY, int leftTile, int rightTile) {
			while (layout.GetTile(tileY, leftTile).State == LayoutTileState.Fully) {
				if (++leftTile > rightTile)
					break;
			}
			return leftTile > rightTile;
		}
		/// <summary>
		/// Walks one grid row across all tiles in the total range and keeps the last non-empty cell
		/// pending. When the next non-empty cell is found, the pending cell's text is prepared with
		/// three positions: its own, that of the non-empty cell before it, and that of the one
		/// after it. These bound how far its text may spill. The start position is the virtual cell
		/// just before the first column (in-tile index 31 of the tile before), so the first cell's
		/// left bound is the range edge.
		/// </summary>
		void PrepareRow(int tileY, int tileCellY) {
			LayoutTileCell cell = null;
			LayoutTileState tileStateForSpliting = LayoutTileState.None;
			// Position of the pending cell; it is advanced as cells are found.
			LayoutPosition previousCellPosition = new LayoutPosition(tileY, layoutRange.TotalLeftTileIndex - 1, tileCellY, 31);
			// Position of the non-empty cell before the pending one.
			LayoutPosition cellPosition = previousCellPosition;
			// Whether the pending cell must be prepared. Cells in Fully tiles are already prepared
			// and are redone only when new neighbours can change how their text overflows.
			bool intersectionWithRightBorder = true;
			bool precedingPartialTile = false;
			for (int tileX = layoutRange.TotalLeftTileIndex; tileX <= layoutRange.TotalRightTileIndex; tileX++) {
				LayoutTile tile = layout.GetTile(tileY, tileX);
				LayoutTileState tileState = tile.State;
				if (tileState != LayoutTileState.Fully)
					precedingPartialTile = true;
				// When a pending cell from a Fully tile meets a tile being recalculated, it is
				// prepared again unless it is right-aligned; a missing alignment also counts as
				// prepare.
				if (cell != null && !intersectionWithRightBorder && tileState != LayoutTileState.Fully)
					intersectionWithRightBorder = cell.DisplayFormat.Alignment != null ? IntersectionWithRightBorder(cell.DisplayFormat.Alignment.Horizontal) : true;
				int colsCount = layout.GridColumns[tileX].Count;
				for (int tileCellX = 0; tileCellX < colsCount; tileCellX++) {
					LayoutTileCell currentCell = null;
					// Tiles being calculated get layout cells created from their format keys;
					// positions without a key hold nothing and are skipped. Fully tiles use only
					// cells that already exist.
					if (tileState == LayoutTileState.CalculatingFully || tileState == LayoutTileState.CalculatingPartially) {
						PrecalculatedFormattingKey formatKey = tile.GetFormatKey(tileCellY, tileCellX);
						if (formatKey == null)
							continue;
						currentCell = tile.GetCellOrCreate(tileCellY, tileCellX);
						CreateLayoutCellFormat(currentCell, formatKey);
					}
					else {
						currentCell = tile[tileCellY, tileCellX];
						if (currentCell == null)
							continue;
					}
					// Empty cells do not bound overflow, except cells showing a pivot collapse
					// button.
					if (currentCell.Value.IsEmpty && !currentCell.ContainsPivotCollapseButton)
						continue;
					LayoutPosition currentCellPosition = new LayoutPosition(tileY, tileX, tileCellY, tileCellX);
					if (cell != null & intersectionWithRightBorder) {
						CellTextCalculationContext context = new CellTextCalculationContext(cell, tileStateForSpliting, previousCellPosition, cellPosition, currentCellPosition);
						PrepareCellText(context);
					}
					// The first non-empty cell in a Fully tile after a recalculated tile is
					// re-prepared if its text can spill leftward, which excludes Left and Fill
					// alignment and indented pivot cells. Later cells in the same Fully tile are
					// not re-prepared, while cells in recalculated tiles always are.
					if (tileState == LayoutTileState.Fully) {
						if (precedingPartialTile) {
							intersectionWithRightBorder = currentCell.DisplayFormat.Alignment != null ? IntersectionWithLeftBorder(currentCell.DisplayFormat.Alignment.Horizontal, currentCell.PivotLayoutCellInfo) : true;
							precedingPartialTile = false;
						}
						else
							intersectionWithRightBorder = false;
					}
					else
						intersectionWithRightBorder = true;
					cellPosition = previousCellPosition;
					previousCellPosition = currentCellPosition;
					cell = currentCell;
					tileStateForSpliting = tileState;
				}
			}
			// The last pending cell is prepared with the right edge of the total range as its
			// right bound.
			if (cell != null & intersectionWithRightBorder) {
				LayoutPosition rangeRight = new LayoutPosition(new LayoutCoordinate(tileY, tileCellY), GetMaxAvailableColumnPosition());
				CellTextCalculationContext context = new CellTextCalculationContext(cell, tileStateForSpliting, previousCellPosition, cellPosition, rangeRight);
				PrepareCellText(context);
			}
		}
		/// <summary>
		/// Last tile of the total range and an in-tile index equal to its column count, one past
		/// its last cell.
		/// </summary>
		protected virtual LayoutCoordinate GetMaxAvailableColumnPosition() {
			int maxTileX = layoutRange.TotalRightTileIndex;
			int maxCellX = layout.GridColumns[maxTileX].Count;
			return new LayoutCoordinate(maxTileX, maxCellX);
		}
		/// <summary>
		/// Lays out one cell's text. It computes cell and text bounds, extends them for
		/// CenterContinuous and Fill, and formats the number or rich text when the tile is not
		/// Fully. It then tries to create a range for text spilling into neighbours. If no range is
		/// made, the text is clipped to the cell's own bounds. Merged cells are skipped because
		/// their text is laid out with the merged bounds.
		/// </summary>
		void PrepareCellText(CellTextCalculationContext context) {
			LayoutTileCell cell = context.Cell;
			if (cell.IsMergedCell)
				return;
			// Cell width and height come from the grid extents at the cell's column and row.
			context.InitializeDimensions(layout.GridColumns[context.CellPosition.PositionX].Extent, layout.GridRows[context.CellPosition.PositionY].Extent);
			context.InitializeRotation(GetAngleRotationInDegrees(cell.DisplayFormat.Alignment.TextRotation));
			XlHorizontalAlignment horizontal = cell.DisplayFormat.Alignment.Horizontal;
			// The first bounds are the cell's own; for CenterContinuous the bounds calculator
			// receives the extra flag.
			Rectangle textBoundsForNonLongText = layout.TextBoundsCalculator.CreateTextBounds(context.CellBounds, cell, horizontal == XlHorizontalAlignment.CenterContinuous);
			int textWidth = textBoundsForNonLongText.Width;
			int availableTextWidth = textWidth;
			bool alignmentChanged = false;
			// CenterContinuous and Fill cells extend over the run of neighbouring cells with the
			// same alignment, and the text bounds are recomputed on the extended bounds.
			if (horizontal == XlHorizontalAlignment.CenterContinuous || horizontal == XlHorizontalAlignment.Fill) {
				CalculateCenterContinuousCellsRange(context, context.GetAvailableCellsOnTheRight(), horizontal);
				textBoundsForNonLongText = layout.TextBoundsCalculator.CreateTextBounds(context.ExtendedCellBounds, cell);
			}
			if (cell.TextFormat == null)
				cell.TextFormat = new LayoutCellTextFormat();
			cell.TextFormat.TextBounds = textBoundsForNonLongText;
			availableTextWidth = textBoundsForNonLongText.Width;
			// Text formatting runs only for cells of tiles being calculated. Cells of Fully tiles
			// already have text, and only the pivot-indent alignment check is repeated. Fill uses
			// the single-cell width for number formatting so that the repeat is computed later.
			if (context.TileState != LayoutTileState.Fully) {
				ExtendedNumberFormatResult numberFormatResult = GetNumberFormatResult(cell, horizontal == XlHorizontalAlignment.Fill ? textWidth : availableTextWidth, context.CellBounds.Size.Height, context.AngleInDegree);
				if (cell.HasRichText && PrepareRichText(cell, numberFormatResult, textBoundsForNonLongText, context.ExtendedCellBounds))
					CorrectRichTextPlacementCore(cell, context.ExtendedCellBounds.Width / 2);
				else
					alignmentChanged = PrepareTextFormat(cell, availableTextWidth, numberFormatResult, context);
			}
			else
				alignmentChanged = NeedCorrectAlignmentForCellWithPivotButton(context, availableTextWidth);
			// Fill text is repeated to the available width and, when neighbours are free,
			// stretched across them by a range.
			if (horizontal == XlHorizontalAlignment.Fill)
				ApplyFillAlignment(context, textWidth, availableTextWidth);
			bool rangeCreated = TryCreateRangeForLongText(context, horizontal, availableTextWidth, alignmentChanged);
			// When no spill range was made, CenterContinuous still gets a range over its extended
			// cells, centered on the extended bounds. Non-text values in it are trimmed to the
			// width they need.
			if (!rangeCreated && ((context.TileState != LayoutTileState.Fully && horizontal != XlHorizontalAlignment.Fill && !cell.DisplayFormat.Alignment.ApplyShrinkToFit) || horizontal == XlHorizontalAlignment.CenterContinuous)) {
				if (horizontal == XlHorizontalAlignment.CenterContinuous) {
					LayoutPosition rangeHostRightCellPosition = context.RangeRightCellPosition;
					// Center of the text measured from the cell's left edge: the extent up to the
					// range's right cell minus half the extended width. For example, an extent of
					// 300 with an extended width of 200 gives 300 - 100 = 200.
					int centerX = layout.GridColumns.GetExtent(context.CellPosition.PositionX, rangeHostRightCellPosition.PositionX) - context.ExtendedCellBounds.Width / 2;
					if (!context.Cell.Value.IsText)
						rangeHostRightCellPosition = CorrectRightPositionForNonText(context, rangeHostRightCellPosition, availableTextWidth);
					rangeCreated = CreateRange(cell, context.CellPosition, context.CellPosition, rangeHostRightCellPosition, centerX);
				}
				if (!rangeCreated) {
					if (alignmentChanged)
						textBoundsForNonLongText = layout.TextBoundsCalculator.CreateTextBounds(context.CellBounds, cell);
					// A non-positive width or height collapses the bounds to empty so nothing is
					// drawn.
					if (textBoundsForNonLongText.Height <= 0 || textBoundsForNonLongText.Width <= 0)
						textBoundsForNonLongText.Size = Size.Empty;
					cell.TextFormat.TextBounds = textBoundsForNonLongText;
					cell.CoveredByLongText = false;
				}
			}
		}
		/// <summary>
		/// For a centered non-text value, counts the cells between the right position and the range
		/// end (the count minus one). When there are any and the value has a measurable width, it
		/// returns how far half the text reaches to the right. The available half-width is reduced
		/// by the excess width already trimmed from the right.
		/// </summary>
		LayoutPosition CorrectRightPositionForNonText(CellTextCalculationContext context, LayoutPosition rangeRightTileCellPosition, int availableTextBoundsWidth) {
			int availableCellsCount = layout.GridColumns.GetCount(context.RightCellPosition.PositionX, rangeRightTileCellPosition.PositionX, 32) - 1;
			if (availableCellsCount <= 0)
				return rangeRightTileCellPosition;
			int textWidth = GetPreparedTextWidth(context);
			if (textWidth <= 0)
				return rangeRightTileCellPosition;
			return GetLastLongTextPosition(context.RightCellPosition, availableCellsCount, 1, textWidth / 2, availableTextBoundsWidth / 2 - context.ExcessWidth);
		}
		/// <summary>
		/// Spills text only when shrink-to-fit is off, the text is not vertical, and pivot rules
		/// allow it; rotated and unrotated text use different neighbour bounds.
		/// </summary>
		bool TryCreateRangeForLongText(CellTextCalculationContext context, XlHorizontalAlignment horizontal, int availableTextBoundsWidth, bool alignmentChanged) {
			if (CellTextCanOvercomeBoundsBasically(context) && CellTextCanOvercomeBoundsInPivot(context.Cell.PivotLayoutCellInfo, context.IsRotated, alignmentChanged, horizontal)) {
				if (context.IsRotated)
					return PrepareLongTextFromRotated(context, availableTextBoundsWidth, horizontal, alignmentChanged);
				else
					return PrepareLongText(context, availableTextBoundsWidth);
			}
			return false;
		}
		/// <summary>
		/// Measures the cell text once per context and caches it in context.TextWidth.
		/// </summary>
		int GetPreparedTextWidth(CellTextCalculationContext context) {
			if (context.TextWidth.HasValue)
				return context.TextWidth.Value;
			int textWidth = CalculateCellTextWidth(context.Cell);
			context.TextWidth = textWidth;
			return textWidth;
		}
		int CalculateCellTextWidth(LayoutTileCell cell) {
			return layout.TextBoundsCalculator.CalculateTextWidth(cell, Sheet.Workbook.FontCache);
		}
		/// <summary>
		/// When the alignment was forced to change, the cell is set to Left. For rotated text the
		/// string format is built before the change, and for unrotated text after it; otherwise the
		/// string format uses the current alignment.
		/// </summary>
		void ApplyStringFormat(LayoutTileCell cell, bool alignmentChanged, bool isRotated) {
			if (alignmentChanged) {
				if (isRotated) {
					cell.TextFormat.StringFormat = layout.TextBoundsCalculator.PrepareStringFormat(cell);
					cell.SetHorizontalAlignment(XlHorizontalAlignment.Left);
				}
				else {
					cell.SetHorizontalAlignment(XlHorizontalAlignment.Left);
					cell.TextFormat.StringFormat = layout.TextBoundsCalculator.PrepareStringFormat(cell);
				}
			}
			else
				cell.TextFormat.StringFormat = layout.TextBoundsCalculator.PrepareStringFormat(cell);
		}
		/// <summary>
		/// Repeats Fill text, then stretches it to the right. The limit is the next non-empty cell
		/// or the last cell of the total range, whichever comes first. The cells available are the
		/// count from the host to that limit minus one, and a range is created only when at least
		/// one is free.
		/// </summary>
		void ApplyFillAlignment(CellTextCalculationContext context, int textBoundsWidth, int availableTextBoundsWidth) {
			int textWidth = CalculateTextForCellWithFillAlignment(context.Cell, availableTextBoundsWidth);
			if (textWidth <= 0)
				return;
			LayoutCoordinate maxAvailableColumnPosition = new LayoutCoordinate(layoutRange.TotalRightTileIndex, 31);
			if (context.RightCellPosition.PositionX < maxAvailableColumnPosition)
				maxAvailableColumnPosition = context.RightCellPosition.PositionX;
			int availableCellsCount = layout.GridColumns.GetCount(context.CellPosition.PositionX, maxAvailableColumnPosition, 32) - 1;
			if (availableCellsCount > 0) {
				LayoutPosition rangeRightCellPosition = GetLastLongTextPosition(context.CellPosition, availableCellsCount, 1, textWidth, textBoundsWidth);
				CreateRange(context.Cell, context.CellPosition, context.CellPosition, rangeRightCellPosition, 0);
			}
		}
		/// <summary>
		/// Repeats the cell text as many whole times as it fits. For example, a width of 10 with 35
		/// available gives multiply 3, text inserted 3 times and width 30. With fewer than two
		/// repeats, the text and width stay as they are. A width of zero or less is returned
		/// unchanged.
		/// </summary>
		int CalculateTextForCellWithFillAlignment(LayoutTileCell cell, int availableTextWidth) {
			int textWidth = layout.TextBoundsCalculator.CalculateTextWidth(cell, Sheet.Workbook.FontCache);
			if (textWidth > 0) {
				int multiply = availableTextWidth / textWidth;
				if (multiply > 1) {
					cell.TextFormat.Text = new StringBuilder().Insert(0, cell.TextFormat.Text, multiply).ToString();
					textWidth *= multiply;
				}
			}
			return textWidth;
		}
		/// <summary>
		/// Builds rich text only for shared strings stored as formatted items. If number formatting
		/// changed the shown text or produced a fill, the cell's rich-text flag is cleared and
		/// plain text is used instead. Distributed alignment uses the bounds-based FormatCell
		/// overload. Shrink-to-fit supplies a font size calculator. A number format colour
		/// overrides run colours unless a conditional format sets the font colour.
		/// </summary>
		bool PrepareRichText(LayoutTileCell cell, ExtendedNumberFormatResult numberFormatResult, Rectangle textBounds, Rectangle cellBounds) {
			if (!cell.Value.IsSharedString)
				return false;
			FormattedStringItem sharedStringItem = DocumentModel.SharedStringTable[cell.Value.SharedStringIndexValue] as FormattedStringItem;
			if (sharedStringItem == null)
				return false;
			string content = sharedStringItem.Content;
			if (numberFormatResult != null && (numberFormatResult.Text != content || !numberFormatResult.ResultFill.IsEmpty)) {
				cell.HasRichText = false;
				return false;
			}
			LayoutCellAlignment alignment = cell.DisplayFormat.Alignment;
			LayoutCellFont font = cell.DisplayFormat.Font;
			Dictionary<RunFontInfo, LayoutCellFont> fonts = cell.TextFormat == null ? null : cell.TextFormat.RichTextFonts;
			RichTextContent richTextContent = alignment.Horizontal == XlHorizontalAlignment.Distributed ?
				RichTextCalculator.FormatCell(sharedStringItem, textBounds, cellBounds.Size, font, alignment, fonts) :
				RichTextCalculator.FormatCell(sharedStringItem, textBounds.Size, font, alignment, fonts, alignment.ApplyShrinkToFit ? new FontInfoSizeCalculator(cell, cellBounds, layout.TextBoundsCalculator, Behaviour, DocumentModel) : null);
			if (numberFormatResult != null && ApplyNumberFormatColor(font, numberFormatResult.Color))
				richTextContent.ApplyColor(numberFormatResult.Color);
			cell.TextFormat.RichTextContent = richTextContent;
			cell.TextFormat.Text = content;
			return true;
		}
		/// <summary>
		/// Repositions rich text for a merged cell, except rich text produced by number formatting,
		/// which has its own placement.
		/// </summary>
		void CorrectRichTextPlacementForMergedCell(LayoutTileCell cell, int textCenterX) {
			if (!cell.HasRichText || cell.TextFormat.RichTextContent == null || cell.TextFormat.RichTextContent.FromNumberFormat)
				return;
			CorrectRichTextPlacementCore(cell, textCenterX);
		}
		void CorrectRichTextPlacementCore(LayoutTileCell cell, int textCenterX) {
			LayoutCellTextFormat textFormat = cell.TextFormat;
			RichTextCalculator.CorrectRichTextPlacement(textFormat.RichTextContent, textFormat.TextBounds, textCenterX, cell.DisplayFormat.Alignment.Horizontal);
		}
		/// <summary>
		/// Ranges with number-format rich text use the number-format shift; other rich text uses
		/// the rich-text calculator.
		/// </summary>
		void CorrectRichTextPlacement(LayoutTileRange range, int textCenterX) {
			if (!range.HasRichText || range.TextFormat.RichTextContent == null)
				return;
			if (range.TextFormat.RichTextContent.FromNumberFormat)
				CorrectNFRichTextPlacement(range, textCenterX);
			else
				CorrectRichTextPlacementCore(range, textCenterX);
		}
		/// <summary>
		/// Uses the context's extended bounds and rotation.
		/// </summary>
		bool PrepareTextFormat(LayoutTileCell cell, int availableTextBoundsWidth, ExtendedNumberFormatResult numberFormatResult, CellTextCalculationContext context) {
			return PrepareTextFormat(cell, availableTextBoundsWidth, numberFormatResult, context.ExtendedCellBounds, context.AngleInDegree, context);
		}
		/// <summary>
		/// Applies the number format result first, then font substitution, which depends on the
		/// final text. The pivot alignment check runs only when a context is given. Then the string
		/// format is built, line breaks are handled and shrink-to-fit is applied. Number-format
		/// fill and spaces, or Justify and Distributed text, are turned into rich text. It returns
		/// whether the alignment was forced to Left.
		/// </summary>
		bool PrepareTextFormat(LayoutTileCell cell, int availableTextBoundsWidth, ExtendedNumberFormatResult numberFormatResult, Rectangle cellBounds, int angle, CellTextCalculationContext context) {
			LayoutCellAlignment alignment = cell.DisplayFormat.Alignment;
			bool isRotated = RotatedTextUtils.IsRotated(angle);
			bool alignmentChanged = ApplyNumberFormat(cell, numberFormatResult, isRotated);
			SubstituteFont(cell);
			if (context != null)
				alignmentChanged |= NeedCorrectAlignmentForCellWithPivotButton(context, availableTextBoundsWidth);
			ApplyStringFormat(cell, alignmentChanged, isRotated);
			RemoveEOLSymbols(cell.TextFormat);
			if (alignment.ApplyShrinkToFit)
				new FontInfoSizeCalculator(cell, cellBounds, layout.TextBoundsCalculator, Behaviour, DocumentModel).ApplyShrinkToFitAlignment(availableTextBoundsWidth, angle);
			if (numberFormatResult != null) {
				if (IsNumberFormatRichText(cell, isRotated))
					CreateNumberFormatRichText(cell, numberFormatResult, cellBounds);
				else {
					if ((alignment.Horizontal == XlHorizontalAlignment.Justify || alignment.Horizontal == XlHorizontalAlignment.Distributed) && !isRotated)
						CreateRichText(cell, cellBounds);
				}
			}
			return alignmentChanged;
		}
		/// <summary>
		/// Hook for derived classes to clean line breaks from the text; the base does nothing.
		/// </summary>
		protected virtual void RemoveEOLSymbols(LayoutCellTextFormat textFormat) {
		}
		/// <summary>
		/// Indented pivot cells aligned Right, Center, CenterContinuous or Distributed need a Left
		/// alignment when rotated, or when the text is wider than the available width. For example,
		/// text 120 wide in 90 units returns true.
		/// </summary>
		bool NeedCorrectAlignmentForCellWithPivotButton(CellTextCalculationContext context, int availableTextWidth) {
			LayoutTileCell cell = context.Cell;
			if (cell.PivotLayoutCellInfo != null && cell.PivotLayoutCellInfo.Indent) {
				XlHorizontalAlignment horizontal = cell.DisplayFormat.Alignment.Horizontal;
				if (horizontal == XlHorizontalAlignment.Right || horizontal == XlHorizontalAlignment.Center || horizontal == XlHorizontalAlignment.CenterContinuous || horizontal == XlHorizontalAlignment.Distributed) {
					if (context.IsRotated)
						return true;
					int textWidth = GetPreparedTextWidth(context);
					return availableTextWidth < textWidth;
				}
			}
			return false;
		}
		/// <summary>
		/// Non-pivot cells may always spill. Filter-button cells spill only when rotated. Other
		/// pivot cells may not spill when their alignment was forced from Right.
		/// </summary>
		protected virtual bool CellTextCanOvercomeBoundsInPivot(PivotLayoutCellInfo pivotLayoutCellInfo, bool isRotated, bool alignmentChanged, XlHorizontalAlignment horizontal) {
			if (pivotLayoutCellInfo == null)
				return true;
			if (pivotLayoutCellInfo.FilterButton)
				return isRotated;
			return !alignmentChanged || !(horizontal == XlHorizontalAlignment.Right);
		}
		/// <summary>
		/// Free cells are counted between the previous non-empty cell and this one, and between the
		/// right position and the next non-empty cell, each span's count minus 2. AddLongText then
		/// extends the text across them.
		/// </summary>
		bool PrepareLongText(CellTextCalculationContext context, int availableTextWidth) {
			if (CellTextCanOvercomeBounds(context.Cell)) {
				XlHorizontalAlignment horizontal = context.Cell.DisplayFormat.Alignment.Horizontal;
				int availableCellsCountOnTheLeft = layout.GridColumns.GetCount(context.FirstExistingCellPosition.PositionX, context.CellPosition.PositionX, 32) - 2;
				int availableCellsCountOnTheRight = layout.GridColumns.GetCount(context.RightCellPosition.PositionX, context.ThirdExistingCellPosition.PositionX, 32) - 2;
				return AddLongText(context, availableTextWidth, context.RightCellPosition, horizontal, availableCellsCountOnTheRight, availableCellsCountOnTheLeft);
			}
			return false;
		}
		/// <summary>
		/// Rotated text is bounded by the total range rather than by neighbouring non-empty cells:
		/// to the right up to the range's last position, and to the left back to the virtual
		/// position before its first column. When the alignment was forced and is Center, no cells
		/// on the left are used. Distributed and Justify spill like Left.
		/// </summary>
		bool PrepareLongTextFromRotated(CellTextCalculationContext context, int availableTextWidth, XlHorizontalAlignment horizontalAlignment, bool alignmentChanged) {
			LayoutCoordinate maxAvailableColumnPositionCoord = GetMaxAvailableColumnPosition();
			int availableCellsCountOnTheRight = layout.GridColumns.GetCount(context.CellPosition.PositionX, maxAvailableColumnPositionCoord, 32) - 2;
			int availableCellsCountOnTheLeft = alignmentChanged && horizontalAlignment == XlHorizontalAlignment.Center ? 0 : layout.GridColumns.GetCount(new LayoutCoordinate(layoutRange.TotalLeftTileIndex, -1), context.CellPosition.PositionX, 32) - 2;
			if (horizontalAlignment == XlHorizontalAlignment.Distributed || horizontalAlignment == XlHorizontalAlignment.Justify)
				horizontalAlignment = XlHorizontalAlignment.Left;
			return AddLongText(context, availableTextWidth, context.CellPosition, horizontalAlignment, availableCellsCountOnTheRight, availableCellsCountOnTheLeft);
		}
		/// <summary>
		/// Walks right from the cell over cells with the same horizontal alignment, summing their
		/// widths, and crosses into the next tile when the in-tile index reaches 32. It stops one
		/// cell before a cell that is absent, merged, unaligned or aligned differently, or before a
		/// missing tile. If the walk ends on the last column of a tile without such a stop, the run
		/// continues in the model past the grid; those columns are added to the grid and their
		/// width to the sum.
		/// </summary>
		void CalculateCenterContinuousCellsRange(CellTextCalculationContext context, int availableCellsCount, XlHorizontalAlignment alignment) {
			bool calculateBySymbolWidth = true;
			int sum = 0;
			LayoutPosition cellPosition = context.CellPosition;
			int xTile = cellPosition.TileX;
			int xTileCell = cellPosition.TileCellX;
			LayoutTile tile = layout.GetTile(cellPosition.TileY, xTile);
			LayoutTileCell cellRight = context.Cell;
			int i = 0;
			for (; i < availableCellsCount; i++) {
				xTileCell++;
				if (xTileCell >= 32) {
					xTile++;
					tile = layout.GetTile(cellPosition.TileY, xTile);
					if (tile == null) {
						xTile--;
						xTileCell--;
						break;
					}
					xTileCell = 0;
				}
				cellRight = tile[cellPosition.TileCellY, xTileCell];
				if (cellRight == null || cellRight.IsMergedCell || cellRight.DisplayFormat.Alignment == null || cellRight.DisplayFormat.Alignment.Horizontal != alignment) {
					xTileCell--;
					if (xTileCell < 0) {
						xTile--;
						xTileCell = 31;
					}
					break;
				}
				sum += layout.GridColumns[xTile][xTileCell].Extent;
			}
			LayoutCoordinate rangeRightCell = new LayoutCoordinate(xTile, xTileCell);
			bool calculateFormattingOfJustChanged = false;
			// Only a walk that used up all available cells, or hit a missing tile, while ending on
			// in-tile column 31 can continue beyond the laid-out grid.
			if ((i >= availableCellsCount || tile == null) && xTileCell == 31) {
				int first = layout.GridColumns[rangeRightCell].ModelIndex + 1;
				int last = GetLastCellWithCurrentAlignment(cellPosition, first, alignment);
				if (last >= first) {
					GridCalculator.CalculateGridColumns(layout.GridColumns.GetTileIndex(first), layout.GridColumns.GetTileIndex(last), layout.GridColumns);
					sum += layout.GridColumns.GetExtent(first, last);
					rangeRightCell = layout.GridColumns.GetGridPosition(last);
					calculateFormattingOfJustChanged |= tile == null;
				}
			}
			// The extended bounds grow by the summed width to the right only.
			context.ExtendDimensions(sum, 0);
			context.RangeRightCellPosition = new LayoutPosition(cellPosition.PositionY, rangeRightCell);
			// If the run reaches beyond the last existing cell, the right position is pulled back
			// toward that cell by up to half the extended width, and the width given up is kept as
			// ExcessWidth.
			LayoutCoordinate lastExistingCell = ExpandColumnGridIntervalToExistingCells(cellPosition.PositionY, rangeRightCell);
			if (lastExistingCell < rangeRightCell) {
				int excessWidth;
				context.RightCellPosition = CalculateRightCellPosition(cellPosition, lastExistingCell, rangeRightCell, context.ExtendedCellBounds.Width / 2, out excessWidth);
				context.ExcessWidth = excessWidth;
				calculateFormattingOfJustChanged |= calculateBySymbolWidth;
			}
			else
				context.RightCellPosition = context.RangeRightCellPosition;
			// Tiles covering the newly reached columns are created with AddedTileState so that
			// later range creation has tiles to write into.
			if (calculateFormattingOfJustChanged) {
				for (int tileX = xTile + 1; tileX <= context.RightCellPosition.TileX; tileX++)
					if (layout.GetTile(cellPosition.TileY, tileX) == null)
						CreateTile(cellPosition.TileY, tileX, AddedTileState);
			}
		}
		/// <summary>
		/// Scans model columns to the right of the grid, over visible columns up to the sheet's
		/// last column. It stops at the first cell with a value, or the first position whose
		/// resolved format has a different horizontal alignment. The format index comes from the
		/// cell, else a styled row, else a styled column, else -1. It returns the last matching
		/// column, or firstColumnIndex - 1 when none match.
		/// </summary>
		int GetLastCellWithCurrentAlignment(LayoutPosition cellPosition, int firstColumnIndex, XlHorizontalAlignment alignment) {
			Row row = Sheet.Rows.GetRow(layout.GridRows[cellPosition.PositionY].ModelIndex);
			int result = firstColumnIndex - 1;
			foreach (Column range in Sheet.Columns.GetVisibleColumnRanges(firstColumnIndex, Sheet.MaxColumnCount - 1)) {
				for (int i = Math.Max(firstColumnIndex, range.StartIndex); i <= range.EndIndex; i++) {
					ICell cell = row.Cells.TryGetCell(i);
					int formatIndex = -1;
					if (cell != null) {
						if (!cell.Value.IsEmpty)
							return result;
						formatIndex = cell.FormatIndex;
					}
					else {
						if (row.ApplyStyle)
							formatIndex = row.FormatIndex;
						else {
							if (range.ApplyStyle)
								formatIndex = range.FormatIndex;
						}
					}
					// A temporary layout cell only resolves the alignment of the format key; it is
					// not stored in any tile.
					LayoutTileCell tileCell = new LayoutTileCell();
					PrecalculatedFormattingKey formatKey = formatBuilder.CreateFormatKeyAndSetCellFormat(formatIndex);
					CreateLayoutCellFormatCore(tileCell, formatKey);
					if (tileCell.DisplayFormat.Alignment.Horizontal != alignment)
						return result;
					result = i;
				}
			}
			return result;
		}
		/// <summary>
		/// Steps left from lastCell while staying right of existingCell and while the width given
		/// up plus the next cell's width stays below halfWidth. For example, halfWidth 100 and cell
		/// widths 30, 40, 50 from the right end: 30 is given up, then 70, then 70 + 50 = 120 is not
		/// below 100, so the walk stops with excessWidth 70.
		/// </summary>
		LayoutPosition CalculateRightCellPosition(LayoutPosition textCellPosition, LayoutCoordinate existingCell, LayoutCoordinate lastCell, int halfWidth, out int excessWidth) {
			LayoutCoordinate rightCellPositionCoordinate = lastCell;
			excessWidth = 0;
			int width = layout.GridColumns[rightCellPositionCoordinate.Tile][rightCellPositionCoordinate.InTile].Extent;
			while (rightCellPositionCoordinate > existingCell && excessWidth + width < halfWidth) {
				excessWidth += width;
				rightCellPositionCoordinate.Decrement(32);
				width = layout.GridColumns[rightCellPositionCoordinate.Tile][rightCellPositionCoordinate.InTile].Extent;
			}
			ExpandColumnGridInterval(rightCellPositionCoordinate);
			return new LayoutPosition(textCellPosition.PositionY, rightCellPositionCoordinate);
		}
		/// <summary>
		/// Extends the text according to alignment. Left spills right from the right position and
		/// Right spills left from the cell. Center and CenterContinuous spill half the text each
		/// way, and the right half loses any excess already trimmed. A negative text width, or an
		/// alignment other than these, creates nothing.
		/// </summary>
		bool AddLongText(CellTextCalculationContext context, int availableTextWidth, LayoutPosition cellPosition2, XlHorizontalAlignment horizontal, int availableCellsCountOnTheRight, int availableCellsCountOnTheLeft) {
			int textWidth = GetPreparedTextWidth(context);
			if (textWidth < 0)
				return false;
			if (horizontal == XlHorizontalAlignment.Left) {
				if (availableCellsCountOnTheRight > 0) {
					LayoutPosition rangeRightMaxCellPosition = GetLastLongTextPosition(cellPosition2, availableCellsCountOnTheRight, 1, textWidth, availableTextWidth);
					return CreateRange(context.Cell, cellPosition2, context.CellPosition, rangeRightMaxCellPosition, 0);
				}
			}
			else if (horizontal == XlHorizontalAlignment.Right) {
				if (availableCellsCountOnTheLeft > 0) {
					LayoutPosition rangeLeftMaxCellPosition = GetLastLongTextPosition(context.CellPosition, availableCellsCountOnTheLeft, -1, textWidth, availableTextWidth);
					return CreateRange(context.Cell, cellPosition2, rangeLeftMaxCellPosition, cellPosition2, 0);
				}
			}
			else if (horizontal == XlHorizontalAlignment.Center || horizontal == XlHorizontalAlignment.CenterContinuous) {
				LayoutPosition rangeLeftMaxCellPosition = context.CellPosition;
				LayoutPosition rangeRightMaxCellPosition = cellPosition2;
				if (availableCellsCountOnTheLeft > 0)
					rangeLeftMaxCellPosition = GetLastLongTextPosition(context.CellPosition, availableCellsCountOnTheLeft, -1, textWidth / 2, availableTextWidth / 2);
				if (availableCellsCountOnTheRight > 0)
					rangeRightMaxCellPosition = GetLastLongTextPosition(cellPosition2, availableCellsCountOnTheRight, 1, textWidth / 2, availableTextWidth / 2 - context.ExcessWidth);
				// Text center measured from the new left edge: the extent from the left position
				// to the range's right cell, minus half the extended width.
				int centerX = layout.GridColumns.GetExtent(rangeLeftMaxCellPosition.PositionX, context.RangeRightCellPosition.PositionX) - context.ExtendedCellBounds.Width / 2;
				return CreateRange(context.Cell, context.CellPosition, rangeLeftMaxCellPosition, rangeRightMaxCellPosition, centerX);
			}
			return false;
		}
		/// <summary>
		/// Creates or updates the long-text range along the host's tile row. No range is made when
		/// both ends are the same position. Fully tiles reuse an existing range with the same host
		/// cell, while tiles being calculated fully get a new one. Each copy's Bounds are shifted
		/// by the running tile offset, as in CreateMergedLayoutRanges. Partially calculated and
		/// missing tiles are skipped but still advance the offset.
		/// </summary>
		bool CreateRange(LayoutTileCell cell, LayoutPosition hostPosition, LayoutPosition leftExpandedCellPosition, LayoutPosition rightExpandedCellPosition, int textCenterX) {
			if (leftExpandedCellPosition == rightExpandedCellPosition)
				return false;
			int rangeLeftMaxCellTileY = hostPosition.TileY;
			Rectangle cumulativeLongTextBounds = layout.GetCellRangeBounds(leftExpandedCellPosition, rightExpandedCellPosition);
			Rectangle cumulativeLongTextTextBounds = layout.TextBoundsCalculator.CreateTextBounds(cumulativeLongTextBounds, cell);
			int gridY = layout.GridRows[leftExpandedCellPosition.TileY].GetExtent(0, leftExpandedCellPosition.TileCellY - 1);
			int gridX = layout.GridColumns[leftExpandedCellPosition.TileX].GetExtent(0, leftExpandedCellPosition.TileCellX - 1);
			for (int tileX = leftExpandedCellPosition.TileX; tileX <= rightExpandedCellPosition.TileX; tileX++) {
				LayoutTile tile = layout.GetTile(rangeLeftMaxCellTileY, tileX);
				if (tile != null && (tile.State == LayoutTileState.CalculatingFully || tile.State == LayoutTileState.Fully)) {
					LayoutTileRange range = null;
					if (tile.State == LayoutTileState.Fully) {
						range = tile.Ranges.Find(x => x.HostCell == hostPosition);
						if (range != null) {
							range.TopLeft = leftExpandedCellPosition;
							range.BottomRight = rightExpandedCellPosition;
							range.TextCenterX = textCenterX;
						}
					}
					if (range == null) {
						range = CreateRangeCore(cell, hostPosition, leftExpandedCellPosition, rightExpandedCellPosition, textCenterX);
						tile.Ranges.Add(range);
					}
					Rectangle rect = cumulativeLongTextBounds;
					rect.Offset(gridX, gridY);
					range.Bounds = rect;
					range.TextFormat.TextBounds = cumulativeLongTextTextBounds;
					CorrectRichTextPlacement(range, textCenterX);
				}
				gridX -= layout.GridColumns[tileX].Extent;
			}
			// Marks the host and hides the vertical borders inside the covered span.
			cell.LongTextHost = true;
			RemoveVerticalBorder(hostPosition.PositionY, leftExpandedCellPosition.PositionX, rightExpandedCellPosition.PositionX, cell);
			return true;
		}
		/// <summary>
		/// Copies the host's alignment, font, value and pivot data into a new range. The text
		/// format is cloned, because CreateRange then sets its own TextBounds on it.
		/// </summary>
		LayoutTileRange CreateRangeCore(LayoutTileCell cell, LayoutPosition hostPosition, LayoutPosition leftExpandedCellPosition, LayoutPosition rightExpandedCellPosition, int textCenterX) {
			LayoutTileRange result = new LayoutTileRange(hostPosition, leftExpandedCellPosition, rightExpandedCellPosition);
			result.DisplayFormat = new PrecalculatedFormatting() { Alignment = cell.DisplayFormat.Alignment, FontInfo = cell.DisplayFormat.FontInfo };
			result.TextFormat = cell.TextFormat.Clone();
			result.TextCenterX = textCenterX;
			result.HasRichText = cell.HasRichText;
			result.PivotLayoutCellInfo = cell.PivotLayoutCellInfo;
			result.IsPivotButtonCollapsed = cell.IsPivotButtonCollapsed;
			result.HasFormula = cell.HasFormula;
			result.Value = cell.Value;
			return result;
		}
		/// <summary>
		/// Cells in the span that are the host, or that show no text, are marked as covered. Every
		/// cell except the leftmost loses its left vertical border. The walk stops at the first
		/// missing tile.
		/// </summary>
		void RemoveVerticalBorder(LayoutCoordinate rowPosition, LayoutCoordinate left, LayoutCoordinate right, LayoutTileCell cell) {
			foreach (LayoutCoordinate currentPosition in layout.GridColumns.Positions(left, right)) {
				LayoutTile tile = layout.GetTile(rowPosition.Tile, currentPosition.Tile);
				if (tile == null)
					break;
				LayoutTileCell currentCell = tile.GetCellOrCreate(rowPosition.InTile, currentPosition.InTile);
				if (currentCell == cell || currentCell.TextFormat == null || !currentCell.TextFormat.HasText)
					currentCell.CoveredByLongText = true;
				if (currentPosition != left)
					formatBuilder.RemoveVerticalBorder(currentCell, true);
			}
		}
		/// <summary>
		/// Extends from cellPosition one cell at a time in the given direction (1 right, -1 left).
		/// It stops when the accumulated width covers textWidth, when availableCellsCount cells are
		/// used, or just before a merged cell. For example, a cell width of 50 with text 120 and
		/// neighbours 40 and 40 gives 90, then 130, so it stops after 2 cells. Tiles and grid
		/// columns reached beyond the prepared ones are created on the way.
		/// </summary>
		LayoutPosition GetLastLongTextPosition(LayoutPosition cellPosition, int availableCellsCount, int direction, int textWidth, int cellWidth) {
			#region Variables
			int added = 0;
			int tileX = cellPosition.TileX;
			int cellX = cellPosition.TileCellX;
			LayoutTile tile = layout.GetTile(cellPosition.TileY, tileX);
			TileGridItems gridX = layout.GridColumns[tileX];
			int gridWidth = cellWidth;
			#endregion
			while (textWidth > gridWidth && added < availableCellsCount) {
				#region Preserve coordinates
				int prevTile = tileX;
				int prevPosition = cellX;
				#endregion
				#region Cell position change
				cellX += direction;
				// Crossing a tile edge moves to the first or last in-tile column of the
				// neighbouring tile.
				if (cellX < 0 || cellX >= 32) {
					tileX += direction;
					cellX = direction > 0 ? 0 : 31;
					tile = layout.GetTile(cellPosition.TileY, tileX);
					if (tile == null)
						tile = CreateTile(cellPosition.TileY, tileX, AddedTileState);
					gridX = layout.GridColumns[tileX];
					if (gridX == null) {
						GridCalculator.CalculateGridColumns(tileX, tileX, layout.GridColumns);
						gridX = layout.GridColumns[tileX];
					}
				}
				#endregion
				#region Processing step
				LayoutTileCell currentCell = tile[cellPosition.TileCellY, cellX];
				// A merged cell ends the spill; the position returns to the last cell before it.
				if (currentCell != null && currentCell.IsMergedCell) {
					tileX = prevTile;
					cellX = prevPosition;
					break;
				}
				gridWidth += gridX[cellX].Extent;
				added++;
				#endregion
			}
			// When no cell was added, the starting position is returned, which CreateRange treats
			// as an empty span when both ends match.
			if (added > 0) {
				LayoutCoordinate lastLongTextPosition = new LayoutCoordinate(tileX, cellX);
				ExpandColumnGridInterval(lastLongTextPosition);
				return new LayoutPosition(cellPosition.PositionY, lastLongTextPosition);
			}
			return cellPosition;
		}
		/// <summary>
		/// Hook called with the last column reached by a long text; the base does nothing.
		/// </summary>
		protected virtual void ExpandColumnGridInterval(LayoutCoordinate last) {
		}
		/// <summary>
		/// Hook that may pull the last column back to the last existing cell; the base returns it
		/// unchanged.
		/// </summary>
		protected virtual LayoutCoordinate ExpandColumnGridIntervalToExistingCells(LayoutCoordinate rowPosition, LayoutCoordinate lastColumn) {
			return lastColumn;
		}
		/// <summary>
		/// Returns lastColumn or the grid position of the row's last existing cell, whichever is
		/// further left.
		/// </summary>
		protected LayoutCoordinate CheckLastExistingCell(LayoutCoordinate rowPosition, LayoutCoordinate lastColumn) {
			Row row = Sheet.Rows.GetRow(this.Layout.GridRows[rowPosition].ModelIndex);
			ICell lastCell = row.Cells.Last;
			LayoutCoordinate lastCellPosition = this.Layout.GridColumns.GetNearGridPosition(lastCell.ColumnIndex);
			if (lastColumn <= lastCellPosition)
				return lastColumn;
			return lastCellPosition;
		}
		/// <summary>
		/// Formats the cell value to the width it may use. Cells flagged HasFormula return null
		/// because their text was set from the formula body. Errors get the behaviour's error text
		/// and also return null. Shrink-to-fit first formats without a width limit and keeps that
		/// result unless it is an error. Rotated text measures against the cell height, less two
		/// column gaps when vertical, or against the rotated width for non-text values. Unrotated
		/// text uses the available width, less one column gap when only one gap applies.
		/// </summary>
		ExtendedNumberFormatResult GetNumberFormatResult(LayoutTileCell cell, int availableTextWidth, int cellHeight, int angleInDegree) {
			VariantValue value = cell.Value;
			ExtendedNumberFormatResult result = null;
			if (!cell.HasFormula) {
				if (value.IsError)
					cell.TextFormat.Text = behaviour.GetErrorText(CellErrorFactory.GetErrorName(value.ErrorValue, DocumentModel.DataContext));
				else {
					NumberFormat numberFormat;
					if (Sheet.ActiveView.ShowFormulas)
						numberFormat = NumberFormat.Generic;
					else
						numberFormat = DocumentModel.Cache.NumberFormatCache[cell.DisplayFormat.NumberFormatIndex];
					FontInfo fontInfo = cell.DisplayFormat.FontInfo;
					int widthCalcForNFResult;
					bool isRotated = RotatedTextUtils.IsRotated(angleInDegree);
					if (cell.DisplayFormat.Alignment.ShrinkToFit) {
						result = GetNumberFormatResult(cell, value, numberFormat, fontInfo, Int32.MaxValue, IsNumberFormatRichText(cell, isRotated));
						if (!result.NumberFormatResult.IsError)
							return result;
					}
					if (isRotated) {
						widthCalcForNFResult = cellHeight;
						fontInfo = cell.DisplayFormat.Font.CreateFontInfo(DocumentModel, 0);
						if (Math.Abs(angleInDegree) == 90)
							widthCalcForNFResult -= layout.TextBoundsCalculator.CalcTwoColumnGaps(fontInfo);
						else {
							if (!value.IsText)
								widthCalcForNFResult = GetWidthForRotatedText(cellHeight, angleInDegree, cell);
						}
					}
					else {
						widthCalcForNFResult = availableTextWidth;
						if (layout.TextBoundsCalculator.OneGapOnly(cell))
							widthCalcForNFResult -= layout.TextBoundsCalculator.CalcColumnGap(cell.DisplayFormat);
					}
					result = GetNumberFormatResult(cell, value, numberFormat, fontInfo, widthCalcForNFResult, IsNumberFormatRichText(cell, isRotated));
				}
			}
			return result;
		}
		/// <summary>
		/// Measures with the given font against availableWidth. The result counts as a
		/// number-to-text replacement when the format is only quoted text or shrink-to-fit is on.
		/// </summary>
		ExtendedNumberFormatResult GetNumberFormatResult(LayoutTileCell cell, VariantValue value, NumberFormat numberFormat, FontInfo fontInfo, int availableWidth, bool isNFRichText) {
			FontInfoStringMeasurer fontInfoMeasurer = new FontInfoStringMeasurer(DocumentModel.FontCache.Measurer, fontInfo);
			NumberFormatParameters numberFormatParameters = new NumberFormatParameters(fontInfoMeasurer, availableWidth, isNFRichText);
			NumberFormatResult nfResult = numberFormat.Format(value, Sheet.DataContext, numberFormatParameters, Sheet.ActiveView.ShowZeroValues, Sheet.ActiveView.ShowFormulas);

			return new ExtendedNumberFormatResult(nfResult, numberFormatParameters) { IsNumberToTextReplacement = numberFormat.IsQuotedTextOnly() || cell.DisplayFormat.Alignment.ShrinkToFit };

		}
		/// <summary>
		/// Text height comes from the width calculation service when enhanced row height is off and
		/// the service is of that calculator type. Otherwise it is the font height converted to
		/// layout units. The widest line that fits the cell height at the angle is returned.
		/// </summary>
		int GetWidthForRotatedText(int height, int angleRelativeHorizon, LayoutTileCell cell) {
			int textHeight = 0;
			if (!DocumentModel.CompatibilityOptions.EnhancedRowHeight) {
				RowsDimensionCalculatorBase calculator = DocumentModel.GetService<IColumnWidthCalculationService>() as RowsDimensionCalculatorBase;
				if (calculator != null)
					textHeight = calculator.CalculateTextHeight(cell.DisplayFormat.FontInfo, DocumentModel);
			}
			if (textHeight == 0) {
				textHeight = DocumentModel.RowHeightCalculator.CalculateFontHeight(cell.DisplayFormat.Font, cell.DisplayFormat.FontInfo).RowHeight;
				textHeight = DocumentModel.LayoutUnitManager.ToDocumentLayoutUnitConverter.ToLayoutUnits(textHeight);
			}
			return RotatedTextUtils.GetMaxRotatedWidth(textHeight, height, angleRelativeHorizon);
		}
		/// <summary>
		/// Copies the formatted text, using the measuring text under shrink-to-fit, and the colour.
		/// The alignment counts as changed when a fill is produced for an unrotated numeric value
		/// whose original alignment was General but which resolved to something other than Left.
		/// Unwrapped text values are reduced to a single line.
		/// </summary>
		bool ApplyNumberFormat(LayoutTileCell cell, ExtendedNumberFormatResult numberFormatResult, bool isRotated) {
			bool alignmentChanged = false;
			Color numberFormatColor = Color.Empty;
			if (numberFormatResult != null) {
				cell.TextFormat.Text = cell.DisplayFormat.Alignment.ShrinkToFit ? numberFormatResult.TextToMeasure : numberFormatResult.Text;
				cell.TextFormat.IsNumberToTextReplacement = numberFormatResult.IsNumberToTextReplacement;
				numberFormatColor = numberFormatResult.Color;
				alignmentChanged = !numberFormatResult.ResultFill.IsEmpty && cell.Value.IsNumeric && !isRotated && cell.DisplayFormat.Alignment.InitialHorizontal == XlHorizontalAlignment.General &&
					cell.DisplayFormat.Alignment.Horizontal != XlHorizontalAlignment.Left;
			}
			cell.TextFormat.TextColor = GetTextColor(cell.DisplayFormat.Font, numberFormatColor);
			if (cell.Value.IsText && !cell.DisplayFormat.Alignment.WrapText)
				cell.TextFormat.Text = SingleLineTextHelper.GetText(cell.TextFormat.Text);
			return alignmentChanged;
		}
		/// <summary>
		/// The number format colour wins only when ApplyNumberFormatColor allows it; otherwise the
		/// font colour is used.
		/// </summary>
		Color GetTextColor(LayoutCellFont font, Color numberFormatColor) {
			if (ApplyNumberFormatColor(font, numberFormatColor))
				return numberFormatColor;
			return font.Color;
		}
		/// <summary>
		/// A conditional format font colour blocks the number format colour, and a transparent or
		/// empty number format colour is never applied.
		/// </summary>
		bool ApplyNumberFormatColor(LayoutCellFont font, Color numberFormatColor) {
			return !font.ApplyCFFontColor && !DXColor.IsTransparentOrEmpty(numberFormatColor);
		}
		/// <summary>
		/// Builds the display format from the key and, for shared-string rich text, the per-run
		/// fonts.
		/// </summary>
		void CreateLayoutCellFormat(LayoutTileCell cell, PrecalculatedFormattingKey formatKey) {
			CreateLayoutCellFormatCore(cell, formatKey);
			if (cell.HasRichText && cell.Value.IsSharedString)
				CreateRichTextFonts(cell, formatKey);
		}
		void CreateLayoutCellFormatCore(LayoutTileCell cell, PrecalculatedFormattingKey formatKey) {
			formatBuilder.CreateLayoutCellFormat(cell, formatKey, Sheet.ActiveView.ShowFormulas);
		}
		/// <summary>
		/// Creates the text format if needed and stores the fonts of the formatted string's runs
		/// resolved against the key.
		/// </summary>
		void CreateRichTextFonts(LayoutTileCell cell, PrecalculatedFormattingKey formatKey) {
			if (!cell.Value.IsSharedString)
				return;
			FormattedStringItem sharedStringItem = DocumentModel.SharedStringTable[cell.Value.SharedStringIndexValue] as FormattedStringItem;
			if (sharedStringItem != null) {
				if (cell.TextFormat == null)
					cell.TextFormat = new LayoutCellTextFormat();
				cell.TextFormat.RichTextFonts = formatBuilder.GetFormattedStringFonts(formatKey, sharedStringItem);
			}
		}
		/// <summary>
		/// Number-format rich text applies only to unwrapped, unrotated text not aligned Fill,
		/// Justify or Distributed.
		/// </summary>
		bool IsNumberFormatRichText(LayoutTileCell cell, bool isRotated) {
			LayoutCellAlignment alignment = cell.DisplayFormat.Alignment;
			XlHorizontalAlignment horizontal = alignment.Horizontal;
			return !(alignment.WrapText || isRotated) && horizontal != XlHorizontalAlignment.Fill && horizontal != XlHorizontalAlignment.Justify && horizontal != XlHorizontalAlignment.Distributed;
		}
		/// <summary>
		/// Turns number-format fill characters and underscore spaces into positioned rich-text
		/// parts. Nothing is done when both are empty. With a fill (and no shrink-to-fit), the
		/// repeat count comes from the fill itself when there are no spaces, and otherwise is
		/// recomputed from the available width. The parts are placed vertically, and the string
		/// format is rebuilt as Left because parts carry their own positions.
		/// </summary>
		void CreateNumberFormatRichText(LayoutTileCell cell, ExtendedNumberFormatResult numberFormatResult, Rectangle cellBounds) {
			NumberFormatResultFill resultFill = numberFormatResult.ResultFill;
			NumberFormatResultSpaces resultSpaces = numberFormatResult.ResultSpaces;
			if (resultSpaces.IsEmpty && resultFill.IsEmpty)
				return;
			LayoutCellAlignment alignment = cell.DisplayFormat.Alignment;
			int repeatCount = 0;
			string text = numberFormatResult.NumberFormatResult.TextToMeasure;
			if (!resultFill.IsEmpty && !alignment.ShrinkToFit) {
				repeatCount = resultSpaces.IsEmpty ? resultFill.RepeatCount : numberFormatResult.NumberFormatResult.CalculateRepeatCount(numberFormatResult.Parameters.AvailableSpaceWidth, text, numberFormatResult.Parameters.Measurer);
				text = resultFill.GetText(text, repeatCount);
			}
			RichTextContent richTextContent = CreateNumberFormatRichTextCore(text, resultFill, resultSpaces, repeatCount, cell, alignment, cellBounds.Size.Width);
			if (richTextContent != null) {
				CorrectVerticalPlacement(richTextContent, cellBounds.Size, alignment.Vertical);
				cell.HasRichText = true;
				cell.TextFormat.RichTextContent = richTextContent;
				CorrectStringFormat(cell);
			}
		}
		/// <summary>
		/// Splits the text at the end of the fill (fill position plus repeat count). The right part
		/// is placed flush against the right edge and the left part is placed by alignment. The
		/// right edge is the bounds width for Right alignment, and otherwise the cell width less
		/// one column gap and the bounds' X. With no right part and no spaces, there is nothing to
		/// position and null is returned.
		/// </summary>
		RichTextContent CreateNumberFormatRichTextCore(string text, NumberFormatResultFill resultFill, NumberFormatResultSpaces resultSpaces, int repeatCount, LayoutTileCell cell, LayoutCellAlignment alignment, int cellWidth) {
			Rectangle bounds = cell.TextFormat.TextBounds;
			Color textColor = cell.TextFormat.TextColor;
			FontInfo fontInfo = cell.DisplayFormat.FontInfo;
			int right = alignment.Horizontal == XlHorizontalAlignment.Right ? bounds.Width : cellWidth - layout.TextBoundsCalculator.CalcColumnGap(cell.DisplayFormat) - bounds.X;
			int leftPartTextLength = resultFill.TextPosition + repeatCount;
			bool hasRightPart = 0 < leftPartTextLength && leftPartTextLength < text.Length;
			List<RichTextPart> rightRichTextParts = null;
			int textLength = 0;
			int rightShift;
			IList<NumberFormatPlacementInfo> underlinePlacements = resultSpaces.UnderlinePlacements;
			// Underscore placements are consumed from the last one backwards through this shared
			// index. The right part takes the later ones first, and the left part continues with
			// the rest.
			int placementIndex = resultSpaces.IsEmpty ? -1 : resultSpaces.UnderlinePlacements.Count - 1;
			if (hasRightPart) {
				rightShift = right;
				string rightText = text.Substring(leftPartTextLength);
				int textWidth = layout.TextBoundsCalculator.CalculateTextWidth(rightText, fontInfo, Sheet.Workbook.FontCache);
				textLength = textLength + textWidth;
				rightShift = rightShift - textWidth;
				RectangleF textLocation = new RectangleF((float)rightShift, bounds.Y, (float)textWidth, bounds.Height);
				rightRichTextParts = GetRichTextParts(rightText, resultFill.TextPosition, textLocation, fontInfo, textColor, underlinePlacements, false, ref placementIndex);
				text = text.Substring(0, leftPartTextLength);
			}
			else {
				if (resultSpaces.IsEmpty)
					return null;
				rightShift = bounds.Width;
			}
			int textWidth_ = layout.TextBoundsCalculator.CalculateTextWidth(text, fontInfo, Sheet.Workbook.FontCache);
			textLength = textLength + textWidth_;
			int left = CalculateLeftPosition(bounds.X, textWidth_, rightShift, alignment.Horizontal, hasRightPart, cellWidth);
			RectangleF bounds_ = new RectangleF((float)left, bounds.Y, (float)textWidth_, bounds.Height);
			List<RichTextPart> leftRichTextParts = GetRichTextParts(text, 0, bounds_, fontInfo, textColor, underlinePlacements, NeedAdditionalSpace(hasRightPart, !resultFill.IsEmpty, alignment.Horizontal, textWidth_, bounds.Width, fontInfo), ref placementIndex);
			RichTextContent richTextContent = new RichTextContent();
			richTextContent.Parts.AddRange(leftRichTextParts);
			if (hasRightPart)
				richTextContent.Parts.AddRange(rightRichTextParts);
			else
				right = left + textLength;
			richTextContent.FromNumberFormat = true;
			Rectangle rect = new Rectangle(left, bounds.Y, right - left, bounds.Height);
			richTextContent.Bounds = rect;
			richTextContent.UnscaledSize = rect.Size;
			return richTextContent;
		}
		/// <summary>
		/// Only with a fill format, and only for underlined or struck-out text: a trailing
		/// non-breaking space is added when there is a right part, or when the text is not
		/// right-aligned and there is room for that space.
		/// </summary>
		bool NeedAdditionalSpace(bool hasRightPart, bool hasFillFormat, XlHorizontalAlignment horizontal, int textWidth, int textBoundsWidth, FontInfo fontInfo) {
			if (hasFillFormat)
				return (fontInfo.Underline || fontInfo.Strikeout) && (hasRightPart || horizontal != XlHorizontalAlignment.Right && textBoundsWidth - textWidth >= fontInfo.NonBreakingSpaceWidth);
			return false;
		}
		/// <summary>
		/// Builds parts from right to left. Each underscore placement at or after offsetPosition
		/// starts a new part ending at the previous one. Adjacent placements (positions differing
		/// by 1) are merged into one gap. Each part is inserted at the front and its left edge
		/// becomes the next part's right edge. Whatever remains before the first placement becomes
		/// the leading part, or the whole text with the given bounds when no placement split it.
		/// </summary>
		List<RichTextPart> GetRichTextParts(string text, int offsetPosition, RectangleF bounds, FontInfo fontInfo, Color textColor, IList<NumberFormatPlacementInfo> underscorePlacements, bool addSpace, ref int index) {
			List<RichTextPart> result = new List<RichTextPart>();
			int lastPosition = text.Length - 1;
			if (addSpace)
				text += '\u00a0';
			int prevUnderscorePosition = text.Length;
			float right = bounds.Right;
			while (index >= 0) {
				NumberFormatPlacementInfo currentUnderscorePosition = underscorePlacements[index];
				int position = currentUnderscorePosition.TextPosition - offsetPosition;
				if (position < 0)
					break;
				if (prevUnderscorePosition - position == 1)
					prevUnderscorePosition = position;
				else {
					RichTextPart part = GetRichTextPart(text, position, prevUnderscorePosition, lastPosition, bounds, right, fontInfo, textColor);
					result.Insert(0, part);
					right = part.TextLocation.X;
					lastPosition = position;
					prevUnderscorePosition = position;
				}
				index--;
			}
			if (prevUnderscorePosition > 0) {
				RichTextPart part = prevUnderscorePosition == text.Length ? new RichTextPart(text, bounds, fontInfo, textColor, bounds.Location) : GetRichTextPart(text, -1, prevUnderscorePosition, lastPosition, bounds, right, fontInfo, textColor);
				result.Insert(0, part);
			}
			return result;
		}
		/// <summary>
		/// The width is measured on the text from after position through lastPosition, which
		/// includes the placeholder characters, while the part shows only the text up to
		/// prevPosition. The part is right-aligned at right.
		/// </summary>
		RichTextPart GetRichTextPart(string text, int position, int prevPosition, int lastPosition, RectangleF bounds, float right, FontInfo fontInfo, Color textColor) {
			string underscoreText = text.Substring(position + 1, lastPosition - position);
			string subText = text.Substring(position + 1, prevPosition - position - 1);
			int textWidth = layout.TextBoundsCalculator.CalculateTextWidth(underscoreText, fontInfo, Sheet.Workbook.FontCache);
			RectangleF textLocation = new RectangleF(right - textWidth, bounds.Y, (float)textWidth, bounds.Height);
			return new RichTextPart(subText, textLocation, fontInfo, textColor, textLocation.Location);
		}
		/// <summary>
		/// For center alignment without a right part, the left edge is half the cell width minus
		/// half the text width (rounded up) minus x. For example, cell 100, width 30 and x 4 give
		/// 50 - 15 - 4 = 31. With a right part, the text is centered in the space before it. Right
		/// alignment ends at right, and other alignments start at 0.
		/// </summary>
		int CalculateLeftPosition(int x, int width, int right, XlHorizontalAlignment horizontal, bool hasRightPart, int cellWidth) {
			switch (horizontal) {
				case XlHorizontalAlignment.Center:
				case XlHorizontalAlignment.CenterContinuous:
					if (hasRightPart)
						return (right - width) / 2;
					return cellWidth / 2 - (width + 1) / 2 - x;
				case XlHorizontalAlignment.Right:
					return right - width;
				default:
					return 0;
			}
		}
		/// <summary>
		/// First moves the content to top 0, then down by the free height for Bottom, or half of it
		/// for Center and Distributed. For example, a cell 40 high with content 10 high at Y 3
		/// moves by -3 + 30 for Bottom.
		/// </summary>
		void CorrectVerticalPlacement(RichTextContent richTextContent, Size cellBounds, XlVerticalAlignment vertical) {
			RectangleF rootPartBounds = richTextContent.Bounds;
			float offsetY = -rootPartBounds.Y;
			float partHeight = rootPartBounds.Height;
			switch (vertical) {
				case XlVerticalAlignment.Bottom:
					offsetY += cellBounds.Height - partHeight;
					break;
				case XlVerticalAlignment.Center:
				case XlVerticalAlignment.Distributed:
					offsetY += (cellBounds.Height - partHeight) / 2f;
					break;
			}
			richTextContent.Offset(0f, offsetY);
		}
		/// <summary>
		/// Builds the string format as if the cell were left-aligned, then restores the real
		/// alignment in finally so an exception cannot leave it changed.
		/// </summary>
		void CorrectStringFormat(LayoutTileCell cell) {
			LayoutCellAlignment alignment = cell.DisplayFormat.Alignment;
			if (alignment.Horizontal != XlHorizontalAlignment.Left) {
				XlHorizontalAlignment oldAlignment = alignment.Horizontal;
				try {
					alignment.SetHorizontal(XlHorizontalAlignment.Left);
					cell.TextFormat.StringFormat = layout.TextBoundsCalculator.PrepareStringFormat(cell);
				}
				finally {
					alignment.SetHorizontal(oldAlignment);
				}
			}
		}
		/// <summary>
		/// Only ranges that extend left of their host are shifted. The content is moved to x 0,
		/// then centered on textCenterX for Center and CenterContinuous, or pushed to the right
		/// edge for Right.
		/// </summary>
		void CorrectNFRichTextPlacement(LayoutTileRange range, int textCenterX) {
			if (range.TopLeft.PositionX >= range.HostCell.PositionX)
				return;
			RectangleF rootPartBounds = range.TextFormat.RichTextContent.Bounds;
			float offsetX = -rootPartBounds.X;
			RectangleF textBounds = range.TextFormat.TextBounds;
			switch (range.DisplayFormat.Alignment.Horizontal) {
				case XlHorizontalAlignment.Center:
				case XlHorizontalAlignment.CenterContinuous:
					offsetX += textCenterX - (int)((rootPartBounds.Width + 1f) / 2f) - textBounds.X;
					break;
				case XlHorizontalAlignment.Right:
					offsetX += textBounds.Width - rootPartBounds.Width;
					break;
			}
			range.TextFormat.RichTextContent.Offset(offsetX, 0f);
		}
		/// <summary>
		/// Lays out Justify and Distributed text as rich text; the cell is flagged only when
		/// content was produced.
		/// </summary>
		void CreateRichText(LayoutTileCell cell, Rectangle cellBounds) {
			PrecalculatedFormatting formatting = cell.DisplayFormat;
			LayoutCellTextFormat textFormat = cell.TextFormat;
			TextAsRichTextCalculator calculator = CreateTextAsRichTextCalculator();
			RichTextContent content = calculator.CreateRichTextContent(textFormat.Text, textFormat.TextBounds, cellBounds.Size, formatting.Font, formatting.Alignment);
			if (content != null) {
				cell.HasRichText = true;
				textFormat.RichTextContent = content;
			}
		}
		/// <summary>
		/// A substituted font is applied to a clone of the display format, so formatting shared
		/// with other cells is not changed.
		/// </summary>
		void SubstituteFont(LayoutTileCell cell) {
			FontInfo newFontInfo = substituteFontBuilder.SubstituteFont(cell.DisplayFormat.FontInfo, cell.TextFormat.Text);
			if (!ReferenceEquals(newFontInfo, cell.DisplayFormat.FontInfo)) {
				PrecalculatedFormatting newFormatting = cell.DisplayFormat.Clone();
				newFormatting.FontInfo = newFontInfo;
				cell.DisplayFormat = newFormatting;
			}
		}
		/// <summary>
		/// Rotated, but not exactly vertical in either direction.
		/// </summary>
		bool IsRotatedNonVertical(int angleInDegree) {
			return RotatedTextUtils.IsRotated(angleInDegree) && Math.Abs(angleInDegree) != 90;
		}
		/// <summary>
		/// Converts the stored rotation to degrees and then to an angle measured from the
		/// horizontal.
		/// </summary>
		int GetAngleRotationInDegrees(int textRotation) {
			int angleRotationInDegrees = Sheet.Workbook.UnitConverter.ModelUnitsToDegree(textRotation);
			return RotatedTextUtils.GetDegreesRelativeHorizon(angleRotationInDegrees);
		}
		/// <summary>
		/// A cell to the right of recalculated cells must be redone unless it is Left or Fill
		/// aligned or is an indented pivot cell.
		/// </summary>
		bool IntersectionWithLeftBorder(XlHorizontalAlignment horizontal, PivotLayoutCellInfo pivotLayoutCellInfo) {
			return !(horizontal == XlHorizontalAlignment.Left || horizontal == XlHorizontalAlignment.Fill) && (pivotLayoutCellInfo == null || !pivotLayoutCellInfo.Indent);
		}
		/// <summary>
		/// Only right-aligned text is unaffected by new cells on its right.
		/// </summary>
		bool IntersectionWithRightBorder(XlHorizontalAlignment horizontal) {
			return !(horizontal == XlHorizontalAlignment.Right);
		}
		/// <summary>
		/// Objects marked hidden get no box.
		/// </summary>
		protected virtual void ApplyDrawingObjects() {
			IDrawingBoxFactory drawingBoxFactory = CreateDrawingBoxFactory();
			foreach (IDrawingObject drawingObject in drawingObjects)
				if (!drawingObject.DrawingObject.Properties.Hidden)
					ApplyDrawingObject(drawingObject, drawingBoxFactory);
		}
		/// <summary>
		/// Sizes the box from its stored anchor, then assigns it to the tiles spanned by its actual
		/// anchor points. The actual range is recomputed only when they differ from the stored
		/// ones. Offsets stay relative to the stored anchor's top-left tile. An anchor range with
		/// no laid-out cells is skipped.
		/// </summary>
		void ApplyDrawingObject(IDrawingObject drawing, IDrawingBoxFactory factory) {
			AnchorData anchorData = drawing.DrawingObject.GetAnchorData();
			AnchorPoint from = anchorData.From;
			AnchorPoint to = anchorData.To;
			LayoutPositionRange boundsRange = GetLayoutPositionRange(from, to);
			if (!boundsRange.IsValid)
				return;
			RectangleF drawingBounds = CalculateAnchorDataBounds(from, to, boundsRange.TopLeft, boundsRange.BottomRight);
			IDrawingBox box = factory.Create(drawing, drawingBounds);
			if (box != null) {
				AnchorPointPair actualAnchorData = drawing.GetActualAnchorPoints();
				LayoutPositionRange actualBoundsRange;
				if (from.Equals(actualAnchorData.From) && to.Equals(actualAnchorData.To))
					actualBoundsRange = boundsRange;
				else
					actualBoundsRange = GetLayoutPositionRange(actualAnchorData.From, actualAnchorData.To);
				ApplyDrawingBox(box, actualBoundsRange.TopLeft, actualBoundsRange.BottomRight, boundsRange.TopLeft);
			}
		}
		/// <summary>
		/// The from point maps to the nearest laid-out cell at or after it, and the to point to the
		/// nearest at or before it, so the range covers only laid-out cells.
		/// </summary>
		protected LayoutPositionRange GetLayoutPositionRange(AnchorPoint from, AnchorPoint to) {
			return new LayoutPositionRange(layout.GetFarLayoutPosition(from.Row, from.Col), layout.GetNearLayoutPosition(to.Row, to.Col));
		}
		RectangleF CalculateAnchorDataBounds(AnchorPoint from, AnchorPoint to, LayoutPosition topLeft, LayoutPosition bottomRight) {
			SizeF fromOffset;
			PointF location = GetDrawingLocation(topLeft, from, out fromOffset);
			SizeF size = GetDrawingSize(topLeft, bottomRight, to, fromOffset);
			RectangleF bounds = new RectangleF(location, size);
			return bounds;
		}
		[SuppressMessage("Microsoft.Design", "CA1021")]
		protected PointF GetDrawingLocation(LayoutPosition topLeft, AnchorPoint from, out SizeF fromOffset) {
			PointF zeroPoint = new PointF(layout.GridColumns[topLeft.PositionX.Tile].GetExtent(0, topLeft.PositionX.InTile - 1), layout.GridRows[topLeft.PositionY.Tile].GetExtent(0, topLeft.PositionY.InTile - 1));
			fromOffset = new SizeF(
				GetOffsetInLayoutUnits(from.ColOffset, from.Col, layout.GridColumns[topLeft.PositionX].Extent, false, Sheet.IsColumnVisible),
				GetOffsetInLayoutUnits(from.RowOffset, from.Row, layout.GridRows[topLeft.PositionY].Extent, false, Sheet.IsRowVisible));
			return PointF.Add(zeroPoint, fromOffset);
		}
		/// <summary>
		/// The width and height between the two positions, less the start offset, plus the end
		/// offset clamped to the end cell. An end in a hidden row or column adds the full extent of
		/// the laid-out end cell.
		/// </summary>
		SizeF GetDrawingSize(LayoutPosition topLeft, LayoutPosition bottomRight, AnchorPoint to, SizeF fromOffset) {
			SizeF size = new SizeF(layout.GridColumns.GetOffset(topLeft.PositionX, bottomRight.PositionX), layout.GridRows.GetOffset(topLeft.PositionY, bottomRight.PositionY));
			size = SizeF.Subtract(size, fromOffset);
			SizeF toOffset = new SizeF(
				GetOffsetInLayoutUnits(to.ColOffset, to.Col, layout.GridColumns[bottomRight.PositionX].Extent, true, Sheet.IsColumnVisible),
				GetOffsetInLayoutUnits(to.RowOffset, to.Row, layout.GridRows[bottomRight.PositionY].Extent, true, Sheet.IsRowVisible)
				);
			return SizeF.Add(size, toOffset);
		}
		/// <summary>
		/// Converts model units to layout units and applies the behaviour's unit conversion, then
		/// clamps to maxOffset. For example, an offset of 30 in a cell 20 wide gives 20. Hidden
		/// indexes give 0 for start offsets and the full maxOffset for end offsets.
		/// </summary>
		float GetOffsetInLayoutUnits(float valueInModelUnits, int modelIndex, int maxOffset, bool maxOffsetIfNotVisible, Func<int, bool> isVisible) {
			float result = Sheet.Workbook.ToDocumentLayoutUnitConverter.ToLayoutUnits(valueInModelUnits);
			result = behaviour.ConvertUnit(result);
			if (!isVisible(modelIndex)) {
				if (maxOffsetIfNotVisible)
					return maxOffset;
				maxOffset = 0;
			}
			return Math.Min(result, maxOffset);
		}
		/// <summary>
		/// Adds a reference to every fully calculating tile in the range. The reference carries the
		/// negative distance from the box's origin tile to that tile's origin, so the box can be
		/// drawn in tile coordinates. For example, in the tile after a 200-wide origin tile the X
		/// offset is -200.
		/// </summary>
		void ApplyDrawingBox(IDrawingBox box, LayoutPosition topLeft, LayoutPosition bottomRight, LayoutPosition initTopLeft) {
			int tileOffsetY = GetInitialTileOffset(layout.GridRows, topLeft.TileY, initTopLeft.TileY);
			int tileOffsetX = GetInitialTileOffset(layout.GridColumns, topLeft.TileX, initTopLeft.TileX);
			for (int tileY = topLeft.TileY; tileY <= bottomRight.TileY; tileY++) {
				int tileOffsetXI = tileOffsetX;
				for (int tileX = topLeft.TileX; tileX <= bottomRight.TileX; tileX++) {
					LayoutTile tile = layout.GetTile(tileY, tileX);
					if (tile != null && tile.State == LayoutTileState.CalculatingFully)
						tile.DrawingBoxes.Add(new DrawingBoxReference(box, -tileOffsetXI, -tileOffsetY));
					tileOffsetXI += layout.GridColumns[tileX].Extent;
				}
				tileOffsetY += layout.GridRows[tileY].Extent;
			}
		}
		/// <summary>
		/// Signed sum of tile extents from the initial tile to the actual one: positive when the
		/// actual tile is later and negative when it is earlier. For example, extents 200 and 150
		/// between tiles 2 and 4 give 350, or -350 the other way.
		/// </summary>
		int GetInitialTileOffset(GridItems gridItems, int actualTileIndex, int initTileIndex) {
			int tileOffset = 0;
			for (int i = initTileIndex; i < actualTileIndex; i++)
				tileOffset += gridItems[i].Extent;
			for (int i = actualTileIndex; i < initTileIndex; i++)
				tileOffset -= gridItems[i].Extent;
			return tileOffset;
		}
		/// <summary>
		/// Places each collected comment. A comment recorded with an outside merged range uses that
		/// range's first shown row and last shown column, and is skipped when none of the range is
		/// laid out. Other comments use their reference cell. They are skipped when it is not laid
		/// out or is a merged cell, because PrepareMergedCellsRange places those.
		/// </summary>
		void ApplyComments() {
			foreach (CommentInfo commentInfo in comments) {
				LayoutPosition layoutPosition;
				LayoutTileCell indicatorCell = null;
				if (commentInfo.OutsideMergedRange != null) {
					CellRange mergedRange = commentInfo.OutsideMergedRange;
					LayoutCoordinate rightColumnPosition = layout.GridColumns.GetNearGridPosition(mergedRange.RightColumnIndex);
					if (rightColumnPosition.IsEmpty || layout.GridColumns[rightColumnPosition].ModelIndex < mergedRange.LeftColumnIndex)
						continue;
					LayoutCoordinate firstRowPosition = layout.GridRows.GetFarGridPosition(mergedRange.TopRowIndex);
					if (firstRowPosition.IsEmpty || layout.GridRows[firstRowPosition].ModelIndex < mergedRange.TopRowIndex)
						continue;
					layoutPosition = new LayoutPosition(firstRowPosition, rightColumnPosition);
				}
				else {
					layoutPosition = layout.GetLayoutPosition(commentInfo.Comment.Reference);
					if (layoutPosition.IsEmpty)
						continue;
					LayoutTile tile = layout.GetTile(layoutPosition);
					if (tile != null) {
						indicatorCell = tile.GetCellOrCreate(layoutPosition.TileCellY, layoutPosition.TileCellX);
						if (indicatorCell.IsMergedCell)
							continue;
					}
				}
				ApplyComment(commentInfo, layoutPosition, indicatorCell);
			}
		}
		/// <summary>
		/// Places only the first comment on the merged host cell.
		/// </summary>
		void ApplyComments(CellPosition hostPosition, LayoutPosition indicatorPosition, LayoutTileCell indicatorCell) {
			foreach (CommentInfo commentInfo in comments)
				if (commentInfo.Comment.Reference.EqualsPosition(hostPosition)) {
					ApplyComment(commentInfo, indicatorPosition, indicatorCell);
					break;
				}
		}
		/// <summary>
		/// Measures the box, its default location, and the end point of the line from the box to
		/// the cell, all relative to the indicator tile. It then distributes the box to the tiles
		/// the box or line touches and sets the indicator flag on the cell when one is given.
		/// </summary>
		void ApplyComment(CommentInfo commentInfo, LayoutPosition position, LayoutTileCell indicatorCell) {
			int borderWidth = (int)Math.Round(layout.LineThicknessTable[CommentBorderLineStyle]);
			// Starts as an empty rectangle at the indicator tile; CalculateCommentBounds widens it
			// to all tiles the box spans.
			Rectangle tileBounds = new Rectangle(position.TileX, position.TileY, 0, 0);
			Rectangle boxBounds = CalculateCommentBounds(commentInfo.Comment.Shape.ClientData.Anchor, position, borderWidth, ref tileBounds);
			Point boxLocation = CalculateCommentDefaultLocation(position, commentInfo.DefaultFrom, borderWidth);
			Point endLinePoint = CalculateCommentLineEndPoint(position, borderWidth);
			CommentBox box = new CommentBox(commentInfo.Comment, boxBounds, boxLocation, endLinePoint);
			ApplyCommentBox(box, position, tileBounds);
			if (indicatorCell != null)
				indicatorCell.HasCommentIndicator = true;
		}
		/// <summary>
		/// Describes the line from the box's top-left to the end point as a*x + b*y + c = 0, using
		/// long so the cross products of int coordinates cannot overflow. Tile rows are visited
		/// from the indicator tile downward and then upward, each with top and bottom edges
		/// relative to the indicator tile.
		/// </summary>
		void ApplyCommentBox(CommentBox box, LayoutPosition indicatorPosition, Rectangle tileBounds) {
			Point boxPoint1 = box.Bounds.Location;
			Point boxPoint2 = box.EndLinePoint;
			long line_a = (long)boxPoint1.Y - boxPoint2.Y;
			long line_b = boxPoint2.X - (long)boxPoint1.X;
			long line_c = (long)boxPoint1.X * boxPoint2.Y - (long)boxPoint2.X * boxPoint1.Y;
			int topBottom = 0;
			int bottom = 0;
			for (int tileY = indicatorPosition.TileY; tileY <= tileBounds.Bottom; tileY++) {
				int height = layout.GridRows[tileY].Extent;
				bottom += height;
				ApplyCommentBox(box, indicatorPosition, tileBounds, tileY, topBottom, bottom, line_a, line_b, line_c);
				topBottom += height;
			}
			topBottom = 0;
			bottom = 0;
			for (int tileY = indicatorPosition.TileY - 1; tileY >= tileBounds.Top; tileY--) {
				int height = layout.GridRows[tileY].Extent;
				topBottom -= height;
				ApplyCommentBox(box, indicatorPosition, tileBounds, tileY, topBottom, bottom, line_a, line_b, line_c);
				bottom -= height;
			}
		}
		/// <summary>
		/// Same walk over tile columns for one tile row: rightward from the indicator tile, then
		/// leftward, with edges relative to it.
		/// </summary>
		void ApplyCommentBox(CommentBox box, LayoutPosition indicatorPosition, Rectangle tileBounds, int tileY, int top, int bottom, long a, long b, long c) {
			int leftRight = 0;
			int right = 0;
			for (int tileX = indicatorPosition.TileX; tileX <= tileBounds.Right; tileX++) {
				int width = layout.GridColumns[tileX].Extent;
				right += width;
				AddCommentBox(box, tileY, tileX, leftRight, top, right, bottom, a, b, c);
				leftRight += width;
			}
			leftRight = 0;
			right = 0;
			for (int tileX = indicatorPosition.TileX - 1; tileX >= tileBounds.Left; tileX--) {
				int width = layout.GridColumns[tileX].Extent;
				leftRight -= width;
				AddCommentBox(box, tileY, tileX, leftRight, top, right, bottom, a, b, c);
				right -= width;
			}
		}
		/// <summary>
		/// A fully calculating tile gets a reference when the line crosses it or the box overlaps
		/// it, offset by the tile's distance from the indicator tile.
		/// </summary>
		void AddCommentBox(CommentBox box, int tileY, int tileX, int left, int top, int right, int bottom, long a, long b, long c) {
			if (LineIntersectsTile(left, top, right, bottom, a, b, c) || box.Bounds.IntersectsWith(Rectangle.FromLTRB(left, top, right, bottom))) {
				LayoutTile tile = layout.GetTile(tileY, tileX);
				if (tile != null && tile.State == LayoutTileState.CalculatingFully)
					tile.CommentBoxes.Add(new CommentBoxReference(box, -left, -top));
			}
		}
		/// <summary>
		/// Adds the side of the line for each tile corner. A sum of +4 or -4 means all corners lie
		/// on one side, so the line misses. For example, signs +1, +1, +1, -1 sum to 2, so it
		/// crosses. A corner on the line adds 0 and also counts as crossing.
		/// </summary>
		bool LineIntersectsTile(int left, int top, int right, int bottom, long a, long b, long c) {
			int position = PointPosition(left, top, a, b, c);
			position += PointPosition(right, bottom, a, b, c);
			position += PointPosition(right, top, a, b, c);
			position += PointPosition(left, bottom, a, b, c);
			return Math.Abs(position) < 4;
		}
		int PointPosition(int x, int y, long a, long b, long c) {
			return Math.Sign(a * x + b * y + c);
		}
		/// <summary>
		/// Widens tileBounds to include the tiles of the anchor's first and last laid-out cells. It
		/// returns the box rectangle in indicator-tile coordinates, enlarged by the border width.
		/// </summary>
		Rectangle CalculateCommentBounds(VmlAnchorData anchor, LayoutPosition referencePosition, int borderWidth, ref Rectangle tileBounds) {
			LayoutPosition topLeft = layout.GetFarLayoutPosition(anchor.From.Row, anchor.From.Col);
			LayoutPosition bottomRight = layout.GetNearLayoutPosition(anchor.To.Row, anchor.To.Col);
			if (tileBounds.X > topLeft.TileX) {
				tileBounds.Width += tileBounds.X - topLeft.TileX;
				tileBounds.X = topLeft.TileX;
			}
			if (tileBounds.Y > topLeft.TileY) {
				tileBounds.Height += tileBounds.Y - topLeft.TileY;
				tileBounds.Y = topLeft.TileY;
			}
			if (tileBounds.Right < bottomRight.TileX)
				tileBounds.Width = bottomRight.TileX - tileBounds.X;
			if (tileBounds.Bottom < bottomRight.TileY)
				tileBounds.Height = bottomRight.TileY - tileBounds.Y;
			SizeF fromOffset;
			Point tileOffset = GetTileOffset(topLeft, referencePosition, anchor.From, out fromOffset);
			Size size = Size.Round(GetDrawingSize(topLeft, bottomRight, anchor.To, fromOffset));
			size.Width += borderWidth;
			size.Height += borderWidth;
			return new Rectangle(tileOffset, size);
		}
		/// <summary>
		/// Only hidden comments have a default anchor; others get Point.Empty.
		/// </summary>
		Point CalculateCommentDefaultLocation(LayoutPosition referencePosition, AnchorPoint defaultAnchorFrom, int borderWidth) {
			if (defaultAnchorFrom == null)
				return Point.Empty;
			LayoutPosition topLeft = layout.GetFarLayoutPosition(new CellPosition(defaultAnchorFrom.Col, defaultAnchorFrom.Row));
			SizeF fromOffset;
			return GetTileOffset(topLeft, referencePosition, defaultAnchorFrom, out fromOffset);
		}
		/// <summary>
		/// The line ends at the top-right of the reference cell, in its own tile's coordinates,
		/// moved down by the border width.
		/// </summary>
		Point CalculateCommentLineEndPoint(LayoutPosition reference, int borderWidth) {
			SizeF fromOffset;
			Point endLinePosition = GetTileOffset(reference, reference, new AnchorPoint(-1, -1, -1, 0, 0), out fromOffset);
			endLinePosition.X += layout.GridColumns[reference.PositionX].Extent;
			endLinePosition.Y += borderWidth;
			return endLinePosition;
		}
		/// <summary>
		/// Converts a location inside its own tile to the reference tile's coordinates by adding or
		/// subtracting the extents of the tiles between them. For example, a point at x 30 one tile
		/// left of a reference tile 200 wide becomes 30 - 200 = -170.
		/// </summary>
		Point GetTileOffset(LayoutPosition position, LayoutPosition referencePosition, AnchorPoint from, out SizeF fromOffset) {
			PointF location = GetDrawingLocation(position, from, out fromOffset);
			Point result = new Point((int)Math.Round(location.X, MidpointRounding.AwayFromZero), (int)Math.Round(location.Y, MidpointRounding.AwayFromZero));
			for (int tileX = position.TileX; tileX < referencePosition.TileX; tileX++)
				result.Offset(-layout.GridColumns[tileX].Extent, 0);
			for (int tileX = referencePosition.TileX; tileX < position.TileX; tileX++)
				result.Offset(layout.GridColumns[tileX].Extent, 0);
			for (int tileY = position.TileY; tileY < referencePosition.TileY; tileY++)
				result.Offset(0, -layout.GridRows[tileY].Extent);
			for (int tileY = referencePosition.TileY; tileY < position.TileY; tileY++)
				result.Offset(0, layout.GridRows[tileY].Extent);
			return result;
		}
		/// <summary>
		/// Sparklines are attached only to tiles being calculated fully; every sparkline group is
		/// scanned for positions in the tile.
		/// </summary>
		void ApplySparklines(LayoutTileCalculationInfo tileInfo) {
			if (tileInfo.RequiredState < LayoutTileState.CalculatingFully)
				return;
			foreach (SparklineGroup group in Sheet.SparklineGroups) {
				foreach (ModelSparkline sparkline in group.Sparklines) {
					CellPosition position = sparkline.Position;
					if (!tileInfo.TileRange.ContainsCell(position.Column, position.Row))
						continue;
					ApplySparkline(tileInfo, sparkline);
				}
			}
		}
		/// <summary>
		/// Marks the laid-out cell at the sparkline's position; a negative index means the row or
		/// column is not laid out in this tile.
		/// </summary>
		void ApplySparkline(LayoutTileCalculationInfo tileInfo, ModelSparkline sparkline) {
			CellPosition position = sparkline.Position;
			int y = layout.GridRows[tileInfo.TileY].GetItemIndex(position.Row);
			int x = layout.GridColumns[tileInfo.TileX].GetItemIndex(position.Column);
			if (x < 0 || y < 0)
				return;
			LayoutTileCell cell = tileInfo.Tile.GetCellOrCreate(y, x);
			cell.HasSparkline = true;
		}
		/// <summary>
		/// Fills the layout's shared thickness table once; later calculators on the same layout see
		/// it filled and return. Styles with zero pixels get 0, the print-gridline style gets its
		/// own thickness, and others are converted from pixels.
		/// </summary>
		protected virtual void CalculateLinePixelThicknessTable() {
			Dictionary<XlBorderLineStyle, float> lineThicknessTable = layout.LineThicknessTable;
			if (lineThicknessTable.Count > 0)
				return;
			DocumentLayoutUnitConverter unitConverter = DocumentModel.LayoutUnitConverter;
			Dictionary<XlBorderLineStyle, int> linePixelThicknessTable = BorderInfo.LinePixelThicknessTable;
			foreach (XlBorderLineStyle style in linePixelThicknessTable.Keys) {
				int pixels = linePixelThicknessTable[style];
				if (pixels != 0)
					lineThicknessTable.Add(style, style == PrintGridlinesLineStyle ? CalculatePrintGridlineThickness(unitConverter) : CalculateBorderlineThickness(pixels, unitConverter));
				else
					lineThicknessTable.Add(style, 0);
			}
		}
		protected virtual float CalculatePrintGridlineThickness(DocumentLayoutUnitConverter unitConverter) {
			return 1f;
		}
		/// <summary>
		/// Converts pixels at screen resolution to layout units, applies the behaviour's unit
		/// conversion and never returns less than 1. For example, a result of 0.6 becomes 1.
		/// </summary>
		protected virtual float CalculateBorderlineThickness(int pixels, DocumentLayoutUnitConverter unitConverter) {
			float result = unitConverter.PixelsToLayoutUnitsF(pixels, unitConverter.ScreenDpi);
			result = Behaviour.ConvertUnit(result);
			return Math.Max(1f, result);
		}
		/// <summary>
		/// Fully calculating tiles become Fully and drop their format key table, which is no longer
		/// needed once their cells hold display formats. Partially calculating tiles become
		/// Partially, and other states are left as they are.
		/// </summary>
		void MarkUpTilesAsCalculated() {
			for (int tileY = layoutRange.TotalTopTileIndex; tileY <= layoutRange.TotalBottomTileIndex; tileY++) {
				for (int tileX = layoutRange.TotalLeftTileIndex; tileX <= layoutRange.TotalRightTileIndex; tileX++) {
					LayoutTile tile = layout.GetTile(tileY, tileX);
					if (tile == null)
						continue;
					if (tile.State == LayoutTileState.CalculatingFully) {
						tile.State = LayoutTileState.Fully;
						tile.ClearFormatKeyTable();
					}
					else if (tile.State == LayoutTileState.CalculatingPartially)
						tile.State = LayoutTileState.Partially;
				}
			}
		}
		/// <summary>
		/// Marks tiles, trims the document's layout format cache when it overflows, and refreshes
		/// the layout's shared empty cell.
		/// </summary>
		protected virtual void FinalizeCalculation() {
			MarkUpTilesAsCalculated();
			DocumentModel.LayoutCellFormatCache.CleanWhenOverflow();
			Layout.EmptyCell = CreateEmptyCell();
		}
		/// <summary>
		/// Builds the cell used for positions without content: default empty formatting, empty text
		/// and a string format prepared from that formatting.
		/// </summary>
		LayoutTileCell CreateEmptyCell() {
			LayoutTileCell cell = new LayoutTileCell();
			cell.DisplayFormat = FormatBuilder.GetEmptyCellFormat();
			cell.TextFormat = new LayoutCellTextFormat();
			cell.TextFormat.StringFormat = Layout.TextBoundsCalculator.PrepareStringFormat(cell);
			return cell;
		}
	}
	#endregion
}
