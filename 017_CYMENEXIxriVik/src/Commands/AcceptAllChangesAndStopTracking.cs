/*
 * Menu command that accepts all tracked revisions and then turns change tracking off, with both
 * steps in one document-model update batch. UpdateUIStateCore decides whether it is offered from
 * the track-changes capability, editability and protection. ExecuteCore does the work when the
 * command runs.
 */
#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;

using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office.Services;
using CYMENEX.Export;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Services;

#endregion

namespace CYMENEX.IxriVik.Commands {
	#region AcceptAllChangesAndStopTracking
	/// <summary>
	/// Accepts every tracked revision, whatever the author filter shows, then turns change
	/// tracking off.
	/// </summary>
	public class AcceptAllChangesAndStopTracking : RichEditMenuItemSimpleCommand {
		public AcceptAllChangesAndStopTracking(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_AcceptAllChangesAndStopTracking; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_AcceptAllChangesAndStopTrackingDescription; } }
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.AcceptAllChangesAndStopTracking; } }
		[Description("")]
		public override string KeyTip { get { return "S"; } }
		#endregion
		/// <summary>
		/// Offering the command needs the track-changes capability, editable content and no
		/// enforced protection. The compatibility flag is then ANDed into Enabled and Visible, so
		/// it can only disable or hide the command, never re-enable it.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, IsContentEditable && !DocumentModel.ProtectionProperties.EnforceProtection);
			state.Enabled = state.Enabled && RichEditControlCompatibility.UseTrackChanges;
			state.Visible = state.Visible && RichEditControlCompatibility.UseTrackChanges;
		}
		protected internal override void ExecuteCore() {
			DocumentModel.BeginUpdate();
			try {
				// The revision list is fetched once, and its count is read before the first
				// AcceptChanges call.
				List<IRevisionInfo> revisions = DocumentModel.GetRevisions();
				int count = revisions.Count;
				for (int i = 0; i < count; i++) {
					IRevisionInfo info = revisions[i];
					info.AcceptChanges();
				}
				// Tracking is switched off only after every revision has been accepted and before
				// EndUpdate, so both changes land in the same update batch.
				DocumentModel.DocumentTrackChangesOptions.Enabled = false;
			}
			finally {
				// EndUpdate sits in finally so BeginUpdate is always matched, even if accepting a
				// revision throws.
				DocumentModel.EndUpdate();
			}
		}
	}
	#endregion
}
