/*
 * Commands that delete document content. The backward-delete command first tries to strip list
 * numbering from the paragraph under a collapsed caret and otherwise falls through to the core
 * delete-back command. The selection-deleting base sorts the selection ranges and deletes them
 * from last to first. It clamps each range to the document end, or to the bookmark end in the
 * reviewing pane, and can reset the last paragraph's formatting. The forward-delete command first
 * stretches a collapsed selection over invisible runs by one position. The comment variant also
 * refuses edits outside comment content in the reviewing pane.
 */
using System;
using CYMENEX.Utils.Controllers.History;
using CYMENEX.Drawing;
using CYMENEX.Data.API;
using CYMENEX.Data.XmlWriting;
using CYMENEX.Office.Export.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Export.Txt;
#region DeleteCoreCommands
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.API.Internal;
using CYMENEX.IxriVik.Forms;
#endregion
namespace CYMENEX.IxriVik.Commands {
	#region RemoveNumberingFromParagraphCommand
	class RemoveNumberingFromParagraphCommand : RichEditCommand {
		public RemoveNumberingFromParagraphCommand(IRichEditControl control)
			: base(control) {
		}
		public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.Msg_InternalError; } }
		public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.Msg_InternalError; } }
		CYMENEX.IxriVik.Model.Selection Selection { get { return DocumentModel.Selection; } }
		/// <summary>
		/// Paragraph that holds the start of the selection interval in the active piece table.
		/// </summary>
		CYMENEX.IxriVik.Model.Paragraph Paragraph { get { return ActivePieceTable.Paragraphs[Selection.Interval.Start.ParagraphIndex]; } }
		public override void ForceExecute(CYMENEX.Utils.Commands.ICommandUIState state) {
			RemoveNumberingFromParagraph(Paragraph);
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			// Enabled only for a collapsed caret that sits exactly at the start of a list
			// paragraph, with editable content.
			state.Enabled = IsContentEditable && Selection.Length == 0 &&
				 ShouldDeleteNumeration(Selection.Start, Paragraph) && CanEditSelection();
		}
		/// <summary>
		/// The left indent is restored only when numbering was actually removed and the removal
		/// changed it, so the text keeps its horizontal position.
		/// </summary>
		void RemoveNumberingFromParagraph(CYMENEX.IxriVik.Model.Paragraph paragraph) {
			int originalLeftIndent = paragraph.LeftIndent;
			if (ActivePieceTable.RemoveNumberingFromParagraph(paragraph))
				if (paragraph.LeftIndent != originalLeftIndent)
					paragraph.LeftIndent = originalLeftIndent;
		}
		protected internal static bool ShouldDeleteNumeration(CYMENEX.IxriVik.Model.DocumentLogPosition selectionStart, CYMENEX.IxriVik.Model.Paragraph paragraph) {
			return paragraph.LogPosition == selectionStart && paragraph.IsInList();
		}
	}
	#endregion
	#region InnerDeleteBackCommand
	class InnerDeleteBackCommand : MultiCommand {
		public InnerDeleteBackCommand(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// The numbering removal is added first, so at the start of a list item it runs instead of
		/// the delete-back core; the command is enabled if either part is.
		/// </summary>
		protected internal override MultiCommandExecutionMode ExecutionMode { get { return MultiCommandExecutionMode.ExecuteFirstAvailable; } }
		protected internal override MultiCommandUpdateUIStateMode UpdateUIStateMode { get { return MultiCommandUpdateUIStateMode.EnableIfAnyAvailable; } }
		public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.Msg_InternalError; } }
		public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.Msg_InternalError; } }
		protected internal override void CreateCommands() {
			Commands.Add(new RemoveNumberingFromParagraphCommand(Control));
			Commands.Add(DocumentModel.CommandsCreationStrategy.CreateDeleteBackCoreCommand(Control));
		}	
	}
	#endregion
	public abstract class DeleteSelectionCommandBase : DeleteCommandBase {
		protected DeleteSelectionCommandBase(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		protected internal override bool ExtendSelection { get { return false; } }
		#endregion
		/// <summary>
		/// Ranges are deleted from the last to the first, so removing later text never shifts the
		/// positions of ranges still waiting to be deleted.
		/// </summary>
		protected internal override void ModifyModel() {
			CYMENEX.IxriVik.Model.Selection selection = DocumentModel.Selection;
			CYMENEX.IxriVik.Model.SelectionRangeCollection sortedSelection = selection.GetSortedSelectionCollection();
			if (!ValidateSelectionRanges(sortedSelection))
				return;
			// The base implementation returns false; a true result from an override shrinks the
			// active selection by one on its later side, decrementing End when Start <= End and
			// Start otherwise.
			bool isLastSelectionRange = DeleteLastSelectionRange(sortedSelection.Last);
			for (int i = sortedSelection.Count - 2; i >= 0; i--)
				DeleteSelectionRange(sortedSelection[i]);
			selection.ClearMultiSelection();
			if (isLastSelectionRange)
				if (selection.ActiveSelection.Start <= selection.ActiveSelection.End)
					selection.ActiveSelection.End--;
				else
					selection.ActiveSelection.Start--;
			CYMENEX.IxriVik.Model.RunIndex runIndex = selection.Interval.NormalizedStart.RunIndex;
			// The selection interval is revalidated at the run of its normalized start after all
			// deletions.
			ActivePieceTable.ApplyChangesCore(CYMENEX.IxriVik.Model.DocumentModelChangeActions.ValidateSelectionInterval, runIndex, runIndex);
		}
		void DeleteSelectionRange(CYMENEX.IxriVik.Model.SelectionRange selectionRange) {
			CYMENEX.IxriVik.Model.DocumentLogPosition selectionStart = selectionRange.From;
			// A zero-length range still covers one position, so a caret deletes a single
			// character.
			int selectionLength = Math.Max(1, selectionRange.Length);
			bool isResetLastParagraph = IsResetLastParagraph(selectionRange);
			bool documentLastParagraphSelected = LastParagraphSelected(selectionStart, selectionLength);
			// Example: document end 100, start 95, length 6 gives 101 > 100, so the length shrinks
			// to 100 - 95 = 5 and the end position itself is never deleted. A caret at 100 shrinks
			// to 0, so nothing is deleted.
			selectionLength = ShrinkSelectionLength(selectionStart, selectionLength, documentLastParagraphSelected);
			// The length can reach 0 or less after shrinking; deletion is then skipped, but the
			// last-paragraph reset below can still run.
			if (selectionLength > 0) {
				if (selectionRange.Length == 0)
					selectionStart = TrySkipInvisibleNavigationRuns(selectionStart);
				// The flags start as the enum value 1 when the range reaches the document end and
				// as 0 otherwise; a range spanning the whole piece table also forces run removal.
				DeleteContentFlags flags = (DeleteContentFlags)(documentLastParagraphSelected ? 1 : 0);
				if (DocumentModel.ActivePieceTable.DocumentStartLogPosition >= selectionRange.Start &&
					DocumentModel.ActivePieceTable.DocumentEndLogPosition <= selectionRange.End)
					flags |= DeleteContentFlags.ForceRunsRemoving;
				DeleteContentCore(selectionStart, selectionLength, flags);
			}
			// The reset runs after any deletion, so it acts on whatever last paragraph remains.
			if (isResetLastParagraph)
				ResetLastParagraphProperties();
		}
		protected virtual bool DeleteLastSelectionRange(CYMENEX.IxriVik.Model.SelectionRange selectionRange) {
			DeleteSelectionRange(selectionRange);
			return false;
		}
		bool LastParagraphSelected(CYMENEX.IxriVik.Model.DocumentLogPosition selectionStart, int selectionLength) {
			return selectionStart + selectionLength > ActivePieceTable.DocumentEndLogPosition;
		}
		/// <summary>
		/// In the reviewing pane the clamp to the bookmark end returns before the document-end
		/// check. Example: start 20, length 10 and bookmark end 25 give 30 &gt;= 25, so the length
		/// becomes 25 - 20 - 1 = 4.
		/// </summary>
		int ShrinkSelectionLength(CYMENEX.IxriVik.Model.DocumentLogPosition selectionStart, int selectionLength, bool documentLastParagraphSelected) {
			if (DocumentModel.IsReviewingPane) {
				CYMENEX.IxriVik.Model.DocumentLogPosition bookmarkEnd = ActivePieceTable.Bookmarks.GetBookmarkFromSelection(DocumentModel.Selection).End;
				if (selectionStart + selectionLength >= bookmarkEnd)
					return bookmarkEnd - selectionStart - 1;
			}
			if (documentLastParagraphSelected)
				return ActivePieceTable.DocumentEndLogPosition - selectionStart;
			return selectionLength;
		}
		/// <summary>
		/// Advances the position by the whole length of each run, starting with the run that holds
		/// it, while the navigation filter reports the run invisible, and stops at the first
		/// visible run.
		/// </summary>
		protected CYMENEX.IxriVik.Model.DocumentLogPosition TrySkipInvisibleNavigationRuns(CYMENEX.IxriVik.Model.DocumentLogPosition selectionStart) {
			CYMENEX.IxriVik.Model.DocumentModelPosition currPosition = new CYMENEX.IxriVik.Model.DocumentModelPosition(ActivePieceTable);
			currPosition.LogPosition = selectionStart;
			currPosition.Update();
			CYMENEX.IxriVik.Model.RunIndex runIndex = currPosition.RunIndex;
			while (ActivePieceTable.NavigationVisibleTextFilter.IsRunVisible(runIndex) == false) {
				selectionStart += ActivePieceTable.Runs[runIndex].Length;
				runIndex++;
			}
			return selectionStart;
		}
		/// <summary>
		/// Same walk as above, but it skips runs that carry a delete revision or are hidden.
		/// </summary>
		protected CYMENEX.IxriVik.Model.DocumentLogPosition TrySkipInvisibleAndMarkedForDeletionRuns(CYMENEX.IxriVik.Model.DocumentLogPosition selectionStart) {
			CYMENEX.IxriVik.Model.DocumentModelPosition currPosition = new CYMENEX.IxriVik.Model.DocumentModelPosition(ActivePieceTable);
			currPosition.LogPosition = selectionStart;
			currPosition.Update();
			CYMENEX.IxriVik.Model.RunIndex runIndex = currPosition.RunIndex;
			while (ActivePieceTable.Runs[runIndex].Revisions.DeleteRevision != null || ActivePieceTable.Runs[runIndex].Hidden) {
				selectionStart += ActivePieceTable.Runs[runIndex].Length;
				runIndex++;
			}
			return selectionStart;
		}
		/// <summary>
		/// Sets the last run and last paragraph back to style index 0 with reset properties, clears
		/// the tabs by writing back an emptied copy, and removes numbering if the paragraph is in a
		/// list.
		/// </summary>
		protected internal void ResetLastParagraphProperties() {
			CYMENEX.IxriVik.Model.TextRunBase lastRun = ActivePieceTable.Runs.Last;
			lastRun.CharacterStyleIndex = 0;
			lastRun.CharacterProperties.Reset();
			CYMENEX.IxriVik.Model.Paragraph lastParagraph = ActivePieceTable.Paragraphs.Last;
			lastParagraph.ParagraphStyleIndex = 0;
			lastParagraph.ParagraphProperties.Reset();
			CYMENEX.IxriVik.Model.TabFormattingInfo tabs = lastParagraph.Tabs.GetTabs();
			tabs.Clear();
			lastParagraph.Tabs.SetTabs(tabs);
			if (lastParagraph.IsInList())
				ActivePieceTable.RemoveNumberingFromParagraph(lastParagraph);
		}
		/// <summary>
		/// True when the range covers the whole document, or when it is a caret in an empty piece
		/// table.
		/// </summary>
		protected internal virtual bool IsResetLastParagraph(CYMENEX.IxriVik.Model.SelectionRange selectionRange) {
			if (IsWholeDocumentSelected(selectionRange))
				return true;
			if (selectionRange.Length == 0 && DocumentModel.ActivePieceTable.IsEmpty)
				return true;
			return false;
		}
		protected virtual bool IsWholeDocumentSelected(CYMENEX.IxriVik.Model.SelectionRange selectionRange) {
			CYMENEX.IxriVik.Model.DocumentLogPosition from = selectionRange.From;
			// The range must reach one past the document end position. Example: start 0 and end
			// 100 need a length of 101.
			CYMENEX.IxriVik.Model.DocumentLogPosition to = selectionRange.From + selectionRange.Length;
			return from == ActivePieceTable.DocumentStartLogPosition && to == ActivePieceTable.DocumentEndLogPosition + 1;
		}
		protected internal override bool CanChangePosition(CYMENEX.IxriVik.Model.DocumentModelPosition pos) {
			CYMENEX.IxriVik.Model.Selection selection = DocumentModel.Selection;
			// For a single caret, editing is checked from the caret through the runs skipped as
			// hidden or marked deleted, plus one position; any other selection uses the base
			// check.
			if (selection.Items.Count == 1 && selection.Items[0].Length == 0) {
				CYMENEX.IxriVik.Model.DocumentLogPosition selectionStart = selection.Items[0].Start;
				CYMENEX.IxriVik.Model.DocumentLogPosition lastInvisibleRunLogPosition = TrySkipInvisibleAndMarkedForDeletionRuns(selectionStart);
				return IsContentEditable && ActivePieceTable.CanEditRange(selectionStart, lastInvisibleRunLogPosition + 1);
			}
			return base.CanChangePosition(pos);
		}
	}
	public class DeleteCoreCommand : DeleteSelectionCommandBase {
		public DeleteCoreCommand(IRichEditControl control)
			: base(control) {
		}
		public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_Delete; } }
		public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return CYMENEX.IxriVik.Localization.IxriVikStringId.MenuCmd_DeleteDescription; } }
		/// <summary>
		/// The start position is treated as current only when the selection starts and ends inside
		/// the same cell.
		/// </summary>
		protected internal override bool TreatStartPositionAsCurrent { get { return IsSelectionInOneCell(); } }
		protected internal override void ModifyModel() {
			CYMENEX.IxriVik.Model.Selection selection = DocumentModel.Selection;
			// A caret is stretched forward so that the next visible position is deleted together
			// with any invisible runs before it. Example: a caret at 50 before an invisible run of
			// length 3 moves to 53, then 54, so 4 positions are deleted. If the result passes the
			// document end, the selection stays collapsed and the base clamp applies.
			if (selection.Length == 0) {
				CYMENEX.IxriVik.Model.DocumentLogPosition selectionEnd = selection.End;
				if (selectionEnd <= ActivePieceTable.DocumentEndLogPosition) {
					selectionEnd = TrySkipInvisibleNavigationRuns(selectionEnd);
					selectionEnd++;
					if (selectionEnd <= ActivePieceTable.DocumentEndLogPosition)
						selection.End = selectionEnd;
				}
			}
			base.ModifyModel();
		}
		bool IsSelectionInOneCell() {
			CYMENEX.IxriVik.Model.RunInfo runInfo = DocumentModel.Selection.Interval;
			CYMENEX.IxriVik.Model.Paragraph startParagraph = runInfo.Start.Paragraph;
			CYMENEX.IxriVik.Model.Paragraph endParagraph = runInfo.End.Paragraph;
			// True when the start and end paragraphs belong to the same cell.
			return startParagraph.GetCell() == endParagraph.GetCell();
		}
	}
	public class CommentDeleteCoreCommand : DeleteCoreCommand {
		public CommentDeleteCoreCommand(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// The base check must pass first; in the reviewing pane the bookmark under the selection
		/// must also be comment content, and outside it the base result alone decides.
		/// </summary>
		protected internal override bool CanChangePosition(CYMENEX.IxriVik.Model.DocumentModelPosition pos) {
			if (!base.CanChangePosition(pos))
				return false;
			return CanChangePositionCore();
		}
		bool CanChangePositionCore() {
			if (DocumentModel.IsReviewingPane) {
				CYMENEX.IxriVik.Model.Selection selection = DocumentModel.Selection;
				CYMENEX.IxriVik.Model.Bookmark bookmark = ActivePieceTable.Bookmarks.GetBookmarkFromSelection(selection);
				return CommentsCreator.IsCommentContent(bookmark);
			}
			return true;            
		}
	}
}
