/*
 * Extends the selection forward to the end of a word. PerformChangeSelection collapses the
 * selection to its normalized start. ChangePosition then picks the end: the helper handles a start
 * inside a word, or on a space right after a word. Otherwise the words iterator's MoveForward
 * decides. CanChangePosition refuses once the position reaches the document end.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	internal class SelectWordCommand : RichEditSelectionCommand {
		public SelectWordCommand(IRichEditControl control) : base(control) { }
		protected internal override bool TryToKeepCaretX { get { return false; } }
		protected internal override bool TreatStartPositionAsCurrent { get { return true; } }
		protected internal override bool ExtendSelection { get { return true; } }
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		protected internal override DocumentLayoutDetailsLevel UpdateCaretPositionBeforeChangeSelectionDetailsLevel {
			get { return DocumentLayoutDetailsLevel.None; }
		}
		#region CanChangePosition
		protected internal override bool CanChangePosition(DocumentModelPosition pos) {
			return pos.LogPosition < ActivePieceTable.DocumentEndLogPosition;
		}
		#endregion
		#region ChangePosition
		protected internal override DocumentLogPosition ChangePosition(DocumentModelPosition pos) {
			WordsDocumentModelIterator wordsIterator = new WordsDocumentModelIterator(ActivePieceTable);
			DocumentModelPosition wordEndPosition = TryCalculateSelectionEndAssumingSelectionStartAtTheEndOfWord(wordsIterator, pos);
			// A null result means neither special case applied, so the plain word-forward move
			// decides the end.
			if (wordEndPosition == null)
				return wordsIterator.MoveForward(pos).LogPosition;
			else
				return wordEndPosition.LogPosition;
		}
		#endregion
		protected internal override bool PerformChangeSelection() {
			Selection selection = DocumentModel.Selection;
			selection.Start = selection.NormalizedStart;
			selection.End = selection.Start;
			return base.PerformChangeSelection();
		}
		/// <summary>
		/// Returns the end of the word the start lies in, or of the word after a space that follows
		/// a word. It returns null at either document boundary, on a space not preceded by a word
		/// character, and on any other non-word, non-space character.
		/// </summary>
		DocumentModelPosition TryCalculateSelectionEndAssumingSelectionStartAtTheEndOfWord(WordsDocumentModelIterator iterator, DocumentModelPosition selectionStart) {
			if (iterator.IsStartOfDocument(selectionStart) || iterator.IsEndOfDocument(selectionStart))
				return null;
			else {
				if (iterator.IsInsideWord(selectionStart)) {
					CharactersDocumentModelIterator charactersIterator = new CharactersDocumentModelIterator(ActivePieceTable);
					// SkipForward advances the position object it is given, so it works on a clone
					// and selectionStart stays unchanged.
					DocumentModelPosition wordEndPosition = selectionStart.Clone();
					iterator.SkipForward(charactersIterator, wordEndPosition, iterator.IsNotNonWordsSymbols);
					return wordEndPosition;
				}
				else {
					// A start on a non-space symbol such as punctuation has no word to finish.
					if (!iterator.IsSpace(iterator.GetCharacter(selectionStart)))
						return null;
					else {
						CharactersDocumentModelIterator charactersIterator = new CharactersDocumentModelIterator(ActivePieceTable);
						// It checks the character just before the space, so this case applies only
						// when the caret sits right after a word.
						DocumentModelPosition newStartPosition = charactersIterator.MoveBack(selectionStart);
						if (!iterator.IsNotNonWordsSymbols(iterator.GetCharacter(newStartPosition)))
							return null;
						else {
							DocumentModelPosition wordEndPosition = selectionStart.Clone();
							// It skips the spaces first, then the next word: in "ab cd" with the
							// start at the space (offset 2, after 'b'), spaces end at 3, "cd" ends
							// at 5, and 5 is returned.
							iterator.SkipForward(charactersIterator, wordEndPosition, iterator.IsSpace);
							iterator.SkipForward(charactersIterator, wordEndPosition, iterator.IsNotNonWordsSymbols);
							return wordEndPosition;
						}
					}
				}
			}
		}
	}
}
