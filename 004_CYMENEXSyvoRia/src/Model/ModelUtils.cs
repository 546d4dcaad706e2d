/*
 * Shared model contracts and option enums: auto-filter value providers, sheet offset and position
 * calculation, notifications for data-bound ranges, affected-item snapshots handled through a
 * visitor, document event delegates, and option sets for charts, histograms, headers, footers and
 * form controls. Every type here is an interface, enum or delegate, so behavior comes from the
 * implementers.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using System.Collections.Generic;

	#region IFilterValue
	/// <summary>
	/// Supplies the values an auto filter works with in three shapes: raw VariantValues, one
	/// IVariantArray, or IAutoFilterValue items that pair each value with its text and date/time
	/// flags.
	/// </summary>
	public interface IAutoFilterValueProvider {
		IEnumerable<VariantValue> GetValuesEnumerable();
		IVariantArray GetVariantArray();
		IEnumerable<IAutoFilterValue> GetAutoFilterValuesEnumerable();
		double GetNumericValuesCount();
	}
	/// <summary>
	/// A single filter entry: the underlying value, the Text shown for it, and two separate
	/// date/time flags.
	/// </summary>
	public interface IAutoFilterValue {
		VariantValue Value { get; }
		string Text { get; }
		bool IsDateTime { get; }
		bool IsTime { get; }
	}
    #endregion

    /// <summary>
    /// Converts between row and column indexes and float sheet coordinates: widths and heights of
    /// one column or row or of an index span, and the reverse search for the position a coordinate
    /// falls in, starting from an anchor point or a position pair.
    /// </summary>
    internal interface IAccumulatedOffset {
		float GetOneColumnWidth(int columnIndex);
		float GetOneRowHeight(int rowIndex);
		float GetColumnsWidth(int startIndex, int endIndex);
		float GetRowsHeight(int startIndex, int endIndex);
		float CellKeyToWidth(int indexFrom, int indexTo);
		float CellKeyToHeight(int indexFrom, int indexTo);
		PositionPair CalculateNewPositionPair(bool calcRow, PositionPair positionPair, float coordinate, out bool reachedEndOfSheet);
		/// <summary>
		/// Unlike the single-axis calculators, this one resolves X and Y together and reports
		/// through needRecalculateSize instead of reachedEndOfSheet.
		/// </summary>
		AnchorPoint AnchorPointCalculatorCore(AnchorPoint startingPoint, float coordinateX, float coordinateY, out bool needRecalculateSize);
		PositionPair CalculateColumnPosition(AnchorPoint startingPoint, float coordinateX, out bool reachedEndOfSheet);
		PositionPair CalculateRowPosition(AnchorPoint startingPoint, float coordinateY, out bool reachedEndOfSheet);
		/// <summary>
		/// Returns its outcome as a CalculateNewPositionPairResult value instead of through an out
		/// flag.
		/// </summary>
		CalculateNewPositionPairResult MovePositionPair(bool calcRow, PositionPair positionPair, float offset);
		void ResetDefaultRowHeight();
	}
	/// <summary>
	/// Members are single bits that can be combined; for example From | To is 0x18 and Width |
	/// Height is 0x60. No member uses bit 0x2, because CoordinateY is 0x4.
	/// </summary>
	[Flags]
	public enum FloatingContainerNotificationActions {
		None = 0x00000000,
		CoordinateX = 0x00000001,
		CoordinateY = 0x00000004,
		From = 0x00000008,
		To = 0x00000010,
		Width = 0x00000020,
		Height = 0x00000040,
		Move = 0x00000080
	}
	/// <summary>
	/// Numbering starts at 1, so the default value 0 matches no named member; the rest count up in
	/// order, ending with GreaterThanOrEqual at 6.
	/// </summary>
	public enum FilterComparisonOperator {
		LessThan = 1,
		Equal,
		LessThanOrEqual,
		GreaterThan,
		NotEqual,
		GreaterThanOrEqual
	}
	public enum Dimension {
		Single,
		Range
	}
    public enum FieldListActiveTabTopLevelEntityType {
		OLAP,
		Workbook
	}
	public enum DropStyle {
		Combo = 0x0000,
		ComboEdit = 0x0001,
		Simple = 0x0002
	}
	public enum ErrorBarDirection {
		Auto,
		X,
		Y
	}
	public enum ErrorBarType {
		Both,
		Minus,
		Plus
	}
	public enum ErrorValueType {
		FixedValue,
		Percentage,
		StandardDeviation,
		StandardError,
		Custom
	}
	public enum ErrorHandlingResult {
		Ignore,
		Abort
	}
	public enum ErrorType {
		Syntax,
		Semantic,
		Warning
	}
	/// <summary>
	/// Members are not ordered by magnitude, so numeric comparison does not rank the units; for
	/// example Billions is 1 while Hundreds is 3.
	/// </summary>
	public enum DisplayUnitType {
		None,
		Billions,
		HundredMillions,
		Hundreds,
		HundredThousands,
		Millions,
		TenMillions,
		TenThousands,
		Thousands,
		Trillions,
		Custom
	}
	public enum HistogramBinningType {
		Automatic,
		BinSize,
		BinCount,
		ByCategory
	}
	public enum HistogramIntervalClosed {
		Right,
		Left
	}
	public enum HistogramOverflowType {
		None,
		Automatic,
		Fixed
	}
	public enum HistogramQuartileMethod {
		Inclusive,
		Exclusive
	}
	public enum HTMLFormatting {
		None,
		RichText,
		AllHTML
	}
	public enum HeaderResizeMode {
		None = 0x0000,
		Resize = 0x0001,
		UnhidePrevious = 0x0002
	}
	#region ExsitingDataModel
	/// <summary>
	/// Visit takes an IAffectedItemsVisitor, whose overloads cover cell content snapshots and
	/// inserted or removed rows and columns; a new kind of snapshot needs a matching overload
	/// there.
	/// </summary>
	public interface IAffectedItem {
		void Visit(IAffectedItemsVisitor visitor);
	}
	/// <summary>
	/// Collects affected items through Add under a single AffectedItemsAction; RaiseEvents is the
	/// step that reports them.
	/// </summary>
	public interface IAffectedItemsRepository {
		AffectedItemsAction Action { get; }
		void Add(IAffectedItem item);
		void RaiseEvents();
	}
	public interface IAffectedItemsVisitor {
		void Visit(CellContentSnapshot item);
		void Visit(ColumnsInsertedSnapshot item);
		void Visit(ColumnsRemovedSnapshot item);
		void Visit(RowsInsertedSnapshot item);
		void Visit(RowsRemovedSnapshot item);
	}
	#endregion
	#region SheetInfo
	public enum DocumentModelChangeType { None, CreateEmptyDocument, LoadNewDocument, FreezePanes, DrawingAdded, DrawingRemoved, LoadDataModel }
	#endregion

	#region SheetEventArgs
	/// <summary>
	/// Each handler uses the (sender, args) pattern with its own EventArgs type.
	/// </summary>
	public delegate void DocumentContentChangedEventHandler(object sender, DocumentContentChangedEventArgs e);

	public delegate void DocumentContentSettedEventHandler(object sender, DocumentContentSettedEventArgs e);

	public delegate void DrawingObjectMovedEventHandler(object sender, DrawingObjectMovedEventArgs args);

	public delegate void DocumentUpdateCompleteEventHandler(object sender, DocumentUpdateCompleteEventArgs e);

	public delegate void DrawingObjectsCollectionChangedEventHandler(object sender, DrawingObjectsCollectionChangedEventArgs args);

	public delegate void HyperlinkCollectionChangedEventHandler(object sender, HyperlinkCollectionChangedEventArgs e);
	public delegate void HyperlinkAddEventHandler(object sender, HyperlinkAddEventArgs e);
	public delegate void HyperlinkRemoveAtEventHandler(object sender, HyperlinkRemoveAtEventArgs e);
	public delegate void HyperlinkCollectionClearEventHandler(object sender, HyperlinkCollectionClearEventArgs e);
	public delegate void DrawingInsertedEventHandler(object sender, DrawingInsertedEventArgs args);
	public delegate void HeaderFooterValueChangedEventHandler(object sender, HeaderFooterValueChangedEventArgs e);
	public delegate void ExternalLinksCollectionChangedEventHandler(object sender, ExternalLinksCollectionChangedEventArgs args);
	public delegate void HFPictureCollectionRemoveEventHandler(object sender, HFPictureCollectionRemoveEventArgs e);
	#endregion

	#region SpreadsheetRange
	/// <summary>
	/// Lets a range bound to a data source or a Table take part in sheet edits. The Can methods
	/// each return an IModelErrorInfo for a proposed insert, remove, value change, cut, sort, table
	/// insert or auto filter. The On methods notify it of inserts, removals, moves, cuts, cell
	/// value changes, calculation and row visibility changes. It is IDisposable, so its owner must
	/// dispose it.
	/// </summary>
	public interface IBoundedRange : IDisposable {
		#region Properties
		object DataSource { get; }
		CellRange Range { get; }
		Table Table { get; }
		int RowCount { get; }
		#endregion

		void OnRangeInserting(InsertRangeNotificationContext notificationContext);
		void OnRowsInserting(int startIndex, int count, bool isSpecial);
		void OnAfterRangeInserting(InsertRangeNotificationContext notificationContext);
		void OnAfterRangeInserted(CellRangeBase range, RemoveCellMode mode);
		void OnRangeRemoving(RemoveRangeNotificationContext context);
		void OnRowsRemoving(int startIndex, int count, bool isSpecial);
		void OnRangeMoved(int leftOffset, int downOffset);
		/// <summary>
		/// The delegate maps a source range and target range to the range an object takes after the
		/// cut, so the bound range can work out its new place.
		/// </summary>
		void OnBeforeCutRangeOperation(CopyOperation.RangeCopyInfo rangeInfo, Func<CellRangeBase, CellRange, CellRangeBase> getTargetObjectRange);
		void OnAfterCutRangeOperation(CellRange sourceRange);
		void OnCellValueChanged(ICell cell);
		void OnCellCalculated(ICell cell);
		void OnCalculationCompleted();
		void OnRowsVisibilityChanged(int startIndex, int endIndex, bool hide);
		/// <summary>
		/// Same notification as the overload above, with an extra isUndo flag.
		/// </summary>
		void OnRowsVisibilityChanged(int startIndex, int endIndex, bool hide, bool isUndo);
		IModelErrorInfo CanRangeInsert(CellRangeBase insertingRange, InsertCellMode mode);
		IModelErrorInfo CanRangeRemove(CellRangeBase removingRange, RemoveCellMode mode);
		IModelErrorInfo CanCellValueChange(ICell cell);
		IModelErrorInfo CanRangeChange(ISheetPosition sheetPosition);
		IModelErrorInfo CanRangeChange(CellRange range);
		IModelErrorInfo CanSourceRangeChange(CellRange sourceRange, bool isEqualWorksheets);
		IModelErrorInfo CanTargetRangeChange(CellRange targetRange, CellRange sourceRange);
		IModelErrorInfo CanTableInsert(CellRange range, bool hasHeaders);
		IModelErrorInfo CanSortRange(CellRange sortRange);
		IModelErrorInfo CanApplyAutoFilterToggle(CellRangeBase range);
		IModelErrorInfo CanApplyAutoFilter(CellRange range);
		bool ApplySort(SortState sortState);
		bool ApplySort(CellRange sortRange, IList<ModelSortField> sortFields);
		bool IntersectRange(CellRangeBase range);
		IBoundedRange ConvertToDataBoundTable(Table table);
		void Reset(bool value);
		bool HasDataInRow(int rowIndex);
		void Invalidate();
	}
	#endregion

	#region HeaderFooterSection
	/// <summary>
	/// Members alternate header then footer and are grouped by section Left, Center, Right, each
	/// holding First, Odd and Even pages; so the value is section times 6 plus page times 2 plus 1
	/// for a footer, for example OddCenterHeader is 1*6 + 1*2 + 0 = 8.
	/// </summary>
	public enum HeaderFooterType {
		FirstLeftHeader, FirstLeftFooter,
		OddLeftHeader, OddLeftFooter,
		EvenLeftHeader, EvenLeftFooter,
		FirstCenterHeader, FirstCenterFooter,
		OddCenterHeader, OddCenterFooter,
		EvenCenterHeader, EvenCenterFooter,
		FirstRightHeader, FirstRightFooter,
		OddRightHeader, OddRightFooter,
		EvenRightHeader, EvenRightFooter,
	}
	public enum HeaderFooterSection { Left, Center, Right }
    #endregion

    #region ActiveXClasses
    public enum FormControlType {
		Button,
		ComboBox,
		CheckBox,
		SpinButton,
		ListBox,
		OptionButton,
		GroupBox,
		Label,
		ScrollBar,
		ActiveX
	}
	#endregion

	public enum DisplayBlanksAs {
		Zero,
		Span,
		Gap
	}
	public enum DisplayCommentsOptions {
		None,
		CommentIndicatorOnly,
		CommentAndIndicator
	}
	public enum DisplayObjectsOptions {
		ShowAll,
		ShowPlaceholders,
		HideAll
	}
	#region VBACollectionsAccess
	/// <summary>
	/// Exposes the List of ActiveX property entries directly, so callers can add or remove entries
	/// in place.
	/// </summary>
	public interface IActiveXObjectPropertyOwner {
		List<ActiveXObjectProperty> ObjectProperties { get; }
	}
	#endregion
	public enum FormatAction {
		Blank,
		Formatting,
		Drill,
		Formula
	}
}
