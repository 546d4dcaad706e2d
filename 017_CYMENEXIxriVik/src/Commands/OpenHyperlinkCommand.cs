/*
 * Opens the hyperlink under the selection by passing the source that the base found to the inner
 * control's hyperlink click handler.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.Commands {
	#region OpenHyperlinkCommand
	public class OpenHyperlinkCommand : RichEditHyperlinkCommandBase {
		public OpenHyperlinkCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets a string resource identifier of a menu caption corresponding to OpenHyperlinkCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_OpenHyperlink; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_OpenHyperlinkDescription; } }
		[Description("Gets the ID of the OpenHyperlinkCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.OpenHyperlink; } }
		#endregion
		protected internal override void ExecuteCore() {
			// HyperlinkSource is null when the selection holds no link or several different links.
			// In that case the UI state disables the command.
			Control.InnerControl.OnHyperlinkClick(HyperlinkSource, false);
		}
	}
	#endregion
}
