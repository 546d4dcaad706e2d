/*
 * Opens the control's watermark form from a menu item with a fixed caption, description, image
 * name and ID. It is enabled when the content is editable and the active piece table is not a
 * comment, the same rule DeleteWatermarkCommand uses. The control shows the form.
 */
namespace CYMENEX.IxriVik.Commands {
	using System.ComponentModel;
	using CYMENEX.Utils.Commands;
	using CYMENEX.IxriVik.Localization;
	public class ShowWatermarkFormCommand : RichEditMenuItemSimpleCommand {
		#region Constructor
		public ShowWatermarkFormCommand(IRichEditControl control) : base(control) { }
		#endregion
		#region Properties
		[ 
#region Obfuscation
		DescriptionAttribute("CYMENEX.IxriVik.Core")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.ShowWatermarkForm; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandShowWatermarkForm")
#endregion Obfuscation
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowWatermarkForm; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandShowWatermarkFormDescription")
#endregion Obfuscation
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowWatermarkFormDescription; } }
		[ 
#region Obfuscation
		DescriptionAttribute("EditWatermark")
#endregion Obfuscation
		]
		public override string ImageName { get { return "EditWatermark"; } }
		#endregion
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			// Comments are excluded even when editable, which keeps this item's state matched with
			// DeleteWatermarkCommand.
			state.Enabled = CheckIsContentEditable() && !ActivePieceTable.IsComment;
		}
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			Control.ShowWatermarkForm();
		}
	}
}
