/*
 * Rebuilds undo/redo history items for pivot tables, pivot caches, tables, table styles, form
 * controls, chart data references, page breaks and hyperlinks from a binary stream during import.
 * Each Produce method reads its item's fields from the shared reader, resolves object ids to model
 * objects through reader.GetObject, and constructs the matching history item. The reads are
 * sequential, so each method must consume exactly its item's fields in the order shown, or every
 * later item would be read from the wrong position. Methods that parse formulas first push the
 * model's workbook and cell (0,0) onto the model's data context, and pop both in a finally block.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	#region HistoryItemFactory
	internal partial class HistoryItemFactory {
		/// <summary>
		/// The action is obtained before either expression is read, so whatever ReadAction consumes
		/// comes first for this item.
		/// </summary>
		HistoryItem ProduceActionParsedExpressionHistoryItem(int documentPartId, int targetObjectId) {
			Action<ParsedExpression> action = ReadAction<ParsedExpression>(targetObjectId);
			WorkbookDataContext context = this.model.DataContext;
			// ReadExpressionBinary parses against the data context's current workbook and cell, so
			// both are pushed before parsing. Cell (0,0) gives every stored expression the same
			// fixed origin.
			context.PushCurrentWorkbook(this.model);
			context.PushCurrentCell(0, 0);
			ParsedExpression oldExpression;
			ParsedExpression newExpression;
			try {
				// Old and new expressions are stored back to back, with the old one first, and
				// both are parsed under the same pushed context.
				oldExpression = reader.ReadExpressionBinary(context);
				newExpression = reader.ReadExpressionBinary(context);
			}
			finally {
				// Pops run in the reverse order of the pushes. The finally block restores the
				// context even if parsing throws, so later reads are not parsed against a leftover
				// workbook or cell.
				context.PopCurrentCell();
				context.PopCurrentWorkbook();
			}
			return new ActionParsedExpressionHistoryItem(model, oldExpression, newExpression, action);
		}

		/// <summary>
		/// Uses the same push, parse and pop sequence as the method above, but with no action. The
		/// target object is resolved only after both macros are read.
		/// </summary>
		HistoryItem ProduceFormControlPropertiesFormulaMacroHistoryItem(int documentPartId, int targetObjectId) {
			WorkbookDataContext context = this.model.DataContext;
			context.PushCurrentWorkbook(this.model);
			context.PushCurrentCell(0, 0);
			ParsedExpression oldMacro;
			ParsedExpression newMacro;
			try {
				oldMacro = reader.ReadExpressionBinary(context);
				newMacro = reader.ReadExpressionBinary(context);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorkbook();
			}
			// The as cast gives null if the id resolves to something other than
			// FormControlProperties. The item is then built with a null target instead of failing
			// here.
			return new FormControlPropertiesFormulaMacroHistoryItem(reader.GetObject(targetObjectId) as FormControlProperties, oldMacro, newMacro);
		}

		/// <summary>
		/// Reads an old and a new list-source range formula under the workbook and cell (0,0)
		/// context, then binds them to the form control named by targetObjectId.
		/// </summary>
		HistoryItem ProduceFormControlPropertiesListItemsSourceRangeFormulaHistoryItem(int documentPartId, int targetObjectId) {
			WorkbookDataContext context = this.model.DataContext;
			context.PushCurrentWorkbook(this.model);
			context.PushCurrentCell(0, 0);
			ParsedExpression oldSourceRange;
			ParsedExpression newSourceRange;
			try {
				oldSourceRange = reader.ReadExpressionBinary(context);
				newSourceRange = reader.ReadExpressionBinary(context);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorkbook();
			}
			// The target is looked up after the context is popped, because GetObject does not
			// depend on the formula context.
			return new FormControlPropertiesListItemsSourceRangeFormulaHistoryItem(
				reader.GetObject(targetObjectId) as FormControlProperties, oldSourceRange, newSourceRange);
		}

		/// <summary>
		/// Reads the linked-formula pair in the same way as the source-range pair. The stream
		/// layout is two expressions followed by nothing else.
		/// </summary>
		HistoryItem ProduceFormControlPropertiesLinkedFormulaHistoryItem(int documentPartId, int targetObjectId) {
			WorkbookDataContext context = this.model.DataContext;
			context.PushCurrentWorkbook(this.model);
			context.PushCurrentCell(0, 0);
			ParsedExpression oldLinkedFormula;
			ParsedExpression newLinkedFormula;
			try {
				oldLinkedFormula = reader.ReadExpressionBinary(context);
				newLinkedFormula = reader.ReadExpressionBinary(context);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorkbook();
			}
			return new FormControlPropertiesLinkedFormulaHistoryItem(
				reader.GetObject(targetObjectId) as FormControlProperties, oldLinkedFormula, newLinkedFormula);
		}

		/// <summary>
		/// Chart data references are stored as text plus a direction rather than as binary
		/// expressions, so no data context is pushed here.
		/// </summary>
		HistoryItem ProduceChartExDataReferenceHistoryItem(int documentPartId, int targetObjectId) {
			Action<ChartExDataReference> action = ReadAction<ChartExDataReference>(targetObjectId);
			// Both references go through the same nullable layout, so the old and new values can
			// each be absent independently.
			ChartExDataReference oldReference = ReadChartExDataReference();
			ChartExDataReference newReference = ReadChartExDataReference();
			return new ChartExDataReferenceHistoryItem(model, oldReference, newReference, action);
		}
		/// <summary>
		/// Reads a presence flag. When the flag is false, it returns null and reads nothing more.
		/// When true, it reads a string and an Int32 that is cast to ChartViewSeriesDirection. For
		/// example, the stream true, "Sheet1!A1:A5", 1 gives a reference with that text and
		/// direction value 1.
		/// </summary>
		ChartExDataReference ReadChartExDataReference() {
			bool hasValue = reader.ReadBoolean();
			if(!hasValue)
				return null;
			// The cast does not check the integer, so a value with no named member still becomes a
			// ChartViewSeriesDirection.
			return new ChartExDataReference(model, reader.ReadString(), (ChartViewSeriesDirection)reader.ReadInt32());
		}

		/// <summary>
		/// Two style-name strings are read, old first, for the PivotTableStyleInfo named by
		/// targetObjectId.
		/// </summary>
		HistoryItem ProduceChangePivotTableStyleInfoStyleNameHistoryItem(int documentPartId, int targetObjectId) {
			string oldStyleName = reader.ReadString();
			string newStyleName = reader.ReadString();
			return new ChangePivotTableStyleInfoStyleNameHistoryItem(
				reader.GetObject(targetObjectId) as PivotTableStyleInfo, oldStyleName, newStyleName);
		}

		HistoryItem ProduceChangePivotTableStyleInfoBooleanHistoryItem(int documentPartId, int targetObjectId) {
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			// The property index comes after both booleans. It tells the item which boolean option
			// of the style info the two values belong to.
			byte changeablePropertyIndex = reader.ReadByte();
			return new ChangePivotTableStyleInfoBooleanHistoryItem(
				reader.GetObject(targetObjectId) as PivotTableStyleInfo, oldValue, newValue, changeablePropertyIndex);
		}

		HistoryItem ProduceMarkupPivotTablesForInvalidateFormatCacheHistoryItem(int documentPartId, int targetObjectId) {
			// The range is read with the model so its worksheet can be resolved. The target here
			// is the whole pivot table collection, not a single table.
			CellRange targetCellRange = reader.ReadCellRange(model);
			return new MarkupPivotTablesForInvalidateFormatCacheHistoryItem(
				reader.GetObject(targetObjectId) as PivotTableCollection, targetCellRange);
		}

		HistoryItem ProducePivotTableStateHistoryItem(int documentPartId, int targetObjectId) {
			// Only the previous out-of-date state is stored as one byte. No new state follows in
			// the stream.
			PivotTableOutOfDateState oldState = (PivotTableOutOfDateState)reader.ReadByte();
			return new PivotTableStateHistoryItem(reader.GetObject(targetObjectId) as PivotTable, oldState);
		}

		/// <summary>
		/// Has no payload and reads nothing from the stream, only the target field id passed in.
		/// </summary>
		HistoryItem ProducePivotTableResetFieldItemsHistoryItem(int documentPartId, int targetObjectId) {
			return new PivotTableResetFieldItemsHistoryItem(reader.GetObject(targetObjectId) as PivotField);
		}

		HistoryItem ProducePivotCacheAddSharedItemHistoryItem(int documentPartId, int targetObjectId) {
			// The shared item is stored as an object id, not inline. It is resolved through
			// GetObject, so that object must already be registered with the reader.
			IPivotCacheRecordValue sharedItem = reader.GetObject(reader.ReadInt32()) as IPivotCacheRecordValue;
			return new PivotCacheAddSharedItemHistoryItem(model, reader.GetObject(targetObjectId) as PivotCacheSharedItemsCollection, sharedItem);
		}

		HistoryItem ProducePivotCacheRemoveSharedItemHistoryItem(int documentPartId, int targetObjectId) {
			// Removal stores only the position in the shared-items collection, not the removed
			// value.
			int index = reader.ReadInt32();
			return new PivotCacheRemoveSharedItemHistoryItem(model, reader.GetObject(targetObjectId) as PivotCacheSharedItemsCollection, index);
		}

		/// <summary>
		/// The shift item and the range item below have identical layouts of two CellRange values,
		/// old then new. Only the item type created differs.
		/// </summary>
		HistoryItem ProducePivotTableLocationShiftRangeHistoryItem(int documentPartId, int targetObjectId) {
			CellRange oldRange = reader.ReadCellRange(model);
			CellRange newRange = reader.ReadCellRange(model);
			return new PivotTableLocationShiftRangeHistoryItem(reader.GetObject(targetObjectId) as PivotTableLocation, oldRange, newRange);
		}

		HistoryItem ProducePivotTableLocationRangeHistoryItem(int documentPartId, int targetObjectId) {
			CellRange oldRange = reader.ReadCellRange(model);
			CellRange newRange = reader.ReadCellRange(model);
			return new PivotTableLocationRangeHistoryItem(reader.GetObject(targetObjectId) as PivotTableLocation, oldRange, newRange);
		}
		/// <summary>
		/// The page-fields range and the whole range are read as CellRangeBase rather than
		/// CellRange, so each can be whatever CellRangeBase subtype ReadCellRangeBase yields.
		/// </summary>
		HistoryItem ProducePivotTableLocationPageFieldsRangeHistoryItem(int documentPartId, int targetObjectId) {
			CellRangeBase oldRange = reader.ReadCellRangeBase(model);
			CellRangeBase newRange = reader.ReadCellRangeBase(model);
			return new PivotTableLocationPageFieldsRangeHistoryItem(reader.GetObject(targetObjectId) as PivotTableLocation, oldRange, newRange);
		}
		HistoryItem ProducePivotTableLocationWholeRangeHistoryItem(int documentPartId, int targetObjectId) {
			CellRangeBase oldRange = reader.ReadCellRangeBase(model);
			CellRangeBase newRange = reader.ReadCellRangeBase(model);
			return new PivotTableLocationWholeRangeHistoryItem(reader.GetObject(targetObjectId) as PivotTableLocation, oldRange, newRange);
		}

		HistoryItem ProducePivotCacheRefreshedDateHistoryItem(int documentPartId, int targetObjectId) {
			// Each date is an Int64 tick count passed to the DateTime(long) constructor, which
			// gives DateTimeKind.Unspecified. A negative or out-of-range count throws
			// ArgumentOutOfRangeException.
			DateTime oldValue = new DateTime(reader.ReadInt64());
			DateTime newValue = new DateTime(reader.ReadInt64());
			return new PivotCacheRefreshedDateHistoryItem(reader.GetObject(targetObjectId) as PivotCache, oldValue, newValue);
		}

		HistoryItem ProducePivotCacheRangeGroupByHistoryItem(int documentPartId, int targetObjectId) {
			// The grouping kinds are single bytes cast straight to the enum, old before new.
			PivotCacheGroupValuesBy oldGroupBy = (PivotCacheGroupValuesBy)reader.ReadByte();
			PivotCacheGroupValuesBy newGroupBy = (PivotCacheGroupValuesBy)reader.ReadByte();
			return new PivotCacheRangeGroupByHistoryItem(
				reader.GetObject(targetObjectId) as PivotCacheRangeGroupingProperties, oldGroupBy, newGroupBy);
		}

		HistoryItem ProducePivotDataFieldSubtotalHistoryItem(int documentPartId, int targetObjectId) {
			// Consolidate functions are stored as one byte each and cast without range checks.
			PivotDataConsolidateFunction oldSubtotal = (PivotDataConsolidateFunction)reader.ReadByte();
			PivotDataConsolidateFunction newSubtotal = (PivotDataConsolidateFunction)reader.ReadByte();
			return new PivotDataFieldSubtotalHistoryItem(reader.GetObject(targetObjectId) as PivotDataField, oldSubtotal, newSubtotal);
		}

		HistoryItem ProducePivotDataFieldShowDataAsHistoryItem(int documentPartId, int targetObjectId) {
			// The show-data-as values use the same two-byte layout as the subtotal pair above.
			PivotShowDataAs oldShowDataAsValue = (PivotShowDataAs)reader.ReadByte();
			PivotShowDataAs newShowDataAsValue = (PivotShowDataAs)reader.ReadByte();
			return new PivotDataFieldShowDataAsHistoryItem(reader.GetObject(targetObjectId) as PivotDataField,
				oldShowDataAsValue, newShowDataAsValue);
		}

		HistoryItem ProduceTimelineFilterHistoryItem(int documentPartId, int targetObjectId) {
			// Each filter is stored as an object id. Both ids are consumed in order, and the item
			// is built from the timeline cache and the old filter.
			TimelinePivotFilter oldTimelineFilter = reader.GetObject(reader.ReadInt32()) as TimelinePivotFilter;
			TimelinePivotFilter newTimelineFilter = reader.GetObject(reader.ReadInt32()) as TimelinePivotFilter;
			return new TimelineFilterHistoryItem(reader.GetObject(targetObjectId) as TimelineCache,
				oldTimelineFilter);
		}

		/// <summary>
		/// Built from the model alone, with no stream data and no target lookup.
		/// </summary>
		HistoryItem ProduceTableSavedDescriptionsHistoryItem(int documentPartId, int targetObjectId) {
			return new TableSavedDescriptionsHistoryItem(this.model);
		}

		/// <summary>
		/// Like the item above, it has no payload and wraps only the model.
		/// </summary>
		HistoryItem ProduceTableSavedDescriptionsBeforeOperationHistoryItem(int documentPartId, int targetObjectId) {
			return new TableSavedDescriptionsBeforeOperationHistoryItem(this.model);
		}

		HistoryItem ProduceChangingTableTotalsRowHistoryItem(int documentPartId, int targetObjectId) {
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			// The worksheet is resolved from documentPartId, not targetObjectId, so this item
			// targets the sheet that owns the part.
			return new ChangingTableTotalsRowHistoryItem(reader.GetObject(documentPartId) as Worksheet, oldValue, newValue);
		}

		HistoryItem ProduceTableInsertColumnHistoryItem(int documentPartId, int targetObjectId) {
			// The insertion position comes first, then the id of the inserted column, which is
			// resolved to a TableColumn.
			int columnIndex = reader.ReadInt32();
			int insertedColumnId = reader.ReadInt32();
			TableColumn insertedColumn = reader.GetObject(insertedColumnId) as TableColumn;
			return new TableInsertColumnHistoryItem(reader.GetObject(targetObjectId) as Table, insertedColumn, columnIndex);
		}

		HistoryItem ProduceTableColumnRemoveAtHistoryItem(int documentPartId, int targetObjectId) {
			// Removal stores only the column position.
			int columnIndex = reader.ReadInt32();
			return new TableColumnRemoveAtHistoryItem(reader.GetObject(targetObjectId) as Table, columnIndex);
		}

		HistoryItem ProduceChangeTableRangeHistoryItem(int documentPartId, int targetObjectId) {
			// The old and new table ranges are each read with the model, old first.
			CellRange oldRange = reader.ReadCellRange(model);
			CellRange newRange = reader.ReadCellRange(model);
			return new ChangeTableRangeHistoryItem(reader.GetObject(targetObjectId) as Table, oldRange, newRange);
		}

		HistoryItem ProduceChangeTableHasHeadersPropertyHistoryItem(int documentPartId, int targetObjectId) {
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new ChangeTableHasHeadersPropertyHistoryItem(reader.GetObject(targetObjectId) as Table, oldValue, newValue);
		}

		/// <summary>
		/// Reads two strings for the table's display name, old then new.
		/// </summary>
		HistoryItem ProduceChangeTableDisplayNameHistoryItem(int documentPartId, int targetObjectId) {
			string oldDisplayName = reader.ReadString();
			string newDisplayName = reader.ReadString();
			return new ChangeTableDisplayNameHistoryItem(reader.GetObject(targetObjectId) as Table, oldDisplayName, newDisplayName);
		}

		HistoryItem ProduceChangeTableColumnNameHistoryItem(int documentPartId, int targetObjectId) {
			string oldName = reader.ReadString();
			string newName = reader.ReadString();
			return new ChangeTableColumnNameHistoryItem(reader.GetObject(targetObjectId) as TableColumn, oldName, newName);
		}

		/// <summary>
		/// Has no payload. The item is built only from the table.
		/// </summary>
		HistoryItem ProduceChangeTableColumnNamesHistoryItem(int documentPartId, int targetObjectId) {
			return new ChangeTableColumnNamesHistoryItem(reader.GetObject(targetObjectId) as Table);
		}

		/// <summary>
		/// Reads two booleans in the same order as the header flag, for the totals-row flag.
		/// </summary>
		HistoryItem ProduceChangeTableHasTotalsPropertyHistoryItem(int documentPartId, int targetObjectId) {
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new ChangeTableHasTotalsPropertyHistoryItem(reader.GetObject(targetObjectId) as Table, oldValue, newValue);
		}

		HistoryItem ProduceTableColumnTotalsRowLabelHistoryItem(int documentPartId, int targetObjectId) {
			string oldLabel = reader.ReadString();
			string newLabel = reader.ReadString();
			return new TableColumnTotalsRowLabelHistoryItem(reader.GetObject(targetObjectId) as TableColumn, oldLabel, newLabel);
		}

		/// <summary>
		/// Totals-row functions are one byte each, cast to TotalsRowFunctionType.
		/// </summary>
		HistoryItem ProduceTableColumnTotalsRowFunctionHistoryItem(int documentPartId, int targetObjectId) {
			TotalsRowFunctionType oldFunction = (TotalsRowFunctionType)reader.ReadByte();
			TotalsRowFunctionType newFunction = (TotalsRowFunctionType)reader.ReadByte();
			return new TableColumnTotalsRowFunctionHistoryItem(reader.GetObject(targetObjectId) as TableColumn, oldFunction, newFunction);
		}

		HistoryItem ProduceTableColumnFormulaHistoryItem(int documentPartId, int targetObjectId) {
			// Column formula content is kept as two raw byte arrays and is not parsed here, so no
			// data context is needed.
			byte[] oldContent = reader.ReadBytes();
			byte[] newContent = reader.ReadBytes();
			return new TableColumnFormulaHistoryItem(reader.GetObject(targetObjectId) as TableFormulaProvider, oldContent, newContent);
		}

		/// <summary>
		/// This and the index-change items that follow carry no payload. Each one only resolves its
		/// target by id.
		/// </summary>
		HistoryItem ProduceTableStyleHistoryItem(int documentPartId, int targetObjectId) {
			return new TableStyleHistoryItem(reader.GetObject(targetObjectId) as TableStyle);
		}

		HistoryItem ProduceTableColumnInfoApplyFlagsIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			return new TableColumnInfoApplyFlagsIndexChangeHistoryItem(reader.GetObject(targetObjectId) as TableColumn);
		}

		HistoryItem ProduceTableInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			return new TableInfoIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Table);
		}

		HistoryItem ProduceTableStyleElementFormatStripeSizeInfoIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			// SkipIndexChangedHistoryItemCore consumes this item's stored data so the next item
			// starts at the right position. No item is produced, and null is returned in its
			// place.
			SkipIndexChangedHistoryItemCore();
			return null;
		}

		/// <summary>
		/// Handled the same way as the stripe-size entry: its data is skipped and null is returned.
		/// </summary>
		HistoryItem ProduceTableStyleElementFormatDifferentialFormatIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			SkipIndexChangedHistoryItemCore();
			return null;
		}

		/// <summary>
		/// Has no stream data. It is built from the TableColumn resolved from targetObjectId.
		/// </summary>
		HistoryItem ProduceTableColumnCellFormatIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			return new TableColumnCellFormatIndexChangeHistoryItem(reader.GetObject(targetObjectId) as TableColumn);
		}

		HistoryItem ProduceTableColumnDifferentialFormatIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			return new TableColumnDifferentialFormatIndexChangeHistoryItem(reader.GetObject(targetObjectId) as TableColumn);
		}

		HistoryItem ProduceTableDifferentialFormatIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			return new TableDifferentialFormatIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Table);
		}

		/// <summary>
		/// Has no stream data. It is built from the Table resolved from targetObjectId.
		/// </summary>
		HistoryItem ProduceTableCellFormatIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			return new TableCellFormatIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Table);
		}

		HistoryItem ProduceTableBorderFormatIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			return new TableBorderFormatIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Table);
		}

		HistoryItem ProduceTableApplyFlagsIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			return new TableApplyFlagsIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Table);
		}

		/// <summary>
		/// Like the other style items, it reads nothing and binds only to the TableStyle resolved
		/// by id.
		/// </summary>
		HistoryItem ProduceTableStyleChangeNameHistoryItem(int documentPartId, int targetObjectId) {
			return new TableStyleChangeNameHistoryItem(reader.GetObject(targetObjectId) as TableStyle);
		}

		HistoryItem ProduceTableStyleChangeTableTypeHistoryItem(int documentPartId, int targetObjectId) {
			return new TableStyleChangeTableTypeHistoryItem(reader.GetObject(targetObjectId) as TableStyle);
		}

		HistoryItem ProduceTableStyleCollectionAddHistoryItem(int documentPartId, int targetObjectId) {
			// The added style is stored as an object id and resolved before the target collection.
			TableStyle tableStyle = reader.GetObject(reader.ReadInt32()) as TableStyle;
			return new TableStyleCollectionAddHistoryItem(reader.GetObject(targetObjectId) as TableStyleCollection, tableStyle);
		}

		HistoryItem ProduceTableStyleCollectionRemoveHistoryItem(int documentPartId, int targetObjectId) {
			// Removal also refers to the style by id, not by position.
			TableStyle tableStyle = reader.GetObject(reader.ReadInt32()) as TableStyle;
			return new TableStyleCollectionRemoveHistoryItem(reader.GetObject(targetObjectId) as TableStyleCollection, tableStyle);
		}

		HistoryItem ProduceTableStyleCollectionSetDefaultTableStyleHistoryItem(int documentPartId, int targetObjectId) {
			// Default style names are plain strings, old then new.
			string oldValue = reader.ReadString();
			string newValue = reader.ReadString();
			return new TableStyleCollectionSetDefaultTableStyleHistoryItem(reader.GetObject(targetObjectId) as TableStyleCollection, oldValue, newValue);
		}

		HistoryItem ProduceTableStyleCollectionSetDefaultPivotStyleHistoryItem(int documentPartId, int targetObjectId) {
			// Has the same two-string layout as the default table style, but for the default pivot
			// style name.
			string oldValue = reader.ReadString();
			string newValue = reader.ReadString();
			return new TableStyleCollectionSetDefaultPivotStyleHistoryItem(reader.GetObject(targetObjectId) as TableStyleCollection, oldValue, newValue);
		}

		HistoryItem ProduceTableStyleCollectionHasDefaultTableStyleNameHistoryItem(int documentPartId, int targetObjectId) {
			// Two booleans record whether a default table style name was set before and after the
			// change.
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new TableStyleCollectionHasDefaultTableStyleNameHistoryItem(reader.GetObject(targetObjectId) as TableStyleCollection, oldValue, newValue);
		}

		HistoryItem ProduceTableStyleCollectionHasDefaultPivotStyleNameHistoryItem(int documentPartId, int targetObjectId) {
			// Two booleans record the same before-and-after flag for the default pivot style name.
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new TableStyleCollectionHasDefaultPivotStyleNameHistoryItem(reader.GetObject(targetObjectId) as TableStyleCollection, oldValue, newValue);
		}

		HistoryItem ProduceMarkupTablesForInvalidateFormatCacheHistoryItem(int documentPartId, int targetObjectId) {
			CellRange targetCellRange = reader.ReadCellRange(model);
			// Like the totals-row item, this item resolves its worksheet from documentPartId. The
			// range limits which tables are marked.
			return new MarkupTablesForInvalidateFormatCacheHistoryItem(reader.GetObject(documentPartId) as Worksheet, targetCellRange);
		}

		HistoryItem ProducePageBreakInsertHistoryItem(int documentPartId, int targetObjectId) {
			// Reads the position in the collection, then the break value stored at it.
			int itemIndex = reader.ReadInt32();
			int itemValue = reader.ReadInt32();
			return new PageBreakInsertHistoryItem(reader.GetObject(targetObjectId) as PageBreakCollection, itemIndex, itemValue);
		}

		HistoryItem ProducePageBreakRemoveAtHistoryItem(int documentPartId, int targetObjectId) {
			// Only the index of the removed break is stored.
			int itemIndex = reader.ReadInt32();
			return new PageBreakRemoveAtHistoryItem(reader.GetObject(targetObjectId) as PageBreakCollection, itemIndex);
		}

		HistoryItem ProducePageBreakClearHistoryItem(int documentPartId, int targetObjectId) {
			// Has no payload. It clears the collection resolved from targetObjectId.
			return new PageBreakClearHistoryItem(reader.GetObject(targetObjectId) as PageBreakCollection);
		}

		HistoryItem ProducePageBreakRangeRemovingHistoryItem(int documentPartId, int targetObjectId) {
			// A removed block is described by its start index and element count.
			int startIndex = reader.ReadInt32();
			int count = reader.ReadInt32();
			return new PageBreakRangeRemovingHistoryItem(reader.GetObject(targetObjectId) as PageBreakCollection, startIndex, count);
		}

		HistoryItem ProducePageBreakRangeInsertingHistoryItem(int documentPartId, int targetObjectId) {
			// Inserted blocks use the same start-and-count layout as removed ones.
			int startIndex = reader.ReadInt32();
			int count = reader.ReadInt32();
			return new PageBreakRangeInsertingHistoryItem(reader.GetObject(targetObjectId) as PageBreakCollection, startIndex, count);
		}

		HistoryItem ProducePageBreakCopyHistoryItem(int documentPartId, int targetObjectId) {
			// The list is count-prefixed. For example, 3, 10, 20, 30 yields [10, 20, 30]. A count
			// of zero or less skips the loop and gives an empty list.
			int arraySize = reader.ReadInt32();
			List<int> newItems = new List<int>();
			for (int i = 0; i < arraySize; i++)
				newItems.Add(reader.ReadInt32());
			return new PageBreakCopyHistoryItem(reader.GetObject(targetObjectId) as PageBreakCollection, newItems);
		}

		HistoryItem ProduceHyperlinkChangeDisplayTextHistoryItem(int documentPartId, int targetObjectId) {
			// Display text is stored as two strings, old then new, for the hyperlink resolved from
			// targetObjectId.
			string oldDisplayText = reader.ReadString();
			string newDisplayText = reader.ReadString();
			return new HyperlinkChangeDisplayTextHistoryItem(
				reader.GetObject(targetObjectId) as ModelHyperlink, oldDisplayText, newDisplayText);
		}

		HistoryItem ProduceHyperlinkChangeTooltipTextHistoryItem(int documentPartId, int targetObjectId) {
			// Tooltip text uses the same two-string layout as the display text.
			string oldTooltipText = reader.ReadString();
			string newTooltipText = reader.ReadString();
			return new HyperlinkChangeTooltipTextHistoryItem(
				reader.GetObject(targetObjectId) as ModelHyperlink, oldTooltipText, newTooltipText);
		}
	}
	#endregion
}
