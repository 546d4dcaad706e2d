/*
 * Holds the shared base for footnote and endnote insertion, plus the footnote command. The base
 * passes an optional custom mark to the inner insert step just before running, and collapses the
 * selection to its end instead of deleting it.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands.Internal;

namespace CYMENEX.IxriVik.Commands {
	public abstract class InsertNoteCommandBase : TransactedInsertObjectCommand {
		public InsertNoteCommandBase(IRichEditControl control)
			: base(control) {
		}
		public string CustomMark { get; set; }
		protected internal override void ForceExecuteCore(ICommandUIState state) {
			// The cast assumes the note insert step is at index 1 of Commands.
			InsertNoteCoreCommandBase command = (InsertNoteCoreCommandBase)Commands[1];
			command.CustomMark = CustomMark;
			base.ForceExecuteCore(state);
		}
		/// <summary>
		/// Shrinking the selection to its end keeps any selected text, and the note is inserted
		/// after it.
		/// </summary>
		protected internal override Command CreateDeleteCommand() {
			return new ShrinkSelectionToEndCommand(Control);
		}
	}
	public class InsertFootnoteCommand : InsertNoteCommandBase {
		public InsertFootnoteCommand(IRichEditControl control) : base(control) { }
		[ 
#region Obfuscation
		DescriptionAttribute("CYMENEX.IxriVik.Core")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertFootnote; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertFootnoteCoreCommand(Control);
		}
	}
}
