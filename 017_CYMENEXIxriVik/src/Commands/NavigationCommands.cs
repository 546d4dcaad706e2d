/*
 * Concrete commands for moving between footnotes and endnotes and for showing the note that
 * belongs to the caret position. Each subclass supplies four things to a shared navigation base:
 * the note collection to search, a test on the active piece table, its localized caption and
 * description ids with its command id, and the document capability that gates it in
 * UpdateUIStateCore. ShowNotesCommand picks footnotes or endnotes from its ShowFootnoteArea flag,
 * which GetNote resets from the active piece table before it searches. ShowNoteCommand reuses that
 * logic and only changes the caption, the id and the visibility.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using System.ComponentModel;
using System.Linq;

namespace CYMENEX.IxriVik.Commands {
	#region NextEndnoteCommand
	/// <summary>
	/// Next-note navigation over DocumentModel.Endnotes, where the caret counts as being in a note
	/// only when the active piece table is an endnote.
	/// </summary>
	public class NextEndnoteCommand : NextNoteCommandBase {
		public NextEndnoteCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override NoteCollection NoteCollection { get { return DocumentModel.Endnotes; } }
		protected internal override bool IsPutSelectionInNote { get { return ActivePieceTable.IsEndNote; } }
		[Description("IxriVikStringId_MenuCmd_NextEndnote")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_NextEndnote; } }
		[Description("IxriVikStringId_MenuCmd_NextEndnoteDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_NextEndnoteDescription; } }
		[Description("RichEditCommandId_NextEndnote")]
		public override RichEditCommandId Id { get { return RichEditCommandId.NextEndnote; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Availability depends only on the EndNotes capability; no caret or selection
			// condition is added here.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.EndNotes);
		}
	}
	#endregion
	#region PreviousFootnoteCommand
	/// <summary>
	/// Previous-note navigation over DocumentModel.Footnotes, where the caret counts as being in a
	/// note only when the active piece table is a footnote.
	/// </summary>
	public class PreviousFootnoteCommand : PreviousNoteCommandBase {
		public PreviousFootnoteCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override NoteCollection NoteCollection { get { return DocumentModel.Footnotes; } }
		protected internal override bool IsPutSelectionInNote { get { return ActivePieceTable.IsFootNote; } }
		[Description("IxriVikStringId_MenuCmd_PreviousFootnote")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_PreviousFootnote; } }
		[Description("IxriVikStringId_MenuCmd_PreviousFootnoteDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_PreviousFootnoteDescription; } }
		[Description("RichEditCommandId_PreviousFootnote")]
		public override RichEditCommandId Id { get { return RichEditCommandId.PreviousFootnote; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.FootNotes);
		}
	}
	#endregion
	#region PreviousEndnoteCommand
	/// <summary>
	/// Same as PreviousFootnoteCommand, but it searches DocumentModel.Endnotes and tests for an
	/// endnote piece table.
	/// </summary>
	public class PreviousEndnoteCommand : PreviousNoteCommandBase {
		public PreviousEndnoteCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override NoteCollection NoteCollection { get { return DocumentModel.Endnotes; } }
		protected internal override bool IsPutSelectionInNote { get { return ActivePieceTable.IsEndNote; } }
		[Description("IxriVikStringId_MenuCmd_PreviousEndnote")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_PreviousEndnote; } }
		[Description("IxriVikStringId_MenuCmd_PreviousEndnoteDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_PreviousEndnoteDescription; } }
		[Description("RichEditCommandId_PreviousEndnote")]
		public override RichEditCommandId Id { get { return RichEditCommandId.PreviousEndnote; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.EndNotes);
		}
	}
	#endregion
	#region ShowNote
	/// <summary>
	/// Looks up one note collection, footnotes or endnotes, chosen by ShowFootnoteArea.
	/// </summary>
	public class ShowNotesCommand : NoteNavigationCommandBase {
		public ShowNotesCommand(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// The collection is read on every access, so changing ShowFootnoteArea switches it at
		/// once: true gives Footnotes, false (the default) gives Endnotes.
		/// </summary>
		protected internal override NoteCollection NoteCollection { get { return ShowFootnoteArea ? DocumentModel.Footnotes : DocumentModel.Endnotes; } }
		/// <summary>
		/// Inverted compared with the other commands: true when the caret is not in any note, for
		/// example in the main text.
		/// </summary>
		protected internal override bool IsPutSelectionInNote { get { return !ActivePieceTable.IsNote; } }
		/// <summary>
		/// Set from outside, and overwritten by GetNote whenever the caret is inside a footnote or
		/// an endnote; anywhere else the last value stays.
		/// </summary>
		public bool ShowFootnoteArea { get; set; }
		[Description("IxriVikStringId_MenuCmd_ShowNotes")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowNotes; } }
		[Description("IxriVikStringId_MenuCmd_ShowNotesDescription")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowNotesDescription; } }
		[Description("RichEditCommandId_ShowNotes")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ShowNotes; } }
		[Description("ShowNotes")]
		public override string ImageName { get { return "ShowNotes"; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Uses the same flag as NoteCollection, so the capability checked is the one for the
			// collection that would be searched.
			DocumentCapability capability = ShowFootnoteArea ? DocumentModel.DocumentCapabilities.FootNotes : DocumentModel.DocumentCapabilities.EndNotes;
			ApplyCommandsRestriction(state, capability);
			// Comments and text boxes disable the command even when the capability allows it.
			if (ActivePieceTable.IsComment || ActivePieceTable.IsTextBox)
				state.Enabled = false;
		}
		/// <summary>
		/// The flag must be set before NoteCollection is read, because the getter picks the
		/// collection from it; with the caret outside any note the flag is left unchanged.
		/// </summary>
		public override Note GetNote(DocumentLogPosition logPosition) {
			if (ActivePieceTable.IsFootNote)
				ShowFootnoteArea = true;
			if (ActivePieceTable.IsEndNote)
				ShowFootnoteArea = false;
			// Takes the first note at or after the position; if none follows, falls back to the
			// last note. With an empty collection the result is null.
			Note result = NoteCollection.GetNextNote(logPosition, true);
			if (result == null)
				result = NoteCollection.LastOrDefault();
			return result;
		}
	}
	#endregion
	#region ShowNote
	/// <summary>
	/// Keeps ShowNotesCommand's note lookup, with a caption that depends on the note type and a
	/// button hidden outside notes.
	/// </summary>
	public class ShowNoteCommand : ShowNotesCommand {
		public ShowNoteCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("IxriVikStringId_ShowNote")]
		public override IxriVikStringId MenuCaptionStringId { get { return ActivePieceTable.IsFootNote ? IxriVikStringId.MenuCmd_ShowFootnote : IxriVikStringId.MenuCmd_ShowEndnote; } }
		[Description("RichEditCommandId_ShowNote")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ShowNote; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// The base runs first, so the capability check and the comment or text-box disabling
			// still apply before visibility is narrowed.
			base.UpdateUIStateCore(state);
			if (!ActivePieceTable.IsNote)
				state.Visible = false;
		}
	}
	#endregion
}
