/*
 * Single toggle command that wraps LockTrackingCommand and UnlockTrackingCommand. One button then
 * locks or unlocks tracked-changes protection, depending on the document's current protection
 * state.
 */
#region Using Directives

using System.ComponentModel;

using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Office.Internal;
using CYMENEX.Export;

#endregion

namespace CYMENEX.IxriVik.Commands {
	#region ToggleLockTrackingCommand
	public class ToggleLockTrackingCommand : MultiCommand {
		public ToggleLockTrackingCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleLockTrackingItem; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_LockTracking; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_LockTrackingDescription; } }
		/// <summary>
		/// Only the first available child runs. Lock needs protection not enforced and unlock needs
		/// it enforced, so a click runs whichever fits the current state.
		/// </summary>
		protected internal override MultiCommandExecutionMode ExecutionMode { get { return MultiCommandExecutionMode.ExecuteFirstAvailable; } }
		/// <summary>
		/// The toggle is enabled if either child is available.
		/// </summary>
		protected internal override MultiCommandUpdateUIStateMode UpdateUIStateMode { get { return MultiCommandUpdateUIStateMode.EnableIfAnyAvailable; } }
		[Description("")]
		public override string ImageName { get { return "TrackingChanges_LockTracking"; } }
		[Description("")]
		public override string KeyTip { get { return "L"; } }
		#endregion
		/// <summary>
		/// Lock is added first, so if both were ever available, locking would run.
		/// </summary>
		protected internal override void CreateCommands() {
			Commands.Add(new LockTrackingCommand(Control));
			Commands.Add(new UnlockTrackingCommand(Control));
		}
	}
	#endregion
}
