/*
 * Pairs a grid row index with the index of its last cell.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public struct PreliminaryPageRowInfo {
		public int GridRowIndex { get; set; }
		public int LastCellIndex { get; set; }
	}
}
