/*
 * Extends the selection one word back. PerformChangeSelection first collapses the selection to an
 * empty range at its normalized start. The base selection logic then takes the new position from
 * ChangePosition, which asks a words iterator to move back from the given position.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	internal class SelectWordBackCommand : RichEditSelectionCommand {
		public SelectWordBackCommand(IRichEditControl control) : base(control) { }
		protected internal override bool TryToKeepCaretX { get { return false; } }
		protected internal override bool TreatStartPositionAsCurrent { get { return true; } }
		protected internal override bool ExtendSelection { get { return true; } }
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		protected internal override DocumentLayoutDetailsLevel UpdateCaretPositionBeforeChangeSelectionDetailsLevel {
			get { return DocumentLayoutDetailsLevel.None; }
		}
		#region CanChangePosition
		/// <summary>
		/// At log position zero there is nothing before the caret, so no move is possible there.
		/// </summary>
		protected internal override bool CanChangePosition(DocumentModelPosition pos) {
			return pos.LogPosition > DocumentLogPosition.Zero;
		}
		#endregion
		#region ChangePosition
		protected internal override DocumentLogPosition ChangePosition(DocumentModelPosition pos) {
			WordsDocumentModelIterator wordsIterator = new WordsDocumentModelIterator(ActivePieceTable);
			return wordsIterator.MoveBack(pos).LogPosition;
		}
		#endregion
		/// <summary>
		/// Collapsing before calling the base makes the word search start from the normalized
		/// start, whichever direction the old selection ran.
		/// </summary>
		protected internal override bool PerformChangeSelection() {
			Selection selection = DocumentModel.Selection;
			selection.Start = selection.NormalizedStart;
			selection.End = selection.Start;
			return base.PerformChangeSelection();
		}
	}
}
