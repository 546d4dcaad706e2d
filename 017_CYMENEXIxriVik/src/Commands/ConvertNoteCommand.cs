/*
 * Offers a convert-note command that shows only while a note piece table is active. It then runs a
 * model-level command on the current Note.
 */
using System.ComponentModel;

namespace CYMENEX.IxriVik.Commands {
	#region ConvertNoteCommand
	public class ConvertNoteCommand : Internal.ConvertNotesCoreCommand {
		public ConvertNoteCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.ConvertNote; }
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			// The base state is computed first, then overridden so that outside a note the item is
			// both hidden and disabled.
			base.UpdateUIStateCore(state);
			if (!ActivePieceTable.IsNote) {
				state.Visible = false;
				state.Enabled = false;
			}
		}
		protected internal override void ExecuteConvertCommand() {
			// The assertion only fires in debug builds, and release builds pass Note straight to
			// the model command.
			System.Diagnostics.Debug.Assert(Note != null);
			Internal.ConvertNotesCoreModelCommand command = new Internal.ConvertNotesCoreModelCommand(DocumentModel, Note);
			command.Execute();
		}
	}
	#endregion
}
