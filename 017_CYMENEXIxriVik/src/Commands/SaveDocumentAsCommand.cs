/*
 * Menu command for saving a document under a new name. It supplies the command's id, caption,
 * description, image and key tip. On execution it asks the inner control to save under a new name.
 * The document server's modified flag is cleared only when that call returns true. Its UI state is
 * governed by the SaveAs behavior option.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.Commands {
	#region SaveDocumentAsCommand
	public class SaveDocumentAsCommand : RichEditMenuItemSimpleCommand {
		public SaveDocumentAsCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the SaveDocumentAsCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.FileSaveAs; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to SaveDocumentAsCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SaveDocumentAs; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SaveDocumentAsDescription; } }
		[Description("Gets the name of the resource image corresponding to SaveDocumentAsCommand.")]
		public override string ImageName { get { return "SaveAs"; } }
		/// <summary>
		/// Returning true makes the command run on key up in that environment.
		/// </summary>
		protected override bool ShouldBeExecutedOnKeyUpInSilverlightEnvironment { get { return true; } }
		[Description("Gets whether the focus should be set to the command owner after a command is executed.")]
		public override bool ShowsModalDialog { get { return true; } }
		#endregion
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			// A cancelled or failed save returns false and leaves the modified flag set.
			if (InnerControl.SaveDocumentAs())
				DocumentServer.Modified = false;
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			// The modified flag is not passed here, so Save As stays available for unchanged
			// documents.
			ApplyCommandsRestriction(state, Options.Behavior.SaveAs);
		}
		public override string KeyTip { get { return "A"; } }
	}
	#endregion
}
