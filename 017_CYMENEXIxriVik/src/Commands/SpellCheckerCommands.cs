/*
 * Defines the spell-checking commands for a rich edit control: one runs a full check, and four act
 * on the misspelled interval found by GetMisspelledInterval (ignore once, ignore all, add to
 * dictionary, delete a repeated word). Each command works the same way. UpdateUIStateCore narrows
 * the base state, so the command is enabled only when an interval of the right error type exists.
 * ExecuteCore then reads that interval again and passes its text or positions to SpellChecker or
 * to the active piece table.
 */
using System.Resources;
using System.ComponentModel;
using System.Collections.Generic;

using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraSpellChecker;
using CYMENEX.XtraSpellChecker.Parser;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.SpellChecker;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.Commands {
	#region CheckSpellingCommand
	/// <summary>
	/// Starts a check of the whole control rather than acting on one interval, and is marked as
	/// showing a modal dialog.
	/// </summary>
	public class CheckSpellingCommand : SpellCheckerCommandBase {
		public CheckSpellingCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[
		Description("Gets a string resource identifier of a menu caption corresponding to CheckSpellingCommand.")
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_CheckSpelling; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_CheckSpellingDescription; } }
		[Description("Gets the name of the resource image corresponding to CheckSpellingCommand.")]
		public override string ImageName { get { return "SpellCheck"; } }
		[Description("Gets the ID of the CheckSpellingCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.CheckSpelling; } }
		[Description("Gets whether the focus should be set to the command owner after a command is executed.")]
		public override bool ShowsModalDialog { get { return true; } }
		#endregion
		protected internal override void ExecuteCore() {
			// The control itself is passed, so SpellChecker decides where checking starts and how
			// results are shown.
			SpellChecker.Check(Control);
		}
		public override string KeyTip { get { return "S"; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// The &= keeps any disabled state from the base, so this override can only turn the
			// command off, never on.
			state.Enabled &= IsContentEditable && CanEditSelection();
		}
	}
	#endregion
	#region IgnoreAllMisspellingsCommand
	public class IgnoreAllMisspellingsCommand : SpellCheckerCommandBase {
		public IgnoreAllMisspellingsCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_IgnoreAllMistakenWords; } }
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_IgnoreAllMistakenWordsDescription; } }
		public override RichEditCommandId Id { get { return RichEditCommandId.IgnoreAllMisspellings; } }
		#endregion
		protected internal override void ExecuteCore() {
			// ExecuteCore assumes UpdateUIStateCore has already ensured that an interval exists.
			MisspelledInterval misspelledInterval = GetMisspelledInterval();
			// The interval is removed from the active piece table's misspelled list before its
			// text is read and passed to IgnoreAll.
			ActivePieceTable.SpellCheckerManager.MisspelledIntervals.Remove(misspelledInterval);
			string text = GetMisspelledWord(misspelledInterval);
			SpellChecker.IgnoreAll(Control, text);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			MisspelledInterval misspelledInterval = GetMisspelledInterval();
			// Only plain spelling errors qualify, so a repeated-word error under the caret leaves
			// this command disabled.
			state.Enabled &= ((misspelledInterval != null) && (misspelledInterval.ErrorType == SpellingError.Spelling));
		}
	}
	#endregion
	#region IgnoreMisspellingCommand
	public class IgnoreMisspellingCommand : SpellCheckerCommandBase {
		public IgnoreMisspellingCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_IgnoreMistakenWord; } }
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_IgnoreMistakenWordDescription; } }
		public override RichEditCommandId Id { get { return RichEditCommandId.IgnoreMisspelling; } }
		#endregion
		protected internal override void ExecuteCore() {
			MisspelledInterval misspelledInterval = GetMisspelledInterval();
			string text = GetMisspelledWord(misspelledInterval);
			// Passes clones of the interval's start and end, wrapped as DocumentPositions, so
			// SpellChecker gets its own position objects rather than the interval's.
			SpellChecker.Ignore(Control, text, new DocumentPosition(misspelledInterval.Interval.Start.Clone()), new DocumentPosition(misspelledInterval.Interval.End.Clone()));
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// Any error type enables this command, including repeated words, unlike Ignore All and
			// Add to Dictionary.
			state.Enabled &= GetMisspelledInterval() != null;
		}
	}
	#endregion
	#region AddWordToDictionaryCommand
	public class AddWordToDictionaryCommand : SpellCheckerCommandBase {
		public AddWordToDictionaryCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_AddWordToDictionary; } }
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_AddWordToDictionaryDescription; } }
		public override RichEditCommandId Id { get { return RichEditCommandId.AddWordToDictionary; } }
		#endregion
		protected internal override void ExecuteCore() {
			MisspelledInterval misspelledInterval = GetMisspelledInterval();
			string misspelledWord = GetMisspelledWord(misspelledInterval);
			// The culture comes from GetActualCulture for this interval, so the word goes to the
			// dictionary that matches that culture.
			SpellChecker.AddToDictionary(misspelledWord, GetActualCulture(misspelledInterval));
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			MisspelledInterval misspelledInterval = GetMisspelledInterval();
			// Also requires that SpellChecker reports the interval's culture as accepting
			// additions. Otherwise the command stays disabled even for a real spelling error.
			state.Enabled &= (misspelledInterval != null) &&
				(misspelledInterval.ErrorType == SpellingError.Spelling) &&
				SpellChecker.CanAddToDictionary(GetActualCulture(misspelledInterval));
		}
	}
	#endregion
	#region DeleteRepeatedWordCommand
	public class DeleteRepeatedWordCommand : SpellCheckerCommandBase {
		public DeleteRepeatedWordCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_DeleteRepeatedWordDescription; } }
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_DeleteRepeatedWord; } }
		public override RichEditCommandId Id { get { return RichEditCommandId.DeleteRepeatedWord; } }
		#endregion
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			MisspelledInterval misspelledInterval = GetMisspelledInterval();
			// The command needs editable content, a repeated-word error and an editable range,
			// because ExecuteCore deletes text from the piece table.
			state.Enabled &= IsContentEditable && misspelledInterval != null && misspelledInterval.ErrorType == SpellingError.SpellingRepeatedWord && ActivePieceTable.CanEditRange(misspelledInterval.Start, misspelledInterval.End);
		}
		protected internal override void ExecuteCore() {
			// BeginUpdate batches the deletion, and the finally block ensures EndUpdate runs even
			// if the delete throws.
			DocumentModel.BeginUpdate();
			try {
				MisspelledInterval mi = GetMisspelledInterval();
				RichEditSpellCheckController controller = new RichEditSpellCheckController(Control);
				DocumentModelPosition start = mi.Interval.Start.Clone();
				DocumentModelPosition end = mi.Interval.End.Clone();
				// The clones go to the controller, which may move them before the delete. The
				// length is taken afterwards: a start at 10 and an end at 15 delete 5 characters
				// from position 10.
				controller.PreparePositionsForDelete(start, end);
				this.ActivePieceTable.DeleteContent(start.LogPosition, end.LogPosition - start.LogPosition, Model.DeleteContentFlags.None);
			}
			finally {
				DocumentModel.EndUpdate();
			}
			// Runs only after EndUpdate and only if no exception escaped. It forces layout of the
			// visible area so the view reflects the deletion.
			this.ActiveView.EnforceFormattingCompleteForVisibleArea();
		}
	}
	#endregion
}
