/*
 * Abstract contract for the caret shown while dragging content: subclasses expose a piece table
 * and move, show or hide the caret at log positions.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;

namespace CYMENEX.IxriVik.Mouse {
	#region DragCaretVisualizer (abstract class)
	public abstract class DragCaretVisualizer {
		#region Properties
		public abstract PieceTable PieceTable { get; }
		#endregion
		public abstract void UpdateCaret(PieceTable table, DocumentLogPosition newPosition);
		public abstract void ShowCaret(DocumentLogPosition caretLogPosition);
		public abstract void HideCaret(DocumentLogPosition caretLogPosition);
		/// <summary>
		/// Start and Finish are empty hooks, so subclasses override only what they need.
		/// </summary>
		public virtual void Start() {
		}
		public virtual void Finish() {
		}
	}
	#endregion
}
