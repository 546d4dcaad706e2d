/*
 * Two commands that lock and unlock tracked-changes protection, built on the protect and unprotect
 * base commands. Lock is offered only while no protection is enforced and reports TrackedChanges
 * as its protection type. Unlock is offered only while protection is enforced and its type is
 * TrackedChanges. Their extra conditions on EnforceProtection are opposite.
 */
#region Using Directives

using System.ComponentModel;

using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Commands.Multithreaded;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Services;

#endregion

namespace CYMENEX.IxriVik.Commands {
	#region LockTrackingCommand
	public class LockTrackingCommand : ProtectedDocumentCommandBase {
		public LockTrackingCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		/// <summary>
		/// Tells the protect base command which kind of protection this command deals with.
		/// </summary>
		protected override DocumentProtectionType ProtectionType { get { return DocumentProtectionType.TrackedChanges; } }
		[Description("")]
		public override string KeyTip { get { return "L"; } }
		#endregion
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// Applied after the base state is computed. It requires the track-changes capability
			// and no enforced protection. The compatibility switch then can only turn Enabled and
			// Visible off.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, !DocumentModel.ProtectionProperties.EnforceProtection);
			state.Enabled = state.Enabled && RichEditControlCompatibility.UseTrackChanges;
			state.Visible = state.Visible && RichEditControlCompatibility.UseTrackChanges;
		}
	}
	#endregion
	#region UnlockTrackingCommand
	public class UnlockTrackingCommand : UnprotectDocumentCommandBase {
		public UnlockTrackingCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		[Description("")]
		public override string KeyTip { get { return "L"; } }
		#endregion
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// Both parts are required. Protection enforced with any type other than TrackedChanges
			// leaves unlocking unavailable here, as does unprotected content.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, DocumentModel.ProtectionProperties.EnforceProtection && DocumentModel.ProtectionProperties.ProtectionType == DocumentProtectionType.TrackedChanges);
			// As in the lock command, the compatibility switch can only narrow the state.
			state.Enabled = state.Enabled && RichEditControlCompatibility.UseTrackChanges;
			state.Visible = state.Visible && RichEditControlCompatibility.UseTrackChanges;
		}
	}
	#endregion
}
