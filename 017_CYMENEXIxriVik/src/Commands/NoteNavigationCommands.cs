/*
 * Moves the caret to the next or previous note relative to its current place. The selection is
 * first mapped to a main-document position, even when it is in a header, footer, comment, text box
 * or note. A subclass then finds the neighbouring note in its collection. The selection jumps
 * either into that note's own text or to its reference in the main text. NotesNavigationCommand
 * shares the footnote availability rule.
 */
namespace CYMENEX.IxriVik.Commands {
	using System.ComponentModel;
	using CYMENEX.Utils.Commands;
	using CYMENEX.IxriVik.Layout;
	using CYMENEX.IxriVik.Localization;
	using CYMENEX.IxriVik.Model;
	#region NoteNavigationCommandBase
	public abstract class NoteNavigationCommandBase : RichEditSelectionCommand {
		#region Constructor
		protected NoteNavigationCommandBase(IRichEditControl control) : base(control) { }
		#endregion
		#region Properties
		protected internal override bool TryToKeepCaretX { get { return false; } }
		protected internal override bool TreatStartPositionAsCurrent { get { return true; } }
		protected internal override bool ExtendSelection { get { return true; } }
		protected internal override DocumentLayoutDetailsLevel UpdateCaretPositionBeforeChangeSelectionDetailsLevel { get { return DocumentLayoutDetailsLevel.Page; } }
		/// <summary>
		/// Null here; every concrete command must override it, because GetNote in the next and
		/// previous bases dereferences it.
		/// </summary>
		protected internal virtual NoteCollection NoteCollection { get { return null; } }
		/// <summary>
		/// When true, the caret goes into the note body; when false, it goes to the note's
		/// reference in the main text.
		/// </summary>
		protected internal virtual bool IsPutSelectionInNote { get { return false; } }
		#endregion
		/// <summary>
		/// The position comes from the passed selection, but the base receives
		/// DocumentModel.Selection, because SetSelection may have switched the active piece table
		/// and moved the selection. When no note is found, the selection is left unchanged.
		/// </summary>
		protected internal override void ChangeSelection(Selection selection) {
			DocumentLogPosition pos = GetLogPositionInMainDocument(selection);
			Note note = GetNote(pos);
			if (note != null)
				SetSelection(note);
			base.ChangeSelection(DocumentModel.Selection);
		}
		void SetSelection(Note note) {
			DocumentLogPosition position;
			// Entering a note means making its piece table active and placing the caret at its
			// first position.
			if (IsPutSelectionInNote) {
				DocumentModel.SetActivePieceTable(note.PieceTable, null);
				position = note.PieceTable.DocumentStartLogPosition;
			}
			else {
				// The main piece table must be active, because the referenced run's position is
				// looked up in the active piece table.
				if (!ActivePieceTable.IsMain)
					DocumentModel.SetActivePieceTable(DocumentModel.MainPieceTable, null);
				TextRunBase run = note.GetReferencedRun();
				position = ActivePieceTable.GetRunLogPosition(run);
			}
			// Start and End get the same value, which leaves a collapsed caret.
			DocumentModel.Selection.Start = position;
			DocumentModel.Selection.End = position;
		}
		/// <summary>
		/// Maps any selection to a main-document position so notes can be searched in one order.
		/// For example, a caret in a header maps to the first paragraph of that header's section,
		/// and a caret in a note maps to the note's reference position. Content of an unknown or
		/// mismatched type falls back to DocumentLogPosition.Zero.
		/// </summary>
		public DocumentLogPosition GetLogPositionInMainDocument(Selection selection) {
			PieceTable pieceTable = selection.PieceTable;
			if (pieceTable.IsMain)
				return selection.NormalizedStart;
			else if (pieceTable.IsHeaderFooter) {
				SectionHeaderFooterBase headerFooter = pieceTable.ContentType as SectionHeaderFooterBase;
				if (headerFooter == null)
					return DocumentLogPosition.Zero;
				Section section = headerFooter.GetSection();
				// A header or footer has no position in the main text, so the position of its
				// section's first paragraph is used.
				ParagraphIndex paragraphIndex = section.FirstParagraphIndex;
				return DocumentModel.MainPieceTable.Paragraphs[paragraphIndex].LogPosition;
			}
			else if (pieceTable.IsComment) {
				CommentContentType content = pieceTable.ContentType as CommentContentType;
				if (content == null)
					return DocumentLogPosition.Zero;
				// A comment maps to the start of the range it is attached to.
				return content.ReferenceComment.Start;
			}
			else if (pieceTable.IsTextBox) {
				ShapeTextBoxContentType content = pieceTable.ContentType as ShapeTextBoxContentType;
				if (content == null)
					return DocumentLogPosition.Zero;
				// A text box maps to the position of the object that owns its piece table.
				return content.PieceTableObject.GetPosition().LogPosition;
			}
			else if (pieceTable.IsNote) {
				Note note = pieceTable.ContentType as Note;
				if (note == null)
					return DocumentLogPosition.Zero;
				return note.GetReferenceDocumentLogPosition();
			}
			else
				return DocumentLogPosition.Zero;
		}
		#region Virtual methods and properties
		public abstract Note GetNote(DocumentLogPosition logPosition);
		#endregion
		/// <summary>
		/// Every position is accepted and returned unchanged; the actual move happens in
		/// ChangeSelection.
		/// </summary>
		protected internal override bool CanChangePosition(DocumentModelPosition pos) {
			return true;
		}
		protected internal override DocumentLogPosition ChangePosition(DocumentModelPosition pos) {
			return pos.LogPosition;
		}
	}
	#endregion
	#region NextNoteCommandBase
	public abstract class NextNoteCommandBase : NoteNavigationCommandBase {
		public NextNoteCommandBase(IRichEditControl control) : base(control) { }
		/// <summary>
		/// Searches the subclass's collection from the mapped main-document position.
		/// </summary>
		public override Note GetNote(DocumentLogPosition logPosition) {
			return NoteCollection.GetNextNote(logPosition, false);
		}
	}
	#endregion
	#region PreviousNoteCommandBase
	public abstract class PreviousNoteCommandBase : NoteNavigationCommandBase {
		public PreviousNoteCommandBase(IRichEditControl control) : base(control) { }
		public override Note GetNote(DocumentLogPosition logPosition) {
			return NoteCollection.GetPreviousNote(logPosition);
		}
	}
	#endregion
	#region NextFootnoteCommand
	public class NextFootnoteCommand : NextNoteCommandBase {
		public NextFootnoteCommand(IRichEditControl control) : base(control) { }
		protected internal override NoteCollection NoteCollection { get { return DocumentModel.Footnotes; } }
		/// <summary>
		/// From inside a footnote, the next footnote is entered directly; from anywhere else, the
		/// caret goes to that footnote's reference.
		/// </summary>
		protected internal override bool IsPutSelectionInNote { get { return ActivePieceTable.IsFootNote; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandNextFootnote")
#endregion Obfuscation
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_NextFootnote; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandNextFootnoteDescription")
#endregion Obfuscation
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_NextFootnoteDescription; } }
		[ 
#region Obfuscation
		DescriptionAttribute("CYMENEX.IxriVik.Core")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.NextFootnote; } }
		[ 
#region Obfuscation
		DescriptionAttribute("NextFootnote")
#endregion Obfuscation
		]
		public override string ImageName { get { return "NextFootnote"; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// The enabled state follows the document's footnote capability.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.FootNotes);
		}
	}
	#endregion
	#region NotesNavigationCommand
	public class NotesNavigationCommand : RichEditMenuItemSimpleCommand {
		public NotesNavigationCommand(IRichEditControl control)
			: base(control) {
		}
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandNextFootnote")
#endregion Obfuscation
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_NextFootnote; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandNextFootnoteDescription")
#endregion Obfuscation
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_NextFootnoteDescription; } }
		[ 
#region Obfuscation
		DescriptionAttribute("CYMENEX.IxriVik.Core")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.NotesNavigation; } }
		[ 
#region Obfuscation
		DescriptionAttribute("NextFootnote")
#endregion Obfuscation
		]
		public override string ImageName { get { return "NextFootnote"; } }
		/// <summary>
		/// Uses the same footnote capability rule as NextFootnoteCommand.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.FootNotes);
		}
		protected internal override void ExecuteCore() {
		}
	}
	#endregion
}
