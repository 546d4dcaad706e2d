/*
 * Fills a RangeFormatCache for a print range from the formatting sources of its worksheet:
 * conditional formattings, tables, pivot tables, columns and merged cells, in that order. Build
 * creates the empty cache and hands it to the virtual Populate. Populate casts the range's
 * worksheet to Worksheet and calls one guarded overload per source. Every source builder writes
 * into the same cache through the single shared updater field.
 */
namespace CYMENEX.SyvoRia.Layout {
	using CYMENEX.SyvoRia.Model;
	public class RangeFormatCacheBuilder {
		/// <summary>
		/// One updater instance is passed to every builder below, so all of them update the cache
		/// the same way.
		/// </summary>
		readonly RangeFormatCacheUpdater updater = new RangeFormatCacheUpdater();
		readonly ConditionalFormattingsRangeFormatsCacheBuilder cfsBuilder = new ConditionalFormattingsRangeFormatsCacheBuilder();
		readonly TablesRangeFormatsCacheBuilder tablesBuilder = new TablesRangeFormatsCacheBuilder();
		readonly PivotTablesRangeFormatsCacheBuilder pivotsBuilder = new PivotTablesRangeFormatsCacheBuilder();
		readonly ColumnsRangeFormatsCacheBuilder columnsBuilder = new ColumnsRangeFormatsCacheBuilder();
		readonly MergedCellsFormatsCacheBuilder mergedCellsBuilder = new MergedCellsFormatsCacheBuilder();
		public RangeFormatCache Build(CellRange printRange, FormattingOwnerType type) {
			RangeFormatCache result = new RangeFormatCache();
			Populate(result, printRange, type);
			return result;
		}
		/// <summary>
		/// Virtual so a subclass can narrow the range first. The first four sources receive only
		/// the corner positions, while merged cells receive the whole range.
		/// </summary>
		protected virtual void Populate(RangeFormatCache cache, CellRange printRange, FormattingOwnerType type) {
			CellPosition topLeft = printRange.TopLeft;
			CellPosition bottomRight = printRange.BottomRight;
			Worksheet worksheet = (Worksheet)printRange.Worksheet;
			Populate(cache, worksheet.ConditionalFormattings, topLeft, bottomRight, type);
			Populate(cache, worksheet.Tables, topLeft, bottomRight, type);
			Populate(cache, worksheet.PivotTables, topLeft, bottomRight, type);
			Populate(cache, worksheet.Columns, topLeft, bottomRight, type);
			Populate(cache, worksheet.MergedCells, printRange, type);
		}
		/// <summary>
		/// Treats the owner type as bit flags: a source runs only if its flag is in the requested
		/// set and its collection is non-empty. For example, with type Table|Column, conditional
		/// formattings are skipped even when present, and tables are still skipped when their Count
		/// is 0.
		/// </summary>
		bool CheckPopulate(FormattingOwnerType processedType, FormattingOwnerType checkedType, int count) {
			return (processedType & checkedType) != 0 && count > 0;
		}
		void Populate(RangeFormatCache cache, ConditionalFormattingCollection conditionalFormattings, CellPosition topLeft, CellPosition bottomRight, FormattingOwnerType type) {
			if(CheckPopulate(type, FormattingOwnerType.ConditionalFormatting, conditionalFormattings.Count))
				cfsBuilder.Build(cache, updater, conditionalFormattings, topLeft, bottomRight);
		}
		void Populate(RangeFormatCache cache, TableCollection tables, CellPosition topLeft, CellPosition bottomRight, FormattingOwnerType type) {
			if(CheckPopulate(type, FormattingOwnerType.Table, tables.Count))
				tablesBuilder.Build(cache, updater, tables, topLeft, bottomRight);
		}
		void Populate(RangeFormatCache cache, PivotTableCollection pivotTables, CellPosition topLeft, CellPosition bottomRight, FormattingOwnerType type) {
			if(CheckPopulate(type, FormattingOwnerType.PivotTable, pivotTables.Count))
				pivotsBuilder.Build(cache, updater, pivotTables, topLeft, bottomRight);
		}
		void Populate(RangeFormatCache cache, ColumnCollection columns, CellPosition topLeft, CellPosition bottomRight, FormattingOwnerType type) {
			if(CheckPopulate(type, FormattingOwnerType.Column, columns.Count))
				columnsBuilder.Build(cache, updater, columns, topLeft, bottomRight);
		}
		void Populate(RangeFormatCache cache, MergedCellCollection mergedCells, CellRange range, FormattingOwnerType type) {
			if(CheckPopulate(type, FormattingOwnerType.MergedCells, mergedCells.Count)){
				mergedCellsBuilder.Build(cache, updater, mergedCells, range);
			}
		}
	}
}
