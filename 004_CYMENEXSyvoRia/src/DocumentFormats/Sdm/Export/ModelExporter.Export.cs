/*
 * Serializes a worksheet's data validations, ignored errors, conditional formats, auto filters and
 * sort states, tables, custom in-place editors, sparklines, scenarios and pivot tables into the
 * binary stream held in writer. Most writers emit the object's persistent id first, then a count
 * and then each element in index order. A reader must consume the fields in exactly this order.
 * Writers that encode formulas push the worksheet (and usually an anchor cell) onto
 * model.DataContext before calling WriteExpressionBinary. They pop in a finally block in reverse
 * order, so the context stack stays balanced even if encoding throws. Kind-tagged objects write
 * their enum as a short first, and a switch then appends the fields for that kind.
 */
using System;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model.NumberConverters;
using CYMENEX.Office.DrawingML;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
	public partial class ModelExporter : IChainPrecedentVisitor, IHistoryWriter, IDrawingObjectVisitor, ISeriesVisitor, IChartViewVisitor, IDataReferenceVisitor, IChartTextVisitor, IAxisVisitor, IDrawingEffectVisitor, IColorTransformVisitor, IDrawingFillVisitor, IDrawingText3DVisitor, IDrawingTextAutoFitVisitor, IDrawingBulletVisitor, IDrawingTextRunVisitor, IPathInstructionWalker, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor {
		/// <summary>
		/// The count goes out before the items so a reader knows how many validation records
		/// follow; zero validations leaves just the id and a zero count.
		/// </summary>
		void WriteDataValidations(Worksheet sheet) {
			DataValidationCollection dataValidations = sheet.DataValidations;
			WritePersistentId(dataValidations);
			int count = dataValidations.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				DataValidation dataValidation = dataValidations[i];
				WriteDataValidation(dataValidation);
			}
		}
		/// <summary>
		/// The id, range and index come first, then both formulas. The formulas are encoded with
		/// the validation's sheet, relative-to-current-cell mode set to true, and the range's
		/// top-left cell as current cell. For a validation on B2:D5, both expressions are written
		/// as if evaluated at B2.
		/// </summary>
		void WriteDataValidation(DataValidation item) {
			WritePersistentId(item);
			WriteCellRangeBase(item.CellRange);
			writer.Write(item.Index);
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(item.Sheet);
			context.PushRelativeToCurrentCell(true);
			context.PushCurrentCell(item.CellRange.TopLeft);
			try {
				WriteExpressionBinary(item.Expression1);
				WriteExpressionBinary(item.Expression2);
			}
			finally {
				// Pops mirror the three pushes in reverse, so the shared data context returns to
				// its prior state whether or not encoding succeeded.
				context.PopCurrentCell();
				context.PopRelativeToCurrentCell();
				context.PopCurrentWorksheet();
			}
		}
		/// <summary>
		/// This follows the same id, count and items layout as data validations; each ignored error
		/// carries only an id, a range and an index.
		/// </summary>
		void WriteIgnoredErrors(Worksheet sheet) {
			IgnoredErrorCollection ignoredErrors = sheet.IgnoredErrors;
			WritePersistentId(ignoredErrors);
			int count = ignoredErrors.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				IgnoredError ignoredError = ignoredErrors[i];
				WriteIgnoredError(ignoredError);
			}
		}
		void WriteIgnoredError(IgnoredError item) {
			WritePersistentId(item);
			WriteCellRangeBase(item.Range);
			writer.Write(item.Index);
		}
		void WriteConditionalFormattings(Worksheet sheet) {
			ConditionalFormattingCollection conditionalFormattings = sheet.ConditionalFormattings;
			WritePersistentId(conditionalFormattings);
			int count = conditionalFormattings.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ConditionalFormatting conditionalFormatting = conditionalFormattings[i];
				WriteConditionalFormatting(conditionalFormatting);
			}
		}
		/// <summary>
		/// Every kind first writes the common fields: id, range, type as a short, priority,
		/// formatting index and differential format index. The switch then appends kind-specific
		/// data. A type without a case appends nothing, so the reader must branch on the same
		/// short.
		/// </summary>
		void WriteConditionalFormatting(ConditionalFormatting item) {
			WritePersistentId(item);
			WriteCellRangeBase(item.CellRange);
			ConditionalFormattingType formatType = item.Type;
			writer.Write((short)formatType);
			writer.Write(item.Priority);
			writer.Write(item.ConditionalFormattingIndex);
			writer.Write(item.DifferentialFormatIndex);
			switch (formatType) {
				case ConditionalFormattingType.ColorScale:
					// The "as" cast passes the item on as the subclass that matches the type tag.
					WriteColorScaleCF(item as ColorScaleConditionalFormatting);
					break;
				case ConditionalFormattingType.DataBar:
					WriteDataBarCF(item as DataBarConditionalFormatting);
					break;
				case ConditionalFormattingType.IconSet:
					WriteIconSetCF(item as IconSetConditionalFormatting);
					break;
				case ConditionalFormattingType.Formula:
					WriteFormulaCF(item as FormulaConditionalFormatting);
					break;
			}
		}
		/// <summary>
		/// Always six ints, each a value index followed by its color index, for the low, middle and
		/// high points.
		/// </summary>
		void WriteColorScaleCF(ColorScaleConditionalFormatting item) {
			writer.Write(item.LowPointValueIndex);
			writer.Write(item.LowPointColorIndex);
			writer.Write(item.MiddlePointValueIndex);
			writer.Write(item.MiddlePointColorIndex);
			writer.Write(item.HighPointValueIndex);
			writer.Write(item.HighPointColorIndex);
		}
		/// <summary>
		/// Always seven ints: five color indexes, then the low and high bound indexes.
		/// </summary>
		void WriteDataBarCF(DataBarConditionalFormatting item) {
			writer.Write(item.AxisColorIndex);
			writer.Write(item.BorderColorIndex);
			writer.Write(item.NegativeValueBorderColorIndex);
			writer.Write(item.NegativeValueColorIndex);
			writer.Write(item.ColorIndex);
			writer.Write(item.LowBoundIndex);
			writer.Write(item.HighBoundIndex);
		}
		/// <summary>
		/// ExpectedPointsNumber sets how many point indexes follow. For example, 3 writes the count
		/// 3 and then the indexes for points 0, 1 and 2.
		/// </summary>
		void WriteIconSetCF(IconSetConditionalFormatting item) {
			int count = item.ExpectedPointsNumber;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				writer.Write(item.GetPointValueIndex(i));
		}
		/// <summary>
		/// The rule type is written as a short before its branch. Several rule types can share one
		/// writer when they share a layout, such as the four text rules and the six special rules.
		/// </summary>
		void WriteFormulaCF(FormulaConditionalFormatting item) {
			ConditionalFormattingRuleType ruleType = item.RuleType;
			writer.Write((short)ruleType);
			switch (ruleType) {
				case ConditionalFormattingRuleType.AboveOrBelowAverage:
					WriteAverageFormulaCF(item as AverageFormulaConditionalFormatting);
					break;
				case ConditionalFormattingRuleType.BeginsWithText:
				case ConditionalFormattingRuleType.ContainsText:
				case ConditionalFormattingRuleType.EndsWithText:
				case ConditionalFormattingRuleType.NotContainsText:
					WriteTextFormulaCF(item as TextFormulaConditionalFormatting);
					break;
				case ConditionalFormattingRuleType.CellIsBlank:
				case ConditionalFormattingRuleType.ContainsErrors:
				case ConditionalFormattingRuleType.DuplicateValues:
				case ConditionalFormattingRuleType.CellIsNotBlank:
				case ConditionalFormattingRuleType.NotContainsErrors:
				case ConditionalFormattingRuleType.UniqueValue:
					WriteSpecialFormulaCF(item as SpecialFormulaConditionalFormatting);
					break;
				case ConditionalFormattingRuleType.InsideDatePeriod:
					WriteTimePeriodCF(item as TimePeriodFormulaConditionalFormatting);
					break;
				case ConditionalFormattingRuleType.TopOrBottomValue:
					WriteTop10CF(item as RankFormulaConditionalFormatting);
					break;
				case ConditionalFormattingRuleType.CompareWithFormulaResult:
				case ConditionalFormattingRuleType.ExpressionIsTrue:
					// Both writers are called, but each returns at once on null, so only the one
					// whose cast succeeded writes. Its leading bool (true for expression, false
					// for range) tells the reader which layout follows.
					WriteExpressionCF(item as ExpressionFormulaConditionalFormatting);
					WriteRangeFormulaCF(item as RangeFormulaConditionalFormatting);
					break;
			}
		}
		/// <summary>
		/// Writes the condition as a short, then the StdDev value, with no formula.
		/// </summary>
		void WriteAverageFormulaCF(AverageFormulaConditionalFormatting item) {
			writer.Write((short)item.Condition);
			writer.Write(item.StdDev);
		}
		/// <summary>
		/// Writes the condition, then the value expression. The anchor comes from
		/// FormulaConditionalFormattingFactory.GetCellRangeAnchor, not the range's top-left.
		/// Relative-to-current-cell mode is not pushed here, unlike data validations.
		/// </summary>
		void WriteTextFormulaCF(TextFormulaConditionalFormatting item) {
			writer.Write((short)item.Condition);
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(item.Sheet);
			context.PushCurrentCell(FormulaConditionalFormattingFactory.GetCellRangeAnchor(item.CellRange));
			try {
				WriteExpressionBinary(item.ValueExpression);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
		}
		void WriteSpecialFormulaCF(SpecialFormulaConditionalFormatting item) {
			writer.Write((short)item.Condition);
		}
		/// <summary>
		/// Only the time period enum is stored, as a short.
		/// </summary>
		void WriteTimePeriodCF(TimePeriodFormulaConditionalFormatting item) {
			writer.Write((short)item.TimePeriod);
		}
		/// <summary>
		/// Writes the condition short, then the rank value.
		/// </summary>
		void WriteTop10CF(RankFormulaConditionalFormatting item) {
			writer.Write((short)item.Condition);
			writer.Write(item.Rank);
		}
		/// <summary>
		/// Returns without writing anything when the cast to ExpressionFormulaConditionalFormatting
		/// failed. Otherwise it writes the flag true, then the condition and one anchored
		/// expression.
		/// </summary>
		void WriteExpressionCF(ExpressionFormulaConditionalFormatting item) {
			if (item == null)
				return;
			writer.Write(true);
			writer.Write((short)item.Condition);
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(item.Sheet);
			context.PushCurrentCell(FormulaConditionalFormattingFactory.GetCellRangeAnchor(item.CellRange));
			try {
				WriteExpressionBinary(item.ValueExpression);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
		}
		/// <summary>
		/// Writes the flag false, then the condition and two expressions in order, both anchored at
		/// the same cell from GetCellRangeAnchor.
		/// </summary>
		void WriteRangeFormulaCF(RangeFormulaConditionalFormatting item) {
			if (item == null)
				return;
			writer.Write(false);
			writer.Write((short)item.Condition);
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(item.Sheet);
			context.PushCurrentCell(FormulaConditionalFormattingFactory.GetCellRangeAnchor(item.CellRange));
			try {
				WriteExpressionBinary(item.ValueExpression);
				WriteExpressionBinary(item.Value2Expression);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
		}
		/// <summary>
		/// The base fields come first. AllowExpand follows only for an enabled filter, so a reader
		/// must check the Enabled bool before reading it.
		/// </summary>
		void WriteAutoFilter(Worksheet sheet) {
			SheetAutoFilter autoFilter = sheet.AutoFilter;
			WriteAutoFilterBase(autoFilter);
			if (autoFilter.Enabled)
				writer.Write(autoFilter.AllowExpand);
		}
		/// <summary>
		/// The range is written only when the filter is enabled. Filter columns and sort state are
		/// always written, even for a disabled filter.
		/// </summary>
		void WriteAutoFilterBase(AutoFilterBase autoFilter) {
			WritePersistentId(autoFilter);
			writer.Write(autoFilter.Enabled);
			if (autoFilter.Enabled) {
				WriteCellRange(autoFilter.Range);
			}
			WriteAutoFilterColumns(autoFilter.FilterColumns);
			WriteSortState(autoFilter.SortState);
		}
		void WriteAutoFilterColumns(AutoFilterColumnCollection collection) {
			WritePersistentId(collection);
			int columnCount = collection.Count;
			writer.Write(columnCount);
			for (int i = 0; i < columnCount; i++)
				WriteAutoFilterColumn(collection[i]);
		}
		/// <summary>
		/// Writes the column id and the info, format and top-10 indexes, then the custom filters
		/// and the value criteria.
		/// </summary>
		void WriteAutoFilterColumn(AutoFilterColumn item) {
			WritePersistentId(item);
			writer.Write(item.ColumnId);
			writer.Write(item.InfoIndex);
			writer.Write(item.FormatIndex);
			writer.Write(item.Top10FilterValue);
			WriteCustomFilters(item.CustomFilters);
			WriteFilterCriteria(item.FilterCriteria);
		}
		/// <summary>
		/// CriterionAnd is written before the count, which differs from the id-then-count order of
		/// the other collections.
		/// </summary>
		void WriteCustomFilters(CustomFilterCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(collection.CriterionAnd);
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				CustomFilter item = collection[i];
				WriteCustomFilter(item);
			}
		}
		void WriteCustomFilter(CustomFilter item) {
			WritePersistentId(item);
			writer.Write((byte)item.FilterOperator);
			WriteUnicodeString(item.Value);
		}
		/// <summary>
		/// Writes the blank flag and calendar type as a byte. Then come the filter strings (id,
		/// count, strings) and the date groupings (id, count, then an id and index for each
		/// grouping).
		/// </summary>
		void WriteFilterCriteria(FilterCriteria criteria) {
			WritePersistentId(criteria);
			writer.Write(criteria.FilterByBlank);
			writer.Write((byte)criteria.CalendarType);
			WritePersistentId(criteria.Filters);
			int count = criteria.Filters.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WriteUnicodeString(criteria.Filters[i]);
			WritePersistentId(criteria.DateGroupings);
			count = criteria.DateGroupings.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				WritePersistentId(criteria.DateGroupings[i]);
				writer.Write(criteria.DateGroupings[i].Index);
			}
		}
		/// <summary>
		/// The sort range is written whatever the filter's Enabled state, unlike the filter range.
		/// Each sort condition stores an id, a reference range and an index.
		/// </summary>
		void WriteSortState(SortState sortState) {
			WritePersistentId(sortState);
			writer.Write(sortState.Index);
			WriteCellRange(sortState.SortRange);
			WritePersistentId(sortState.SortConditions);
			int count = sortState.SortConditions.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				SortCondition condition = sortState.SortConditions[i];
				WriteSortCondition(condition);
			}
		}
		void WriteSortCondition(SortCondition item) {
			WritePersistentId(item);
			WriteCellRange(item.SortReference);
			writer.Write(item.Index);
		}
		void WriteTables(Worksheet sheet) {
			TableCollection tables = sheet.Tables;
			WritePersistentId(tables);
			int count = tables.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				Table table = tables[i];
				WriteTable(table);
			}
		}
		/// <summary>
		/// The original name precedes the current name. Each of the three format-index arrays
		/// contributes exactly three ints in the order differential, cell, border, so each array
		/// needs at least three entries. Columns and the table's own auto filter follow.
		/// </summary>
		void WriteTable(Table item) {
			WritePersistentId(item);
			WriteUnicodeString(item.OriginalName);
			WriteUnicodeString(item.Name);
			WriteCellRange(item.Range);
			writer.Write(item.HasHeadersRow);
			writer.Write(item.TableId);
			writer.Write(item.HasTotalsRow);
			writer.Write(item.QueryTableContentId);
			writer.Write(item.TableInfoIndex);
			writer.Write(item.ApplyFlagsIndex);
			for (int i = 0; i < 3; i++)
				writer.Write(item.DifferentialFormatIndexes[i]);
			for (int i = 0; i < 3; i++)
				writer.Write(item.CellFormatIndexes[i]);
			for (int i = 0; i < 3; i++)
				writer.Write(item.BorderFormatIndexes[i]);
			WriteTableColumns(item);
			WriteTableAutoFilter(item);
		}
		/// <summary>
		/// No persistent id is written for the column collection, only the count and the columns.
		/// </summary>
		void WriteTableColumns(Table table) {
			TableColumnInfoCollection collection = table.Columns;
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				TableColumn item = collection[i];
				WriteTableColumn(item);
			}
		}
		/// <summary>
		/// The cell format indexes precede the differential ones here, the reverse of WriteTable.
		/// Each optional formula is a bool flag, followed only when true by the provider id and its
		/// binary formula bytes.
		/// </summary>
		void WriteTableColumn(TableColumn item) {
			WritePersistentId(item);
			writer.Write(item.Id);
			WriteUnicodeString(item.Name);
			WriteUnicodeString(item.UniqueName);
			writer.Write(item.ApplyFlagsIndex);
			for (int i = 0; i < 3; i++)
				writer.Write(item.CellFormatIndexes[i]);
			for (int i = 0; i < 3; i++)
				writer.Write(item.DifferentialFormatIndexes[i]);
			writer.Write(item.QueryTableFieldId);
			writer.Write((byte)item.TotalsRowFunction);
			WriteUnicodeString(item.TotalsRowLabel);
			// The same local is reused for both formula flags; each flag is written before its
			// data so the reader can skip absent formulas.
			bool exportFormula = item.HasColumnFormula;
			writer.Write(exportFormula);
			if (exportFormula) {
				WritePersistentId(item.ColumnFormulaProvider);
				WriteByteArray(item.ColumnFormulaProvider.BinaryFormula);
			}
			exportFormula = item.HasTotalsRowFormula;
			writer.Write(exportFormula);
			if (exportFormula) {
				WritePersistentId(item.TotalsRowFormulaProvider);
				WriteByteArray(item.TotalsRowFormulaProvider.BinaryFormula);
			}
			WriteXmlColumnProperties(item);
		}
		/// <summary>
		/// A null XmlProperties writes only false. Otherwise true is followed by the denormalized
		/// flag, the map id, the data type and the XPath.
		/// </summary>
		void WriteXmlColumnProperties(TableColumn column) {
			XmlColumnProperties info = column.XmlProperties;
			if (info == null)
				writer.Write(false);
			else {
				writer.Write(true);
				writer.Write(info.Denormalized);
				writer.Write(info.MapId);
				WriteUnicodeString(info.XmlDataType);
				WriteUnicodeString(info.Xpath);
			}
		}
		/// <summary>
		/// The table's filter uses the same base layout as a sheet filter but without the trailing
		/// AllowExpand.
		/// </summary>
		void WriteTableAutoFilter(Table table) {
			WriteAutoFilterBase(table.AutoFilter);
		}
		/// <summary>
		/// The collection gets no persistent id. Each editor writes its id, type byte, range,
		/// format index, visible-range flag and expression type byte. Its expression is then
		/// anchored at the range's top-left. The push and pop happen inside the loop, so each
		/// item's context is removed before the next is pushed.
		/// </summary>
		void WriteCustomCellInplaceEditors(Worksheet sheet) {
			WorkbookDataContext context = model.DataContext;
			CustomCellInplaceEditorCollection infos = sheet.CustomCellInplaceEditors;
			int count = infos.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				CustomCellInplaceEditorInfo item = infos[i];
				WritePersistentId(item);
				writer.Write((byte)item.Type);
				WriteCellRangeBase(item.Range);
				writer.Write(item.NumberFormatIndex);
				writer.Write(item.UseOnlyVisibleDataRange);
				writer.Write((byte)item.ExpressionType);
				context.PushCurrentWorksheet(sheet);
				context.PushCurrentCell(item.Range.TopLeft);
				try {
					WriteExpressionBinary(item.Expression);
				}
				finally {
					context.PopCurrentCell();
					context.PopCurrentWorksheet();
				}
			}
		}
		void WriteSparklineGroups(Worksheet sheet) {
			SparklineGroupCollection groups = sheet.SparklineGroups;
			WritePersistentId(groups);
			int count = groups.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				SparklineGroup group = groups[i];
				WriteSparklineGroup(group);
			}
		}
		/// <summary>
		/// Only the worksheet is pushed, with no current cell, so the group expression has no cell
		/// anchor. The color indexes are written before the expression, and the individual
		/// sparklines follow it.
		/// </summary>
		void WriteSparklineGroup(SparklineGroup item) {
			WritePersistentId(item);
			writer.Write(item.Index);
			WriteSparklineColorIndexes(item);
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(item.Sheet);
			try {
				WriteExpressionBinary(item.Expression);
			}
			finally {
				context.PopCurrentWorksheet();
			}
			WriteSparklineCollection(item.Sparklines);
		}
		/// <summary>
		/// Exactly eight color indexes are written, so ColorIndexes must hold at least eight
		/// entries.
		/// </summary>
		void WriteSparklineColorIndexes(SparklineGroup sparklineGroup) {
			for (int paletteColorIndex = 0; paletteColorIndex < 8; paletteColorIndex++)
				writer.Write(sparklineGroup.ColorIndexes[paletteColorIndex]);
		}
		void WriteSparklineCollection(SparklineCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				ModelSparkline item = collection[i];
				WriteSparkline(item);
			}
		}
		/// <summary>
		/// The position serializes itself into the writer and then serves as the current cell for
		/// encoding the sparkline's expression.
		/// </summary>
		void WriteSparkline(ModelSparkline item) {
			WritePersistentId(item);
			item.Position.Write(writer);
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(item.Sheet);
			context.PushCurrentCell(item.Position);
			try {
				WriteExpressionBinary(item.Expression);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
		}
		/// <summary>
		/// The scenario range and the selected and shown indexes are written before the scenario
		/// count.
		/// </summary>
		void WriteScenarios(Worksheet sheet) {
			ScenarioCollection scenarios = sheet.Scenarios;
			WritePersistentId(scenarios);
			WriteCellRangeBase(scenarios.CellRange);
			writer.Write(scenarios.SelectedIndex);
			writer.Write(scenarios.ShowIndex);
			int count = scenarios.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				Scenario scenario = scenarios[i];
				WriteScenario(scenario);
			}
		}
		/// <summary>
		/// Writes the name, user and comment strings, then the hidden and locked flags, then the
		/// input cells.
		/// </summary>
		void WriteScenario(Scenario item) {
			WritePersistentId(item);
			WriteUnicodeString(item.Name);
			WriteUnicodeString(item.User);
			WriteUnicodeString(item.Comment);
			writer.Write(item.Hidden);
			writer.Write(item.Locked);
			WriteInputCells(item.InputCells);
		}
		void WriteInputCells(InputCellCollection collection) {
			WritePersistentId(collection);
			int count = collection.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++) {
				InputCell item = collection[i];
				WriteInputCell(item);
			}
		}
		/// <summary>
		/// The cell reference writes itself, followed by the default value, the number format index
		/// and the deleted and undone flags.
		/// </summary>
		void WriteInputCell(InputCell item) {
			WritePersistentId(item);
			item.Reference.Write(writer);
			WriteUnicodeString(item.DefaultValue);
			writer.Write(item.NumberFormatIndex);
			writer.Write(item.Deleted);
			writer.Write(item.Undone);
		}
		void WritePivotTables(Worksheet sheet) {
			PivotTableCollection tables = sheet.PivotTables;
			WritePersistentId(tables);
			int count = tables.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotTable(tables[i]);
		}
		/// <summary>
		/// Instead of the cache itself, this writes the value stored for table.Cache in
		/// exportedPivotCaches, so the cache must be registered there before any pivot table is
		/// written. Column fields precede row fields. Twelve caption and style strings close the
		/// record.
		/// </summary>
		void WritePivotTable(PivotTable table) {
			WritePersistentId(table);
			WriteUnicodeString(table.Name);
			writer.Write(exportedPivotCaches[table.Cache]);
			WritePivotTableLocation(table.Location);
			writer.Write(table.Index);
			WritePivotFilterCollection(table.Filters);
			WritePivotFields(table.Fields);
			WritePivotPageFields(table.PageFields);
			WritePivotTableColumnRowFieldIndices(table.ColumnFields);
			WritePivotTableColumnRowFieldIndices(table.RowFields);
			WritePivotDataFields(table.DataFields);
			WritePivotFormats(table.Formats);
			WritePivotConditionalFormats(table.ConditionalFormats);
			WritePivotChartFormats(table.ChartFormats);
			WritePivotHierarchies(table.Hierarchies);
			WriteHierarchiesUsage(table.RowHierarchiesUsage);
			WriteHierarchiesUsage(table.ColHierarchiesUsage);
			WritePivotCalculationInfo(table.CalculationInfo);
			WritePivotTableStyleInfo(table.StyleInfo);
			WritePivotUISettings(table.UISettings);
			WriteUnicodeString(table.DataCaption);
			WriteUnicodeString(table.ColHeaderCaption);
			WriteUnicodeString(table.ErrorCaption);
			WriteUnicodeString(table.GrandTotalCaption);
			WriteUnicodeString(table.MissingCaption);
			WriteUnicodeString(table.PageStyle);
			WriteUnicodeString(table.PivotTableStyle);
			WriteUnicodeString(table.RowHeaderCaption);
			WriteUnicodeString(table.Tag);
			WriteUnicodeString(table.VacatedStyle);
			WriteUnicodeString(table.AltText);
			WriteUnicodeString(table.AltTextSummary);
		}
		/// <summary>
		/// The main range goes through WriteCellRange while the page-field and whole ranges use
		/// WriteCellRangeBase. Five ints for the header, data and page positions follow.
		/// </summary>
		void WritePivotTableLocation(PivotTableLocation location) {
			WritePersistentId(location);
			WriteCellRange(location.Range);
			WriteCellRangeBase(location.PageFieldsRange);
			WriteCellRangeBase(location.WholeRange);
			writer.Write(location.FirstHeaderRow);
			writer.Write(location.FirstDataRow);
			writer.Write(location.FirstDataColumn);
			writer.Write(location.RowPageCount);
			writer.Write(location.ColumnPageCount);
		}
		void WritePivotFilterCollection(PivotFilterCollection filters) {
			WritePersistentId(filters);
			int count = filters.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotFilter(filters[i]);
		}
		/// <summary>
		/// The three optional ints go through WriteNullableInt so null can be told apart from a
		/// value. The plain ints, four strings and the filter type byte follow.
		/// </summary>
		void WritePivotFilter(PivotFilter filter) {
			WritePersistentId(filter);
			WriteNullableInt(filter.MeasureFieldIndex);
			WriteNullableInt(filter.MeasureIndex);
			WriteNullableInt(filter.MemberPropertyFieldId);
			writer.Write(filter.FieldIndex);
			writer.Write(filter.PivotFilterId);
			writer.Write(filter.EvalOrder);
			WriteUnicodeString(filter.Description);
			WriteUnicodeString(filter.Name);
			WriteUnicodeString(filter.LabelPivot);
			WriteUnicodeString(filter.LabelPivotFilter);
			writer.Write((byte)filter.FilterType);
			WritePivotAutoFilter(filter.AutoFilter);
		}
		/// <summary>
		/// The pivot filter reuses the sheet auto-filter column layout, preceded by a nullable
		/// whole-day flag.
		/// </summary>
		void WritePivotAutoFilter(PivotAutoFilter filter) {
			WritePersistentId(filter);
			WriteNullableBool(filter.UseWholeDay);
			WriteAutoFilterColumns(filter.FilterColumns);
		}
		void WritePivotFields(PivotFieldCollection fields) {
			WritePersistentId(fields);
			int count = fields.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotField(fields[i]);
		}
		/// <summary>
		/// Writes the field index, its items, its sort area and three strings, in that order.
		/// </summary>
		void WritePivotField(PivotField field) {
			WritePersistentId(field);
			writer.Write(field.Index);
			WritePivotItems(field.Items);
			WritePivotArea(field.SortArea);
			WriteUnicodeString(field.Name);
			WriteUnicodeString(field.SubtotalCaption);
			WriteUnicodeString(field.UniqueMemberProperty);
		}
		void WritePivotItems(PivotItemCollection items) {
			WritePersistentId(items);
			int count = items.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotItem(items[i]);
		}
		/// <summary>
		/// PackedValues is written as-is, with no unpacking.
		/// </summary>
		void WritePivotItem(PivotItem item) {
			WritePersistentId(item);
			writer.Write(item.PackedValues);
			writer.Write(item.ItemIndex);
			WriteUnicodeString(item.ItemUserCaption);
		}
		void WritePivotPageFields(PivotPageFieldCollection pageFields) {
			WritePersistentId(pageFields);
			int count = pageFields.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotPageField(pageFields[i]);
		}
		/// <summary>
		/// The page field itself is passed to WritePivotFieldReference, so its id is written a
		/// second time, followed by the field index. The hierarchy names and the hierarchy and item
		/// indexes come after that.
		/// </summary>
		void WritePivotPageField(PivotPageField field) {
			WritePersistentId(field);
			WritePivotFieldReference(field);
			WriteUnicodeString(field.HierarchyDisplayName);
			WriteUnicodeString(field.HierarchyUniqueName);
			writer.Write(field.HierarchyIndex);
			writer.Write(field.ItemIndex);
		}
		void WritePivotFieldReference(PivotFieldReference reference) {
			WritePersistentId(reference);
			writer.Write(reference.FieldIndex);
		}
		/// <summary>
		/// Each entry is written as a field reference, an id plus a field index. The same method
		/// serves both column and row fields.
		/// </summary>
		void WritePivotTableColumnRowFieldIndices(PivotTableColumnRowFieldIndices fields) {
			WritePersistentId(fields);
			int count = fields.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				WritePivotFieldReference(fields[i]);
		}
	}
}
