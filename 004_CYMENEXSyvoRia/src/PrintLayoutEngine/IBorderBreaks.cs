/*
 * Set of border break grid indexes with add, membership test, merge from another set, an explicit
 * Sort step and removal of continuous breaks at a column.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region IBorderBreaks
	public interface IBorderBreaks {
		bool IsEmpty { get; }
		void RemoveContinuousBreaks(int gridColumnIndex);
		bool ContainsGridIndex(int gridIndex);
		void AddByGridIndex(int gridIndex);
		void AddRange(IBorderBreaks othersSorted);
		void Sort();
	}
	#endregion
}
