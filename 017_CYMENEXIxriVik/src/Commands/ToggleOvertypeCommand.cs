/*
 * Menu command that flips the control between insert and overtype typing. It reports the current
 * mode as its checked state and is enabled only when the control allows overtype.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.Commands {
	#region ToggleOvertypeCommand
	public class ToggleOvertypeCommand : RichEditMenuItemSimpleCommand {
		public ToggleOvertypeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the ToggleOvertypeCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleOvertype; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleOvertypeCommand.")]
		public override Localization.IxriVikStringId MenuCaptionStringId { get { return Localization.IxriVikStringId.MenuCmd_ToggleOvertype; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override Localization.IxriVikStringId DescriptionStringId { get { return Localization.IxriVikStringId.MenuCmd_ToggleOvertypeDescription; } }
		#endregion
		/// <summary>
		/// Inverts the current mode, so two successive runs return the control to the mode it
		/// started in.
		/// </summary>
		protected internal override void ExecuteCore() {
			Control.Overtype = !Control.Overtype;
		}
		/// <summary>
		/// All three flags are assigned outright rather than combined with earlier values: Visible
		/// is always true, Enabled follows OvertypeAllowed and Checked mirrors Overtype.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = Control.OvertypeAllowed;
			state.Visible = true;
			state.Checked = Control.Overtype;
		}
	}
	#endregion
}
