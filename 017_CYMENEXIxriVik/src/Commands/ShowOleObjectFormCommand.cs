/*
 * Opens the control's insert-object form from a menu item with a fixed caption, description, image
 * name and ID. The item is enabled only when the content is editable, and the control shows the
 * form.
 */
namespace CYMENEX.IxriVik.Commands {
	using System.ComponentModel;
	using CYMENEX.Utils.Commands;
	using CYMENEX.IxriVik.Localization;
	public class ShowOleObjectFormCommand : RichEditMenuItemSimpleCommand {
		public ShowOleObjectFormCommand(IRichEditControl control)
			: base(control) {
		}
		[ 
#region Obfuscation
		DescriptionAttribute("CYMENEX.IxriVik.Core")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.ShowInsertObjectForm; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandInsertObject")
#endregion Obfuscation
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_InsertObject; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandInsertObjectDescription")
#endregion Obfuscation
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_InsertObjectDescription; } }
		[ 
#region Obfuscation
		DescriptionAttribute("Object")
#endregion Obfuscation
		]
		public override string ImageName { get { return "Object"; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			// Only editability is checked here; unlike the watermark commands, comment piece
			// tables are not excluded.
			state.Enabled = CheckIsContentEditable();
		}
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			Control.ShowInsertObjectForm();
		}
	}
}
