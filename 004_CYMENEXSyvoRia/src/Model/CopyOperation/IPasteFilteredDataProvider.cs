/*
 * Paste filter with an IsInitialized flag beside Initialize(range); rows can be tested by Row
 * object or by sheet and row index.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IPasteFilteredDataProvider {
		CellRange ApplyFilter(CellRange range);
		bool ShouldProcessRow(Row row);
		bool ShouldProcessRow(Worksheet sheet, int rowIndex);
		bool ApplyRowVisibility { get; }
		bool IsInitialized { get; }
		void Initialize(CellRange range);
	}
}
