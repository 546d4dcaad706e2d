/*
 * Counterparts of the content control items for math objects: each keeps the MathObject it was
 * given, and its CreateRun override returns a new start or end run bound to that object and the
 * paragraph the base class supplies.
 */
using CYMENEX.IxriVik.Internal;
using CYMENEX.Utils.Office.Math;

namespace CYMENEX.IxriVik.Model.History {
	#region MathObjectStartRunInsertedHistoryItem
	public class MathObjectStartRunInsertedHistoryItem : MarkRunInsertedHistoryItemBase {
		private readonly MathObject mathObject;
		public MathObjectStartRunInsertedHistoryItem(PieceTable pieceTable, MathObject mathObject)
			: base(pieceTable) {
			this.mathObject = mathObject;
		}
		protected override TextRunBase CreateRun(Paragraph paragraph) {
			return new MathObjectStartRun(mathObject, paragraph);
		}
	}
	#endregion
	#region MathObjectEndRunInsertedHistoryItem
	public class MathObjectEndRunInsertedHistoryItem : MarkRunInsertedHistoryItemBase {
		private readonly MathObject mathObject;
		public MathObjectEndRunInsertedHistoryItem(PieceTable pieceTable, MathObject mathObject)
			: base(pieceTable) {
			this.mathObject = mathObject;
		}
		/// <summary>
		/// Nothing is checked here, so a null object or paragraph goes straight to the run
		/// constructor.
		/// </summary>
		protected override TextRunBase CreateRun(Paragraph paragraph) {
			return new MathObjectEndRun(mathObject, paragraph);
		}
	}
	#endregion
}
