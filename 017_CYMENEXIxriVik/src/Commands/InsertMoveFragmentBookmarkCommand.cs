/*
 * Bookmarks the current selection under the document's move-fragment name when change tracking and
 * move tracking are both on. All of the work runs inside one BeginUpdate/EndUpdate batch.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.SpellChecker;
namespace CYMENEX.IxriVik.Commands {
	public class InsertMoveFragmentBookmarkCommand : RichEditCommand {
		public InsertMoveFragmentBookmarkCommand(IRichEditControl control)
			: base(control) {
		}
		public override IxriVikStringId MenuCaptionStringId => IxriVikStringId.Msg_InternalError;
		public override IxriVikStringId DescriptionStringId => IxriVikStringId.Msg_InternalError;
		public override void ForceExecute(ICommandUIState state) {
			List<SelectionItem> selectionItems = DocumentModel.Selection.Items;
			TryCreateMoveFragmentBookmark(selectionItems);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = CanEditSelection() && IsContentEditable;
		}
		void TryCreateMoveFragmentBookmark(List<SelectionItem> selectionItems) {
			DocumentModel.BeginUpdate();
			try {
				// This runs before every early return, so each call clears any existing bookmark
				// of that name even when it creates no new one.
				DocumentModel.EnsureMoveFragmentBookmarkNotExist();
				if (selectionItems.Count != 1)
					return;
				if (!DocumentModel.ShouldTrackChanges)
					return;
				if (!DocumentModel.DocumentTrackChangesOptions.TrackMoves)
					return;
				SentencePositionCalculator calculator = new SentencePositionCalculator(new SpellCheckerWordIterator(ActivePieceTable));
				SelectionItem item = selectionItems[0];
				// Gets the end of the sentence that contains the selection start, and skips the
				// bookmark if that end lies past the selection end. Example: with a selection from
				// 10 to 40 and a sentence end at 55, the method returns without a bookmark.
				DocumentModelPosition sentenceEnd = calculator.GetSentenceEndPosition(item.Interval.Start);
				if (sentenceEnd.LogPosition > item.End)
					return;
				ActivePieceTable.CreateBookmarkCore(item.NormalizedStart, item.Length, DocumentModel.MoveFragmentBookmarkName);
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
	}
}
