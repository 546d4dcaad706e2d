/*
 * Editable list of ignored error entries, added by range and type, and cleared either entirely or
 * for one range.
 */
namespace CYMENEX.Spreadsheet {
	using CYMENEX.Office;

	public interface IgnoredErrorCollection : ISimpleCollection<IgnoredError> {
		IgnoredError Add(CellRange range, IgnoredErrorType errorType);
		bool Remove(IgnoredError item);
		void RemoveAt(int index);
		void Clear();
		void Clear(CellRange range);
		bool Contains(IgnoredError item);
		int IndexOf(IgnoredError item);
	}
}
