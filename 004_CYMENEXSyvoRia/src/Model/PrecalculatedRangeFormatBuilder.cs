/*
 * Builds a RangePrecalculatedFormatting for one cell range. Table styling is recorded per cell
 * first, and conditional rules are queued after it as visitors. The returned object later
 * evaluates those visitors in the order they were queued, so that order matters.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region PrecalculatedRangeFormatBuilder
	public class PrecalculatedRangeFormatBuilder {
		readonly DocumentModel documentModel;
		readonly DifferentialFormatCache differentialFormatCache;
		readonly CellRange range;
		public PrecalculatedRangeFormatBuilder(DocumentModel documentModel, CellRange range) {
			this.documentModel = documentModel;
			this.differentialFormatCache = documentModel.Cache.DifferentialFormatCache;
			this.range = range;
		}
		public RangePrecalculatedFormatting Calculate() {
			RangePrecalculatedFormatting formatting = new RangePrecalculatedFormatting(documentModel, range);
			ApplyTableFormatting(formatting);
			ApplyConditionalFormattings(formatting);
			return formatting;
		}
		void ApplyTableFormatting(RangePrecalculatedFormatting formatting) {
			Worksheet sheet = (Worksheet)range.Worksheet;
			List<Table> tables = sheet.Tables.GetItems(range, true);
			foreach (Table table in tables)
				ApplyTableFormatting(formatting, table);
			List<PivotTable> pivotTables = sheet.PivotTables.GetItems(range, true);
			foreach (PivotTable pivotTable in pivotTables)
				ApplyTableFormatting(formatting, pivotTable);
		}
		void ApplyTableFormatting(RangePrecalculatedFormatting formatting, ITableBase tableBase) {
			foreach (TableStyleFormatRangeInfo item in tableBase.GetStyleElementFormattingInfoes()) {
				CellRangeBase itemRange = item.Range;
				// Style elements without a range are skipped. The rest are split into areas, and
				// each area is recorded with the element's differential format index.
				if (itemRange == null)
					continue;
				int formatIndex = item.DifferentialFormatIndex;
				ApplyTableFormatting(formatting, item.Range, differentialFormatCache[formatIndex], formatIndex);
			}
			ApplyTableElementsFormatting(formatting, tableBase);
		}
		void ApplyTableFormatting(RangePrecalculatedFormatting formatting, CellRangeBase range, DifferentialFormat format, int formatIndex) {
			foreach (CellRange areaItem in range.GetAreasEnumerable()) {
				SetTableFormat(formatting, areaItem, formatIndex);
			}
		}
		void SetTableFormat(RangePrecalculatedFormatting formatting, CellRange range, int formatIndex) {
			formatting.AddTableFormatting(range, formatIndex);
		}
		void ApplyTableElementsFormatting(RangePrecalculatedFormatting formatting, ITableBase tableBase) {
			Table table = tableBase as Table;
			if (table == null)
				return;
			// Only Table objects get this step, so pivot tables stop after their style elements.
			// The whole table range receives the format stored at position 2 of
			// BorderFormatIndexes.
			ApplyTableElementFormatting(formatting, table, table.Range, 2);
		}
		void ApplyTableElementFormatting(RangePrecalculatedFormatting formatting, Table table, CellRange range, int elementIndex) {
			ApplyDifferentialFormatting(formatting, range, table.BorderFormatIndexes[elementIndex]);
		}
		void ApplyDifferentialFormatting(RangePrecalculatedFormatting formatting, CellRange range, int formatIndex) {
			DifferentialFormat format = differentialFormatCache[formatIndex];
			// The format is recorded only if one of its flag sets is not default. Its index is
			// passed complemented, so 5 arrives at AddTableFormatting as -6.
			if (!format.FirstFlags.IsDefault || !format.SecondFlags.IsDefault) {
				ApplyTableFormatting(formatting, range, format, ~formatIndex);
			}
		}
		void ApplyConditionalFormattings(RangePrecalculatedFormatting formatting) {
			Worksheet sheet = range.Worksheet as Worksheet;
			if (sheet == null)
				return;
			// Rules are looked up by the range corners, and nothing is queued when none match.
			List<ConditionalFormatting> conditionalFormattings = sheet.ConditionalFormattings.GetConditionalFormattings(range.TopLeft, range.BottomRight);
			if (conditionalFormattings.Count > 0)
				ApplyConditionalFormattings(formatting, conditionalFormattings);
		}
		void ApplyConditionalFormattings(RangePrecalculatedFormatting formatting, List<ConditionalFormatting> conditionalFormattings) {
			int count = conditionalFormattings.Count;
			bool[] processedOperators = new bool[count];
			for (int i = 0; i < count; i++) {
				ConditionalFormatting formatting1 = conditionalFormattings[i];
				// Boolean-formula rules with stop-if-true are queued first, in list order, with
				// priority saving on. This lets them set a cell's priority before other rules are
				// tried.
				if (formatting1.Type == ConditionalFormattingType.BooleanFormula && formatting1.StopIfTrue) {
					ApplyConditionalFormatting(formatting1, formatting, true);
					processedOperators[i] = true;
				}
			}
			// The remaining rules are queued in reverse list order without priority saving. With
			// three rules where only index 1 is stop-if-true, the queue order is 1, 2, 0.
			for (int i = count - 1; i >= 0; i--)
				if (!processedOperators[i])
					ApplyConditionalFormatting(conditionalFormattings[i], formatting, false);
		}
		void ApplyConditionalFormatting(ConditionalFormatting conditionalFormatting, RangePrecalculatedFormatting formatting, bool saveCFPriority) {
			// One visitor is made per area of the rule's own range, without clipping it to the
			// builder's range.
			foreach (CellRange range in conditionalFormatting.CellRange.GetAreasEnumerable()) {
				ConditionalFormattingCalculationVisitor helper = new ConditionalFormattingCalculationVisitor(conditionalFormatting, range, saveCFPriority);
				formatting.AddConditionalFormatting(helper);
			}
		}
	}
	#endregion
};
