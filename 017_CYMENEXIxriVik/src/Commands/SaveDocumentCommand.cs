/*
 * Menu command that saves the document through the inner control. The document server's modified
 * flag is cleared only when that save returns true. Its UI state is driven by the Save behavior
 * option together with the current modified flag.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.Commands {
	#region SaveDocumentCommand
	public class SaveDocumentCommand : RichEditMenuItemSimpleCommand {
		public SaveDocumentCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SaveDocumentCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.FileSave; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to SaveDocumentCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SaveDocument; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SaveDocumentDescription; } }
		[Description("Gets the name of the resource image corresponding to SaveDocumentCommand.")]
		public override string ImageName { get { return "Save"; } }
		#endregion
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			// The modified flag is reset only on success, so a failed or cancelled save still
			// counts as unsaved.
			if (InnerControl.SaveDocument())
				DocumentServer.Modified = false;
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			// Unlike Save As, this passes DocumentServer.Modified, so the command's state also
			// reflects whether there are unsaved changes.
			ApplyCommandsRestriction(state, Options.Behavior.Save, DocumentServer.Modified);
		}
		/// <summary>
		/// Single-letter key tip shown for this command.
		/// </summary>
		public override string KeyTip { get { return "S"; } }
	}
	#endregion
}
