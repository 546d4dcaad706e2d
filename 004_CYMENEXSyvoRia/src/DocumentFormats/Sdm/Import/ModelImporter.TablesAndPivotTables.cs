/*
 * Restores worksheet-level objects from a sequential binary stream through the shared reader
 * field. These objects are conditional formatting rules, auto filters with their sort state,
 * tables, custom cell in-place editors, sparklines, scenarios and pivot tables. Each Read method
 * consumes its fields in a fixed order and hands nested parts to smaller readers, so the call tree
 * mirrors the stream layout; one value read out of order shifts everything after it. Most objects
 * are preceded by an Int32 id that is passed, together with the created object, to
 * RegisterHistoryTarget. Parts holding formulas push the owning worksheet (and usually a cell)
 * onto model.DataContext before ReadExpressionBinary and pop it again in a finally block.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	using System;
	using CYMENEX.Utils;
	using CYMENEX.Office.History;
	using CYMENEX.Utils.Zip;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Model.History;
	using CYMENEX.SyvoRia.Commands;
	using CYMENEX.SyvoRia.DocumentFormats;
	using CYMENEX.SyvoRia.DocumentFormats.OpenXml.Import;
	using CYMENEX.SyvoRia.DocumentFormats.Xlsx.Import;
	using CYMENEX.DataVisualization.ChartStyle;
	using CYMENEX.Office.Charts.Native;
	using CYMENEX.Office.Charts.Model;
	using CYMENEX.Office.Charts;
	using CYMENEX.SyvoRia.Internal;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.DocumentFormats.Xlsx.Import.Charts;
	public partial class ModelImporter : IHistoryReader {
		#region ReadFormulaCF
		/// <summary>
		/// Reads a shared prefix: priority, conditional formatting index, differential format
		/// index, then the rule type as Int16. It then switches on the rule type to read the
		/// type-specific payload. The prefix values are applied only after the concrete object
		/// exists, since each constructor needs the sheet and range first.
		/// </summary>
		ConditionalFormatting ReadFormulaCF(Worksheet sheet, CellRangeBase range) {
			int priority = reader.ReadInt32();
			int conditionalFormattingIndex = reader.ReadInt32();
			int differentialFormatIndex = reader.ReadInt32();
			ConditionalFormattingRuleType conditionalFormattingRuleType = (ConditionalFormattingRuleType)reader.ReadInt16();
			ConditionalFormatting item = null;
			switch(conditionalFormattingRuleType) {
				case ConditionalFormattingRuleType.AboveOrBelowAverage:
					// Arguments evaluate left to right, so the Int16 condition is read before the
					// Int32 that follows it in the stream.
					item = new AverageFormulaConditionalFormatting(sheet, range, (ConditionalFormattingAverageCondition)reader.ReadInt16(), reader.ReadInt32());
					break;
				case ConditionalFormattingRuleType.BeginsWithText:
				case ConditionalFormattingRuleType.ContainsText:
				case ConditionalFormattingRuleType.EndsWithText:
				case ConditionalFormattingRuleType.NotContainsText:
					// The four text rule types share one payload layout; the specific text
					// condition comes from the Int16 read inside ReadTextFormulaCF, not from the
					// rule type read above.
					item = ReadTextFormulaCF(sheet, range);
					break;
				case ConditionalFormattingRuleType.CellIsBlank:
				case ConditionalFormattingRuleType.ContainsErrors:
				case ConditionalFormattingRuleType.DuplicateValues:
				case ConditionalFormattingRuleType.CellIsNotBlank:
				case ConditionalFormattingRuleType.NotContainsErrors:
				case ConditionalFormattingRuleType.UniqueValue:
					// Six rule types share one layout: a single Int16 special condition and no
					// expression.
					item = new SpecialFormulaConditionalFormatting(sheet, range, (ConditionalFormattingSpecialCondition)reader.ReadInt16());
					break;
				case ConditionalFormattingRuleType.InsideDatePeriod:
					item = new TimePeriodFormulaConditionalFormatting(sheet, range, (ConditionalFormattingTimePeriod)reader.ReadInt16());
					break;
				case ConditionalFormattingRuleType.TopOrBottomValue:
					// Same layout as the average case: an Int16 condition followed by an Int32.
					item = new RankFormulaConditionalFormatting(sheet, range, (ConditionalFormattingRankCondition)reader.ReadInt16(), reader.ReadInt32());
					break;
				case ConditionalFormattingRuleType.CompareWithFormulaResult:
				case ConditionalFormattingRuleType.ExpressionIsTrue:					
					// These two rule types carry an extra boolean that selects the layout. True
					// means one expression with an expression condition; false means a range
					// condition with two expressions.
					bool isExpressionCF = reader.ReadBoolean();
					if(isExpressionCF)
						item = ReadExpressionCF(sheet, range);
					else
						item = ReadRangeFormulaCF(sheet, range);
					break;
			}
			item.SetPriorityCore(priority);
			item.ConditionalFormattingIndex = conditionalFormattingIndex;
			item.DifferentialFormatIndex = differentialFormatIndex;
			return item;
		}
		/// <summary>
		/// Reads the same three-int prefix as ReadFormulaCF, in the same order, but applies it to
		/// an item the caller has already constructed.
		/// </summary>
		void ReadCommonCF(ConditionalFormatting item) {
			item.SetPriorityCore(reader.ReadInt32());
			item.ConditionalFormattingIndex = reader.ReadInt32();
			item.DifferentialFormatIndex = reader.ReadInt32();
		}
		/// <summary>
		/// Pushes the worksheet and the range's top-left cell onto the data context, so
		/// ReadExpressionBinary runs with that sheet and cell as current. The finally block pops
		/// them in reverse order, so the context stacks stay balanced even when reading throws.
		/// </summary>
		TextFormulaConditionalFormatting ReadTextFormulaCF(Worksheet sheet, CellRangeBase range) {
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(sheet);
			context.PushCurrentCell(range.TopLeft);
			try {
			// The Int16 text condition is read before the expression because arguments are
			// evaluated left to right.
			return new TextFormulaConditionalFormatting(sheet, range, (ConditionalFormattingTextCondition)reader.ReadInt16(),ReadExpressionBinary());
		}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
		}
		/// <summary>
		/// Same push and pop pattern as ReadTextFormulaCF; only the condition enum and the
		/// resulting type differ.
		/// </summary>
		ExpressionFormulaConditionalFormatting ReadExpressionCF(Worksheet sheet, CellRangeBase range) {
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(sheet);
			context.PushCurrentCell(range.TopLeft);
			try {
				return new ExpressionFormulaConditionalFormatting(sheet, range, (ConditionalFormattingExpressionCondition)reader.ReadInt16(), ReadExpressionBinary());
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
		}
		RangeFormulaConditionalFormatting ReadRangeFormulaCF(Worksheet sheet, CellRangeBase range) {
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(sheet);
			context.PushCurrentCell(range.TopLeft);
			try {
				// The two expressions are read in argument order: the first one in the stream
				// becomes the first expression argument.
				return new RangeFormulaConditionalFormatting(sheet, range, (ConditionalFormattingRangeCondition)reader.ReadInt16(), ReadExpressionBinary(), ReadExpressionBinary());
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
		}
		#endregion
		#region AutoFilter
		/// <summary>
		/// Loads the shared auto filter data into the sheet's own filter, then one more boolean
		/// that is present only when the filter is enabled. Enabled is checked after the base
		/// reader has run, so the check sees the state just loaded.
		/// </summary>
		void ReadAutoFilter(Worksheet sheet) {
			SheetAutoFilter autoFilter = sheet.AutoFilter;
			ReadAutoFilterBase(autoFilter, sheet);
			if (autoFilter.Enabled)
				autoFilter.SetAllowExpandCore(reader.ReadBoolean());
		}
		/// <summary>
		/// Layout: history id, a flag saying whether a range follows, the optional range, the
		/// filter columns, then the sort state. When the flag is false, the range is set to null
		/// rather than left as it was. Both the sheet filter and table filters come through here.
		/// </summary>
		void ReadAutoFilterBase(AutoFilterBase autoFilter, Worksheet sheet) {
			RegisterHistoryTarget(reader.ReadInt32(), autoFilter);
			bool needSetRange = reader.ReadBoolean();
			if (needSetRange) {
				CellRange cellRange = ReadCellRange(sheet);
				autoFilter.SetRange(cellRange);
			}
			else
				autoFilter.SetRangeCore(null);
			ReadAutoFilterColumns(autoFilter.FilterColumns, sheet);
			ReadSortState(autoFilter.SortState);
		}
		/// <summary>
		/// The collection is cleared before refilling, so a count of 0 leaves it empty rather than
		/// keeping earlier columns; each new column is bound to the worksheet.
		/// </summary>
		void ReadAutoFilterColumns(AutoFilterColumnCollection collection, Worksheet sheet) {
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				AutoFilterColumn item = ReadAutoFilterColumn(new AutoFilterColumn(sheet));
				collection.AddCore(item);
 			}
		}
		/// <summary>
		/// Overload for filters owned by the workbook rather than a sheet, as the pivot auto filter
		/// uses. The stream layout is identical; only the AutoFilterColumn constructor argument
		/// differs.
		/// </summary>
		void ReadAutoFilterColumns(AutoFilterColumnCollection collection, DocumentModel workbook) {
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				AutoFilterColumn item = ReadAutoFilterColumn(new AutoFilterColumn(workbook));
				collection.AddCore(item);
			}
		}
		/// <summary>
		/// Fills a column the caller has already bound to a sheet or workbook. It reads id, column
		/// id, info index, format index and the top-10 value as a double, then the custom filters
		/// and the filter criteria, in that order.
		/// </summary>
		AutoFilterColumn ReadAutoFilterColumn(AutoFilterColumn item) {
			RegisterHistoryTarget(reader.ReadInt32(), item);
			item.SetColumnIdCore(reader.ReadInt32());
			item.AssignInfoIndex(reader.ReadInt32());
			item.AssignFormatIndex(reader.ReadInt32());
			item.Top10FilterValue = reader.ReadDouble();
			ReadCustomFilters(item.CustomFilters);
			ReadFilterCriteria(item.FilterCriteria);
			return item;
		}
		void ReadCustomFilters(CustomFilterCollection collection) {
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			// The boolean is read before the count and is applied via SetCriterionAndCore to the
			// collection as a whole, not to each filter.
			collection.SetCriterionAndCore(reader.ReadBoolean());
			int customFilterCount = reader.ReadInt32();
			for (int i = 0; i < customFilterCount; i++) {
				CustomFilter filter = ReadCustomFilter();
				// Each filter's numeric value is updated against the workbook data context right
				// after its operator and string value are read, before it joins the collection.
				filter.UpdateNumericValue(model.DataContext, false);
				collection.Add(filter);
			}
		}
		CustomFilter ReadCustomFilter() {
			CustomFilter item = new CustomFilter();
			RegisterHistoryTarget(reader.ReadInt32(), item);
			// The operator is stored as a single byte and cast straight to
			// FilterComparisonOperator.
			item.FilterOperator = (FilterComparisonOperator)reader.ReadByte();
			item.Value = ReadUnicodeString();
			return item;
		}
		/// <summary>
		/// Layout: history id, blank-filter flag, calendar type byte, then two sub-collections,
		/// each with its own history id and count: first the string filter values, then the date
		/// groupings.
		/// </summary>
		void ReadFilterCriteria(FilterCriteria criteria) {
			RegisterHistoryTarget(reader.ReadInt32(), criteria);
			criteria.SetFilterByBlankCore(reader.ReadBoolean());
			criteria.CalendarType = (CalendarType)reader.ReadByte();
			RegisterHistoryTarget(reader.ReadInt32(), criteria.Filters);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				criteria.Filters.AddInternal(ReadUnicodeString());
			RegisterHistoryTarget(reader.ReadInt32(), criteria.DateGroupings);
			count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				// Criteria with no sheet belong to a workbook-level filter, so the grouping is
				// created against the workbook; otherwise it is created against the sheet.
				DateGrouping item = criteria.Sheet == null ? new DateGrouping(criteria.Workbook) : new DateGrouping(criteria.Sheet);
				RegisterHistoryTarget(reader.ReadInt32(), item);
				item.SetIndexInitial(reader.ReadInt32());
				criteria.DateGroupings.AddInternal(item);
			}
		}
		/// <summary>
		/// The sort range has no presence flag and is read unconditionally, using the sort state's
		/// own sheet. The conditions collection then gets its own history id before its count.
		/// </summary>
		void ReadSortState(SortState sortState) {
			RegisterHistoryTarget(reader.ReadInt32(), sortState);
			sortState.SetIndexInitial(reader.ReadInt32());
			Worksheet sheet = sortState.Sheet;
			sortState.SetSortRangeCore(ReadCellRange(sheet));
			RegisterHistoryTarget(reader.ReadInt32(), sortState.SortConditions);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				SortCondition sortCondition = ReadSortCondition(sheet);
				sortState.SortConditions.AddCore(sortCondition);
			}
		}
		SortCondition ReadSortCondition(Worksheet sheet) {
			// The id precedes the range in the stream, so it is read first. It is registered only
			// after the condition exists, because the constructor needs the range.
			int id = reader.ReadInt32();
			SortCondition item = new SortCondition(sheet, ReadCellRange(sheet));
			RegisterHistoryTarget(id, item);
			item.SetIndexInitial(reader.ReadInt32());
			return item;
		}
		#endregion
		#region Tables
		/// <summary>
		/// Layout: history id of the sheet's table collection, a table count, then each table as
		/// laid out by ReadTable.
		/// </summary>
		void ReadTables(Worksheet sheet) {
			TableCollection tables = sheet.Tables;
			RegisterHistoryTarget(reader.ReadInt32(), tables);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				Table table = ReadTable(sheet);
				tables.AddInternal(table);
			}
		}
		Table ReadTable(Worksheet sheet) {
			int id = reader.ReadInt32();
			// Constructor arguments are read left to right: two strings, the table range, then a
			// boolean. The table id follows this data, and the history id read above is registered
			// only once the table exists.
			Table table = new Table(sheet, ReadUnicodeString(), ReadUnicodeString(), ReadCellRange(sheet), reader.ReadBoolean());
			table.TableId = reader.ReadInt32();
			RegisterHistoryTarget(id, table);
			table.SetHasTotalsRowCore(reader.ReadBoolean());
			table.QueryTableContentId = reader.ReadInt32();
			table.AssignTableInfoIndex(reader.ReadInt32());
			table.AssignApplyFlagsIndex(reader.ReadInt32());
			// There are three slots of each kind, nine Int32 values in total: all three
			// differential indexes first, then all three cell format indexes, then all three
			// border format indexes.
			for (int i = 0; i < 3; i++)
				table.DifferentialFormatIndexes[i] = reader.ReadInt32();
			for (int i = 0; i < 3; i++)
				table.CellFormatIndexes[i] = reader.ReadInt32();
			for (int i = 0; i < 3; i++)
				table.BorderFormatIndexes[i] = reader.ReadInt32();
			// Columns come before the auto filter in the stream; swapping these two calls would
			// misread both.
			ReadTableColumns(table);
			ReadTableAutoFilter(table);
			return table;
		}
		/// <summary>
		/// The column list has no history id of its own in the stream; its count is followed
		/// directly by the columns.
		/// </summary>
		void ReadTableColumns(Table table) {
			TableColumnInfoCollection columns = table.Columns;
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				TableColumn item = ReadTableColumn(table);
				columns.Add(item);
			}
		}
		TableColumn ReadTableColumn(Table table) {
			TableColumn item = new TableColumn(table);
			RegisterHistoryTarget(reader.ReadInt32(), item);
			item.Id = reader.ReadInt32();
			item.SetNameCore(ReadUnicodeString());
			item.UniqueName = ReadUnicodeString();
			item.AssignApplyFlagsIndex(reader.ReadInt32());
			// Column slots are read in the opposite order to the table's: cell format indexes
			// first, then differential format indexes.
			for (int i = 0; i < 3; i++)
				item.CellFormatIndexes[i] = reader.ReadInt32();
			for (int i = 0; i < 3; i++)
				item.DifferentialFormatIndexes[i] = reader.ReadInt32();
			item.QueryTableFieldId = reader.ReadInt32();
			// The totals row function is one byte cast to TotalsRowFunctionType, followed by the
			// totals label string.
			item.SetTotalsRowFunctionCore((TotalsRowFunctionType)reader.ReadByte());
			item.SetTotalsRowLabelCore(ReadUnicodeString());
			// Each of the two formulas is optional: a boolean flag, and only when it is true a
			// history id for its provider and the stored bytes. The bytes are assigned as raw
			// BinaryFormula, without ReadExpressionBinary or a pushed context.
			bool hasColumnFormula = reader.ReadBoolean();
			if (hasColumnFormula) {
				RegisterHistoryTarget(reader.ReadInt32(), item.ColumnFormulaProvider);
				item.ColumnFormulaProvider.BinaryFormula = ReadByteArray();
			}
			bool rowFormulaHasData = reader.ReadBoolean();
			if (rowFormulaHasData) {
				RegisterHistoryTarget(reader.ReadInt32(), item.TotalsRowFormulaProvider);
				item.TotalsRowFormulaProvider.BinaryFormula = ReadByteArray();
			}
			ReadXmlColumnProperties(item);
			return item;
		}
		/// <summary>
		/// When the flag is false nothing more is read and XmlProperties is left as it was. When it
		/// is true, a new object is filled with a boolean, an Int32 map id and two strings.
		/// </summary>
		void ReadXmlColumnProperties(TableColumn column) {
			bool hasProperties = reader.ReadBoolean();
			if (hasProperties) {
				column.XmlProperties = new XmlColumnProperties();
				column.XmlProperties.Denormalized = reader.ReadBoolean();
				column.XmlProperties.MapId = reader.ReadInt32();
				column.XmlProperties.XmlDataType = ReadUnicodeString();
				column.XmlProperties.Xpath = ReadUnicodeString();
			}
		}
		/// <summary>
		/// Table filters share the sheet filter's layout, but the trailing allow-expand flag read
		/// by ReadAutoFilter is absent here.
		/// </summary>
		void ReadTableAutoFilter(Table table) {
			ReadAutoFilterBase(table.AutoFilter, table.Worksheet);
		}
		#endregion
		#region Custom cell inplace editors
		/// <summary>
		/// The editor list has no history id and is not cleared here. Each editor reads its id
		/// first, then the type byte and range for the constructor, the number format index, the
		/// visible-range flag and the expression type, and only then the expression.
		/// </summary>
		void ReadCustomCellInplaceEditors(Worksheet sheet) {
			WorkbookDataContext context = model.DataContext;
			CustomCellInplaceEditorCollection editors = sheet.CustomCellInplaceEditors;
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				int id = reader.ReadInt32();
				CustomCellInplaceEditorInfo editorInfo = new CustomCellInplaceEditorInfo((CustomCellInplaceEditorType)reader.ReadByte(), ReadCellRangeBase(sheet));
				editorInfo.NumberFormatIndex = reader.ReadInt32();
				editorInfo.UseOnlyVisibleDataRange = reader.ReadBoolean();
				editorInfo.ExpressionType = (CustomCellInplaceEditorExpressionType)reader.ReadByte();
				// The expression is read with the sheet and the range's top-left cell as the
				// current context; the finally block pops both even if the read fails.
				context.PushCurrentWorksheet(sheet);
				context.PushCurrentCell(editorInfo.Range.TopLeft);
				try {
					editorInfo.SetExpressionCore(ReadExpressionBinary(), model);
				}
				finally {
					context.PopCurrentCell();
					context.PopCurrentWorksheet();
				}
				// The id read at the top of the loop is registered only after the expression is
				// set. Editors are added to InnerList directly rather than through a collection
				// method.
				RegisterHistoryTarget(id, editorInfo);
				editors.InnerList.Add(editorInfo);
			}
		}
		#endregion
		#region Sparklines
		/// <summary>
		/// The collection is cleared first, so afterwards the sheet holds exactly the groups in the
		/// stream.
		/// </summary>
		void ReadSparklineGroups(Worksheet sheet) {
			SparklineGroupCollection groups = sheet.SparklineGroups;
			RegisterHistoryTarget(reader.ReadInt32(), groups);
			groups.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				SparklineGroup group = ReadSparklineGroup(sheet);
				groups.AddInternal(group);
			}
		}
		/// <summary>
		/// Layout: history id, index, eight color indexes, the group expression, then the
		/// sparklines. Only the worksheet is pushed for the group expression, with no current cell,
		/// unlike the per-sparkline expressions.
		/// </summary>
		SparklineGroup ReadSparklineGroup(Worksheet sheet) {
			SparklineGroup item = new SparklineGroup(sheet);
			RegisterHistoryTarget(reader.ReadInt32(), item);
			item.SetIndexInitial(reader.ReadInt32());
			ReadSparklineColorIndexes(item);
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(sheet);
			try {
				item.SetExpressionCore(ReadExpressionBinary());
			}
			finally {
				context.PopCurrentWorksheet();
			}
			ReadSparklineCollection(item.Sparklines);
			return item;
		}
		void ReadSparklineColorIndexes(SparklineGroup sparklineGroup) {
			// Exactly eight Int32 slots, indexes 0 through 7, with no count stored in the stream.
			for (int i = 0; i < 8; i++)
				sparklineGroup.ColorIndexes[i] = reader.ReadInt32();
		}
		void ReadSparklineCollection(SparklineCollection collection) {
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				// Each sparkline is built against the collection's Sheet rather than a sheet
				// passed in.
				ModelSparkline item = ReadSparkline(collection.Sheet);
				collection.AddInternal(item);
			}
		}
		ModelSparkline ReadSparkline(Worksheet sheet) {
			ModelSparkline item = new ModelSparkline(sheet);
			RegisterHistoryTarget(reader.ReadInt32(), item);
			// CellPosition.Read consumes the position from the same reader. That position is then
			// pushed as the current cell, so each sparkline's expression is read with its own cell
			// as current.
			item.SetPositionCore(CellPosition.Read(reader));
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(sheet);
			context.PushCurrentCell(item.Position);
			try {
				item.SetExpressionCore(ReadExpressionBinary());
			} finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
			return item;
		}
		#endregion
		#region Scenarios
		/// <summary>
		/// Clears the sheet's scenarios, then reads the collection-level range, selected index and
		/// show index before the count and the scenarios themselves.
		/// </summary>
		void ReadScenarios(Worksheet sheet) {
			ScenarioCollection collection = sheet.Scenarios;
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			collection.ClearCore();
			collection.SetRangeCore(ReadCellRangeBase(sheet));
			collection.SetSelectedIndexCore(reader.ReadInt32());
			collection.SetShowIndexCore(reader.ReadInt32());
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				Scenario scenario = ReadScenario();
				collection.AddInternal(scenario);
			}
		}
		Scenario ReadScenario() {
			int id = reader.ReadInt32();
			// The scenario is built from the workbook model and a name string read after the id.
			// The id is registered once the scenario exists; user, comment, hidden and locked
			// values and the input cells follow.
			Scenario item = new Scenario(model, ReadUnicodeString());
			RegisterHistoryTarget(id, item);
			item.SetUserCore(ReadUnicodeString());
			item.SetCommentCore(ReadUnicodeString());
			item.SetHiddenCore(reader.ReadBoolean());
			item.SetLockedCore(reader.ReadBoolean());
			ReadInputCells(item.InputCells);
			return item;
		}
		/// <summary>
		/// Cleared before refilling, so a count of 0 leaves the scenario with no input cells.
		/// </summary>
		void ReadInputCells(InputCellCollection collection) {
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				InputCell inputCell = ReadInputCell();
				collection.AddInternal(inputCell);
			}
		}
		InputCell ReadInputCell() {
			int index = reader.ReadInt32();
			// The history id precedes the position; CellPosition.Read takes the position straight
			// from the reader before the default value, number format, deleted and undone values.
			InputCell item = new InputCell(model, CellPosition.Read(reader));
			RegisterHistoryTarget(index, item);
			item.SetDefaultValueCore(ReadUnicodeString());
			item.SetNumberFormatIndexCore(reader.ReadInt32());
			item.SetDeletedCore(reader.ReadBoolean());
			item.SetUndoneCore(reader.ReadBoolean());
			return item;
		}
		#endregion
		#region Pivot Tables
		/// <summary>
		/// Layout: history id of the sheet's pivot collection, a count, then each table appended
		/// with AddCore.
		/// </summary>
		void ReadPivotTables(Worksheet sheet) {
			PivotTableCollection collection = sheet.PivotTables;
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotTable item = ReadPivotTable(sheet);
				collection.AddCore(item);
			}
		}
		PivotTable ReadPivotTable(Worksheet sheet) {
			int id = reader.ReadInt32();
			string name = ReadUnicodeString();
			// The cache is taken by index from importedPivotCaches, so the caches must already be
			// imported by the time pivot tables are read.
			int pivotCacheIndex = reader.ReadInt32();
			PivotCache pivotCache = importedPivotCaches[pivotCacheIndex];
			// The location is read between the cache index and construction because PivotTable
			// takes it as a constructor argument.
			PivotTableLocation location = ReadPivotTableLocation(sheet);
			PivotTable item = new PivotTable(model, name, location, pivotCache);
			RegisterHistoryTarget(id, item);
			item.SetIndexInitial(reader.ReadInt32());
			// Sub-parts follow in a fixed order: filters, fields, page fields, column field
			// indices, row field indices, data fields, then formats, conditional formats and chart
			// formats. After those come hierarchies, row and column hierarchy usage, calculation
			// info, style info and UI settings.
			ReadPivotFilterCollection(item.Filters);
			ReadPivotFields(item.Fields, item);
			ReadPivotPageFields(item.PageFields, item);
			// Column and row field indices use the same reader, so only their order in the stream
			// tells them apart.
			ReadPivotTableColumnRowFieldIndices(item.ColumnFields);
			ReadPivotTableColumnRowFieldIndices(item.RowFields);
			ReadPivotDataFields(item.DataFields, item);
			ReadPivotFormats(item.Formats, sheet);
			ReadPivotConditionalFormats(item.ConditionalFormats, sheet);
			ReadPivotChartFormats(item.ChartFormats, sheet);
			ReadPivotHierarchies(item.Hierarchies);
			ReadHierarchiesUsage(item.RowHierarchiesUsage);
			ReadHierarchiesUsage(item.ColHierarchiesUsage);
			ReadPivotCalculationInfo(item.CalculationInfo);
			ReadPivotTableStyleInfo(item.StyleInfo);
			ReadPivotUISettings(item.UISettings);
			// Twelve strings close the record, one per setter in this exact order; a missing or
			// extra read here shifts every later value.
			item.SetDataCaptionCore(ReadUnicodeString());
			item.SetColHeaderCaptionCore(ReadUnicodeString());
			item.SetErrorCaptionCore(ReadUnicodeString());
			item.SetGrandTotalCaptionCore(ReadUnicodeString());
			item.SetMissingCaptionCore(ReadUnicodeString());
			item.SetPageStyleCore(ReadUnicodeString());
			item.SetPivotTableStyleCore(ReadUnicodeString());
			item.SetRowHeaderCaptionCore(ReadUnicodeString());
			item.SetTagCore(ReadUnicodeString());
			item.SetVacatedStyleCore(ReadUnicodeString());
			item.SetAltTextCore(ReadUnicodeString());
			item.SetAltTextSummaryCore(ReadUnicodeString());
			return item;			
		}
		/// <summary>
		/// The main range is read once and used twice: for the constructor and again as the first
		/// argument of SetRange. Two more ranges follow in argument order, then five Int32 values
		/// for header, data row, data column and page counts.
		/// </summary>
		PivotTableLocation ReadPivotTableLocation(Worksheet sheet) {
			int id = reader.ReadInt32();
			CellRange location = ReadCellRange(sheet);
			PivotTableLocation item = new PivotTableLocation(location);
			RegisterHistoryTarget(id, item);
			item.SetRange(location, ReadCellRangeBase(sheet), ReadCellRangeBase(sheet));
			item.SetFirstHeaderRowCore(reader.ReadInt32());
			item.SetFirstDataRowCore(reader.ReadInt32());
			item.SetFirstDataColumnCore(reader.ReadInt32());
			item.SetRowPageCountCore(reader.ReadInt32());
			item.SetColumnPageCountCore(reader.ReadInt32());
			return item;
		}
		/// <summary>
		/// Layout: history id, count, then each filter appended with AddCore; the collection is not
		/// cleared first.
		/// </summary>
		void ReadPivotFilterCollection(PivotFilterCollection filters) {
			RegisterHistoryTarget(reader.ReadInt32(), filters);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				PivotFilter item = ReadPivotFilter();
				filters.AddCore(item);
			}
		}
		/// <summary>
		/// After the history id: three nullable ints, three Int32 values, four strings, a filter
		/// type byte, then the filter's own auto filter.
		/// </summary>
		PivotFilter ReadPivotFilter() {
			PivotFilter item = new PivotFilter(model);
			RegisterHistoryTarget(reader.ReadInt32(), item);
			item.SetMeasureFieldIndexCore(ReadNullableInt());
			item.SetMeasureIndexCore(ReadNullableInt());
			item.SetMemberPropertyFieldIdCore(ReadNullableInt());
			item.SetFieldIndexCore(reader.ReadInt32());
			item.SetPivotFilterIdCore(reader.ReadInt32());
			item.SetEvalOrderCore(reader.ReadInt32());
			item.SetDescriptionCore(ReadUnicodeString());
			item.SetNameCore(ReadUnicodeString());
			item.SetLabelPivotCore(ReadUnicodeString());
			item.SetLabelPivotFilterCore(ReadUnicodeString());
			item.SetFilterTypeCore(reader.ReadByte());
			ReadPivotAutoFilter(item.AutoFilter, model);
			return item;
		}
		/// <summary>
		/// Pivot auto filters carry no range in the stream, so the range is reset to null. Their
		/// columns are bound to the workbook through the DocumentModel overload of
		/// ReadAutoFilterColumns.
		/// </summary>
		void ReadPivotAutoFilter(PivotAutoFilter filter, DocumentModel workbook) {
			RegisterHistoryTarget(reader.ReadInt32(), filter);
			filter.SetRangeCore(null);
			filter.SetUseWholeDayCore(ReadNullableBool());
			ReadAutoFilterColumns(filter.FilterColumns, workbook);
		}
		void ReadPivotFields(PivotFieldCollection fields, PivotTable table) {
			RegisterHistoryTarget(reader.ReadInt32(), fields);
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				PivotField item = ReadPivotField(table);
				fields.AddCore(item);
			}
		}
		/// <summary>
		/// Order after the history id: index, items, the sort area read against the table's
		/// worksheet, then the name, subtotal caption and unique member property strings.
		/// </summary>
		PivotField ReadPivotField(PivotTable table) {
			PivotField item = new PivotField(table);
			RegisterHistoryTarget(reader.ReadInt32(), item);
			item.SetIndexInitial(reader.ReadInt32());
			ReadPivotItems(item.Items, table);
			ReadPivotArea(item.SortArea, table.Worksheet);
			item.SetNameCore(ReadUnicodeString());
			item.SetSubtotalCaptionCore(ReadUnicodeString());
			item.SetUniqueMemberPropertyCore(ReadUnicodeString());
			return item;
		}
		void ReadPivotItems(PivotItemCollection items, PivotTable table) {
			RegisterHistoryTarget(reader.ReadInt32(), items);
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				PivotItem item = ReadPivotItem(table);
				items.AddCore(item);
			}
		}
		PivotItem ReadPivotItem(PivotTable table) {
			PivotItem item = new PivotItem(table);
			RegisterHistoryTarget(reader.ReadInt32(), item);
			// PackedValues is a single UInt32 stored as-is, read before the item index and the
			// user caption.
			item.PackedValues = reader.ReadUInt32();
			item.SetItemIndexCore(reader.ReadInt32());
			item.SetItemUserCaptionCore(ReadUnicodeString());
			return item;
		}
		/// <summary>
		/// Same pattern as the other pivot collections: history id, count, then each page field
		/// read with the owning table and appended with AddCore.
		/// </summary>
		void ReadPivotPageFields(PivotPageFieldCollection pageFields, PivotTable table) {
			RegisterHistoryTarget(reader.ReadInt32(), pageFields);
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				PivotPageField item = ReadPivotPageField(table);
				pageFields.AddCore(item);
			}
		}
		#endregion
    }
}
