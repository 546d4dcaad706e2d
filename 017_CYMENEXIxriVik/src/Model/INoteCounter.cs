/*
 * Declares a note counter with full and positional reset, value lookup per position, and
 * next-value adjustment.
 */
namespace CYMENEX.IxriVik.Model {
	#region INoteCounter
	public interface INoteCounter {
		void Reset();
		void ResetFrom(RunIndex position);
		int GetValue(PieceTable pieceTable, RunIndex position);
		void IncreaseNextValue(int value);
		void ResetNextValue();
	}
	#endregion
}
