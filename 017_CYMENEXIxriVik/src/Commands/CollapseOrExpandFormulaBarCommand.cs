/*
 * Toggles a formula bar between expanded and collapsed through a service looked up on the control.
 * The menu item is always enabled and visible; the caption, description and command ID are fixed
 * values.
 */
namespace CYMENEX.IxriVik.Commands {
	using System.ComponentModel;
	using CYMENEX.IxriVik.Localization;
	public class CollapseOrExpandFormulaBarCommand : RichEditMenuItemSimpleCommand {
		public CollapseOrExpandFormulaBarCommand(IRichEditControl control) : base(control) { }
		[ 
#region Obfuscation
		Description("Gets a string resource identifier of a menu caption corresponding to CollapseOrExpandFormulaBarCommand.")
#endregion Obfuscation
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_CollapseOrExpandFormulaBar; } }
		[ 
#region Obfuscation
		Description("Gets a string resource identifier of a command description.")
#endregion Obfuscation
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_CollapseOrExpandFormulaBarDescription; } }
		[ 
#region Obfuscation
		Description("Gets the ID of the CollapseOrExpandFormulaBarCommand.")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.CollapseOrExpandFormulaBar; } }
		protected internal override void ExecuteCore() {
			// The formula bar is reached through the control's services instead of a direct
			// reference; when the lookup returns null, execution silently does nothing.
			IFormulaBarExpandControl control = (IFormulaBarExpandControl)Control.GetService(typeof(IFormulaBarExpandControl));
			if(control != null)
				control.IsExpand = !control.IsExpand;
		}
		/// <summary>
		/// No editability or capability test is made, so document state never disables this item.
		/// </summary>
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			CheckExecutedAtUIThread();
			state.Enabled = true;
			state.Visible = true;
		}
	}
}
