/*
 * Removes the document's watermark through its watermark manager, and supplies a fixed caption,
 * description, image name and ID for the menu item. The item is enabled only when the content is
 * editable and the active piece table is not a comment.
 */
namespace CYMENEX.IxriVik.Commands {
	using System.ComponentModel;
	using CYMENEX.Utils.Commands;
	using CYMENEX.IxriVik.Localization;
	public class DeleteWatermarkCommand : RichEditMenuItemSimpleCommand {
		#region Constructor
		public DeleteWatermarkCommand(IRichEditControl control) : base(control) { }
		#endregion
		#region Properties
		[ 
#region Obfuscation
		DescriptionAttribute("CYMENEX.IxriVik.Core")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.DeleteWatermark; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandDeleteWatermark")
#endregion Obfuscation
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_DeleteWatermark; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandDeleteWatermarkDescription")
#endregion Obfuscation
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_DeleteWatermarkDescription; } }
		[ 
#region Obfuscation
		DescriptionAttribute("DeleteWatermark")
#endregion Obfuscation
		]
		public override string ImageName { get { return "DeleteWatermark"; } }
		#endregion
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			// Both conditions must hold: editable content is not enough when the active piece
			// table belongs to a comment.
			state.Enabled = CheckIsContentEditable() && !ActivePieceTable.IsComment;
		}
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			Control.Document.WatermarkManager.Remove();
		}
	}
}
