/*
 * Holds a row's overall descent and its text-only descent; the one-argument constructor sets both
 * to the same value.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region RowDescent
	public struct RowDescent {
		public RowDescent(int descent) : this(descent, descent) {
		}
		public RowDescent(int descent, int textDescent) {
			Descent = descent;
			TextDescent = textDescent;
		}
		public int Descent { get; }
		public int TextDescent { get; }
	}
	#endregion
}
