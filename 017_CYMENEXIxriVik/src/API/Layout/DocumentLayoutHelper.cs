/*
 * Builds the API-side layout objects from internal layout-engine objects. The row, table,
 * paragraph-frame and floating-table builders wrap each model item in a new layout element under a
 * given parent, and return a shared empty instance when the source has nothing. Border creation
 * finds the document model through the nearest piece-table container ancestor and turns four model
 * border infos into a Borders value, with the width rule supplied by each caller. Two range
 * helpers derive character ranges from layout rows, tables and horizontal coordinates. All members
 * are static, and the shared empty collections are built once in the static constructor.
 */
namespace CYMENEX.IxriVik.API.Layout {
	using System;
	using System.Linq;
	using static CYMENEX.IxriVik.Model.IBorderInfoExtensions;
	internal class DocumentLayoutHelper {
		/// <summary>
		/// One shared instance per collection type, handed out by the Empty* properties and by the
		/// Create* methods whenever the source is empty, so callers see the same object on every
		/// such call.
		/// </summary>
		static readonly LayoutRowCollection emptyRowCollection;
		static readonly LayoutTableCollection emptyTableCollection;
		static readonly LayoutFloatingObjectCollection emptyFloatingObjectCollection;
		static readonly LayoutCommentCollection emptyCommentCollection;
		static readonly LineNumberBoxCollection emptyLineNumberBoxCollection;
		static readonly UnderlineBoxCollection emptyUnderlineBoxCollection;
		static readonly StrikeoutBoxCollection emptyStrikeoutBoxCollection;
		static readonly RangePermissionBoxCollection emptyRangePermissionBoxCollection;
		static readonly CommentBoxCollection emptyCommentBoxCollection;
		static readonly BookmarkBoxCollection emptyBookmarkBoxCollection;
		static readonly HighlightAreaCollection emptyHighlightAreaCollection;
		static readonly FieldHighlightAreaCollection emptyFieldHighlightAreaCollection;
		static readonly RangePermissionHighlightAreaCollection emptyRangePermissionHighlightAreaCollection;
		static readonly CommentHighlightAreaCollection emptyCommentHighlightAreaCollection;
		static readonly HiddenTextUnderlineBoxCollection emptyHiddenTextUnderlineBoxCollection;
		static readonly LayoutFrameCollection emptyFrameCollection;
		static readonly ParagraphFrameBoxCollection emptyParagraphFrameBoxCollection;
		static readonly BoundingBoxCollection emptyBoundingBoxCollection;
		static readonly CustomMarkBoxCollection emptyCustomMarkBoxCollection;
		static readonly LayoutNoteCollection emptyNoteCollection;
		static readonly LayoutFloatingTableCollection emptyFloatingTablesCollection;
		static readonly LayoutTableRowCollection emptyTableRowCollection;
		/// <summary>
		/// Each empty collection is built with the constructor argument true, the same for every
		/// type, and the readonly fields keep these instances for the life of the process.
		/// </summary>
		static DocumentLayoutHelper() {
			emptyBookmarkBoxCollection = new BookmarkBoxCollection(true);
			emptyCommentBoxCollection = new CommentBoxCollection(true);
			emptyCommentCollection = new LayoutCommentCollection(true);
			emptyCommentHighlightAreaCollection = new CommentHighlightAreaCollection(true);
			emptyFieldHighlightAreaCollection = new FieldHighlightAreaCollection(true);
			emptyFloatingObjectCollection = new LayoutFloatingObjectCollection(true);
			emptyHiddenTextUnderlineBoxCollection = new HiddenTextUnderlineBoxCollection(true);
			emptyHighlightAreaCollection = new HighlightAreaCollection(true);
			emptyFrameCollection = new LayoutFrameCollection(true);
			emptyLineNumberBoxCollection = new LineNumberBoxCollection(true);
			emptyParagraphFrameBoxCollection = new ParagraphFrameBoxCollection(true);
			emptyRangePermissionBoxCollection = new RangePermissionBoxCollection(true);
			emptyRangePermissionHighlightAreaCollection = new RangePermissionHighlightAreaCollection(true);
			emptyRowCollection = new LayoutRowCollection(true);
			emptyStrikeoutBoxCollection = new StrikeoutBoxCollection(true);
			emptyTableCollection = new LayoutTableCollection(true);
			emptyUnderlineBoxCollection = new UnderlineBoxCollection(true);
			emptyBoundingBoxCollection = new BoundingBoxCollection(true);
			emptyCustomMarkBoxCollection = new CustomMarkBoxCollection(true);
			emptyNoteCollection = new LayoutNoteCollection(true);
			emptyFloatingTablesCollection = new LayoutFloatingTableCollection(true);
			emptyTableRowCollection = new LayoutTableRowCollection(true);
		}
		internal static LayoutRowCollection EmptyRowCollection {
			get { return emptyRowCollection; }
		}
		internal static LayoutTableCollection EmptyTableCollection {
			get { return emptyTableCollection; }
		}
		internal static LayoutFloatingObjectCollection EmptyFloatingObjectCollection {
			get { return emptyFloatingObjectCollection; }
		}
		internal static LayoutCommentCollection EmptyCommentCollection {
			get { return emptyCommentCollection; }
		}
		internal static LineNumberBoxCollection EmptyLineNumberBoxCollection {
			get { return emptyLineNumberBoxCollection; }
		}
		internal static UnderlineBoxCollection EmptyUnderlineBoxCollection {
			get { return emptyUnderlineBoxCollection; }
		}
		internal static StrikeoutBoxCollection EmptyStrikeoutBoxCollection {
			get { return emptyStrikeoutBoxCollection; }
		}
		internal static RangePermissionBoxCollection EmptyRangePermissionBoxCollection {
			get { return emptyRangePermissionBoxCollection; }
		}
		internal static CommentBoxCollection EmptyCommentBoxCollection {
			get { return emptyCommentBoxCollection; }
		}
		internal static BookmarkBoxCollection EmptyBookmarkBoxCollection {
			get { return emptyBookmarkBoxCollection; }
		}
		internal static HighlightAreaCollection EmptyHighlightAreaCollection {
			get { return emptyHighlightAreaCollection; }
		}
		internal static FieldHighlightAreaCollection EmptyFieldHighlightAreaCollection {
			get { return emptyFieldHighlightAreaCollection; }
		}
		internal static RangePermissionHighlightAreaCollection EmptyRangePermissionHighlightAreaCollection {
			get { return emptyRangePermissionHighlightAreaCollection; }
		}
		internal static CommentHighlightAreaCollection EmptyCommentHighlightAreaCollection {
			get { return emptyCommentHighlightAreaCollection; }
		}
		internal static HiddenTextUnderlineBoxCollection EmptyHiddenTextUnderlineBoxCollection {
			get { return emptyHiddenTextUnderlineBoxCollection; }
		}
		internal static LayoutFrameCollection EmptyFrameCollection {
			get { return emptyFrameCollection; }
		}
		internal static ParagraphFrameBoxCollection EmptyParagraphFrameBoxCollection {
			get { return emptyParagraphFrameBoxCollection; }
		}
		internal static BoundingBoxCollection EmptyBoundingBoxCollection {
			get { return emptyBoundingBoxCollection; }
		}
		internal static CustomMarkBoxCollection EmptyCustomMarkBoxCollection {
			get { return emptyCustomMarkBoxCollection; }
		}
		internal static LayoutNoteCollection EmptyNoteCollection {
			get { return emptyNoteCollection; }
		}
		internal static LayoutFloatingTableCollection EmptyFloatingTableCollection => emptyFloatingTablesCollection;
		internal static LayoutTableRowCollection EmptyTableRowCollection {
			get { return emptyTableRowCollection; }
		}
		/// <summary>
		/// Returns the shared EmptyRowCollection only when modelRows has no items. If it has items
		/// but the initializer filters them all out, a new empty collection is returned instead.
		/// The capacity is modelRows.Count, which is only an upper bound because rows can be
		/// skipped.
		/// </summary>
		public static LayoutRowCollection CreateLayoutRowCollection(CYMENEX.IxriVik.Layout.RowCollection modelRows, LayoutElement parent, bool isTableCellRow) {
			if (modelRows.Count == 0)
				return EmptyRowCollection;
			else {
				LayoutRowCollection layoutRows = new LayoutRowCollection(modelRows.Count);
				// isTableCellRow picks the filter: true keeps only table-cell rows at the parent
				// table's nesting level, and false keeps only rows that are not table-cell rows.
				if (isTableCellRow)
					InitializeTableCellRowCollection(modelRows, layoutRows, parent);
				else
					InitializeRowCollection(modelRows, layoutRows, parent);
				return layoutRows;
			}
		}
		static void InitializeRowCollection(CYMENEX.IxriVik.Layout.RowCollection modelRows, LayoutRowCollection layoutRows, LayoutElement parent) {
			for (int i = 0; i < modelRows.Count; i++) {
				// Table-cell rows are left out on this path; they are taken only when
				// isTableCellRow is true.
				if(modelRows[i].IsTabelCellRow)
					continue;
				layoutRows.Add(new LayoutRow(modelRows[i], parent));
			}
		}
		static void InitializeTableCellRowCollection(CYMENEX.IxriVik.Layout.RowCollection modelRows, LayoutRowCollection layoutRows, LayoutElement parent) {
			// A LayoutTable must be found among the parent's ancestors by GetParentByType; its
			// model table's nesting level is the filter key.
			LayoutTable parentTable = parent.GetParentByType<LayoutTable>();
			for (int i = 0; i < modelRows.Count; i++) {
				// Every row must be a TableCellRow on this path, because the cast runs before
				// IsTabelCellRow is checked and throws InvalidCastException otherwise.
				CYMENEX.IxriVik.Layout.TableCellRow tableCellRow = (CYMENEX.IxriVik.Layout.TableCellRow)modelRows[i];
				// Matching on NestedLevel drops rows that belong to tables at another depth. For
				// example, with a parent table at level 0, a row whose cell sits in a level-1
				// nested table is skipped.
				if (tableCellRow.IsTabelCellRow && parentTable.ModelTable.Table.NestedLevel == tableCellRow.CellViewInfo.TableViewInfo.Table.NestedLevel)
					layoutRows.Add(new LayoutRow(tableCellRow, parent));
			}
		}
		/// <summary>
		/// Only tables with no ParentTableCellViewInfo, meaning tables not nested inside a table
		/// cell, are wrapped. As with rows, a non-empty input whose tables are all nested yields a
		/// new empty collection, not the shared one.
		/// </summary>
		public static LayoutTableCollection CreateLayoutTableCollection(CYMENEX.IxriVik.Layout.TableLayout.TableViewInfoCollection modelTables, LayoutElement parent) {
			if (modelTables.Count == 0)
				return EmptyTableCollection;
			else {
				LayoutTableCollection layoutTables = new LayoutTableCollection(modelTables.Count);
				for (int i = 0; i < modelTables.Count; i++) {
					if (modelTables[i].ParentTableCellViewInfo == null)
						layoutTables.Add(new LayoutTable(modelTables[i], parent));
				}
				return layoutTables;
			}
		}
		public static Borders CreateBorders(LayoutElement element, CYMENEX.IxriVik.Model.IBorderInfo leftBorder, CYMENEX.IxriVik.Model.IBorderInfo rightBorder, CYMENEX.IxriVik.Model.IBorderInfo topBorder, CYMENEX.IxriVik.Model.IBorderInfo bottomBorder) {
			// This width rule ignores the TableBorderCalculator and uses the plain converted width
			// from CalculateLayoutBorderThickness.
			return CreateBordersCore(element, leftBorder, rightBorder, topBorder, bottomBorder, (border, converter, borderCalculator) => CalculateLayoutBorderThickness(border, converter));
		}
		static int CalculateLayoutBorderThickness(CYMENEX.IxriVik.Model.IBorderInfo border, CYMENEX.Office.DocumentModelUnitToLayoutUnitConverter converter) {
			int thickness = border.Width;
			// A zero width means no border and stays 0. Any other width is converted and raised to
			// at least 1, so a thin border that rounds to 0 layout units still gets a width of 1.
			if (thickness == 0)
				return 0;
			return Math.Max(1, converter.ToLayoutUnits(thickness));
		}
		public static Borders CreateParagraphBorders(LayoutElement element, CYMENEX.IxriVik.Model.IBorderInfo leftBorder, CYMENEX.IxriVik.Model.IBorderInfo rightBorder, CYMENEX.IxriVik.Model.IBorderInfo topBorder, CYMENEX.IxriVik.Model.IBorderInfo bottomBorder) {
			// Differs from CreateBorders only in the width rule, which defers to
			// GetActualLayoutWidth with both the converter and the border calculator.
			return CreateBordersCore(element, leftBorder, rightBorder, topBorder, bottomBorder, (border, converter, borderCalculator) => border.GetActualLayoutWidth(converter, borderCalculator));
		}
		static Borders CreateBordersCore(LayoutElement element, CYMENEX.IxriVik.Model.IBorderInfo leftBorder, CYMENEX.IxriVik.Model.IBorderInfo rightBorder, CYMENEX.IxriVik.Model.IBorderInfo topBorder, CYMENEX.IxriVik.Model.IBorderInfo bottomBorder,
			   Func<CYMENEX.IxriVik.Model.IBorderInfo, CYMENEX.Office.DocumentModelUnitToLayoutUnitConverter, CYMENEX.IxriVik.Layout.TableBorderCalculator, int> calculateBorderWidth) {
			// The document model, and with it the unit converters and the colour lookup, comes
			// from the nearest IPieceTableContainer above element, so element must have one.
			IPieceTableContainer container = element.GetParentByType<IPieceTableContainer>();
			CYMENEX.IxriVik.Model.DocumentModel documentModel = container.PieceTable.DocumentModel;
			CYMENEX.Office.DocumentModelUnitToLayoutUnitConverter converter = documentModel.ToDocumentLayoutUnitConverter;
			// A new calculator is created on each call and passed to the width delegate for all
			// four sides.
			CYMENEX.IxriVik.Layout.TableBorderCalculator calculator = new CYMENEX.IxriVik.Layout.TableBorderCalculator(documentModel.UnitConverter, documentModel.LayoutUnitConverter);
			int leftThickness = calculateBorderWidth(leftBorder, converter, calculator);
			int rightThickness = calculateBorderWidth(rightBorder, converter, calculator);
			int topThickness = calculateBorderWidth(topBorder, converter, calculator);
			int bottomThickness = calculateBorderWidth(bottomBorder, converter, calculator);
			// The model Style is cast by numeric value to the API TableBorderLineStyle, so both
			// enums must keep matching values. The colour is resolved against the document model.
			LayoutBorder left = new LayoutBorder(leftBorder.GetColor(documentModel), (CYMENEX.IxriVik.API.Native.TableBorderLineStyle)leftBorder.Style, leftThickness);
			LayoutBorder right = new LayoutBorder(rightBorder.GetColor(documentModel), (CYMENEX.IxriVik.API.Native.TableBorderLineStyle)rightBorder.Style, rightThickness);
			LayoutBorder top = new LayoutBorder(topBorder.GetColor(documentModel), (CYMENEX.IxriVik.API.Native.TableBorderLineStyle)topBorder.Style, topThickness);
			LayoutBorder bottom = new LayoutBorder(bottomBorder.GetColor(documentModel), (CYMENEX.IxriVik.API.Native.TableBorderLineStyle)bottomBorder.Style, bottomThickness);
			return new Borders(left, right, top, bottom);
		}
		/// <summary>
		/// With no rows, the result is just the first table's range, so tables must then hold at
		/// least one item. Otherwise the range runs from the smaller of the first row's and first
		/// table's start to the larger of the last row's and last table's end, which relies on each
		/// collection being in document order. Example: rows covering 10..30 and tables covering
		/// 5..40 give start 5 and length 35.
		/// </summary>
		public static CYMENEX.IxriVik.API.Native.FixedRange GetRangeForTablesAndRowsContainer(LayoutRowCollection rows, LayoutTableCollection tables) {
			if (rows.Count <= 0)
				return new CYMENEX.IxriVik.API.Native.FixedRange(tables[0].Range.Start, tables[0].Range.Length);
			int start = rows[0].Range.Start;
			CYMENEX.IxriVik.API.Native.FixedRange lastRowRange = rows.Last.Range;
			int end = lastRowRange.Start + lastRowRange.Length;
			int actualStart = tables.Count > 0 ? Math.Min(start, tables[0].Range.Start) : start;
			int actualEnd = tables.Count > 0 ? Math.Max(end, tables.Last.Range.Start + tables.Last.Range.Length) : end;
			return new CYMENEX.IxriVik.API.Native.FixedRange(actualStart, actualEnd - actualStart);
		}
		public static CYMENEX.IxriVik.API.Native.FixedRange GetRangeFromRowByCoordinates(LayoutRow row, int x1, int x2) {
			Box fromBox = null;
			Box toBox = null;
			int count = row.Boxes.Count;
			for (int i = 0; i < count; i++) {
				Box box = row.Boxes[i];
				// Floating object anchor boxes are skipped, so they never widen the range.
				if (box.Type == LayoutType.FloatingObjectAnchorBox)
					continue;
				// Only the box's left edge is tested against the half-open interval [x1, x2). A
				// box that starts left of x1 is excluded even if it extends into the interval.
				if ((box.Bounds.X >= x1) && (box.Bounds.X < x2)) {
					// fromBox tracks the matching box with the smallest range start and toBox the
					// one with the largest, whatever their order in Boxes.
					if (fromBox == null)
						fromBox = box;
					else
						if (box.Range.Start < fromBox.Range.Start)
						fromBox = box;
					if (toBox == null)
						toBox = box;
					else
						if (box.Range.Start > toBox.Range.Start)
						toBox = box;
				}
			}
			// At least one non-anchor box must match, or fromBox is still null here. Example:
			// boxes at X 0 (start 0, length 3), 50 (start 3, length 4) and 100 (start 7, length
			// 2), with x1 40 and x2 120, give fromBox start 3 and toBox start 7, so the range is
			// (3, 6).
			return new CYMENEX.IxriVik.API.Native.FixedRange(fromBox.Range.Start, toBox.Range.Start + toBox.Range.Length - fromBox.Range.Start);
		}
		public static ParagraphFrameBoxCollection CreateParagraphFrameBoxCollection(CYMENEX.IxriVik.Layout.Column modelColumn, LayoutElement element) {
			// A null list gives the shared empty collection, while a non-null but empty list gives
			// a new empty one. Each frame is wrapped in order with element as its parent.
			if (modelColumn.InnerParagraphFrames == null)
				return EmptyParagraphFrameBoxCollection;
			ParagraphFrameBoxCollection result = new ParagraphFrameBoxCollection(modelColumn.InnerParagraphFrames.Count);
			for (int i = 0; i < modelColumn.InnerParagraphFrames.Count; i++) {
				CYMENEX.IxriVik.Layout.ParagraphFrameBox paragraphFrame = modelColumn.InnerParagraphFrames[i];
				result.Add(new ParagraphFrameBox(paragraphFrame, element));
			}
			return result;
		}
		public static LayoutFloatingTableCollection CreateLayoutFloatingTableCollection(CYMENEX.IxriVik.Layout.Page page, LayoutElement parent) {
			// Returns the shared empty instance when page has no floating tables; otherwise each
			// one is wrapped in enumeration order under parent.
			if (!page.FloatingTables.Any())
				return EmptyFloatingTableCollection;
			LayoutFloatingTableCollection result = new LayoutFloatingTableCollection();
			foreach (var floatingTableBox in page.FloatingTables)
				result.Add(new LayoutFloatingTable(floatingTableBox, parent));
			return result;
		}
	}
}
