/*
 * Composite command that rejects the revision at the current position and then moves to the next
 * revision, by running two child commands in sequence. It is enabled if any child is available and
 * executes every available child. If only the next-change command is available, it still moves on
 * without rejecting anything.
 */
#region Using Directives

using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Commands.Multithreaded;
using CYMENEX.Office;

#endregion

namespace CYMENEX.IxriVik.Commands {
	#region RejectAndMoveToNextChangeCommand
	public class RejectAndMoveToNextChangeCommand : MultiCommand {
		public RejectAndMoveToNextChangeCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_RejectAndMoveToNextRevision; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_RejectAndMoveToNextRevisionDescription; } }
		protected internal override MultiCommandUpdateUIStateMode UpdateUIStateMode { get { return MultiCommandUpdateUIStateMode.EnableIfAnyAvailable; } }
		protected internal override MultiCommandExecutionMode ExecutionMode { get { return MultiCommandExecutionMode.ExecuteAllAvailable; } }
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.RejectAndMoveToNextChange; } }
		[Description("")]
		public override string ImageName { get { return "TrackingChanges_Reject"; } }
		[Description("")]
		public override string KeyTip { get { return "M"; } }
		#endregion
		/// <summary>
		/// Order matters: the reject command runs before NextChangeCommand, so the current revision
		/// is rejected before the selection moves.
		/// </summary>
		protected internal override void CreateCommands() {
			Commands.Add(new RejectCurrentChangeCommand(Control));
			Commands.Add(new NextChangeCommand(Control));
		}
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			// Runs after base.UpdateUIState, so state.Enabled already reflects the children.
			// Feeding it into the condition means the result also requires at least one available
			// child, besides editability and unenforced protection.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, IsContentEditable && !DocumentModel.ProtectionProperties.EnforceProtection && state.Enabled);
			state.Enabled = state.Enabled && RichEditControlCompatibility.UseTrackChanges;
			state.Visible = state.Visible && RichEditControlCompatibility.UseTrackChanges;
		}
	}
	#endregion
}
