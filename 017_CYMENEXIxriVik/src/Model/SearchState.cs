/*
 * Search phases from FindStart (0) through FindFinish (8), in declared order.
 */
namespace CYMENEX.IxriVik.Model {
	public enum SearchState {
		FindStart,
		FindInSelection,
		FindInTable,
		FindAll,
		FindAfterSelection,
		FindBeforeSelection,
		FindAfterCaret,
		FindBeforeCaret,
		FindFinish
	}
}
