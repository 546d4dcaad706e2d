/*
 * Menu command that rejects every tracked revision in the document, whichever authors are
 * currently shown. The tracking setting stays as it was. The loop runs inside a single
 * BeginUpdate/EndUpdate pair.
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
	#region RejectAllChangesCommand
	public class RejectAllChangesCommand : RichEditMenuItemSimpleCommand {
		public RejectAllChangesCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_RejectAllChanges; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_RejectAllChangesDescription; } }
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.RejectAllChanges; } }
		[Description("")]
		public override string KeyTip { get { return "L"; } }
		#endregion
		/// <summary>
		/// Needs the track-changes capability, editable content and unenforced protection. The
		/// compatibility switch can then only turn Enabled and Visible off.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, IsContentEditable && !DocumentModel.ProtectionProperties.EnforceProtection);
			state.Enabled = state.Enabled && RichEditControlCompatibility.UseTrackChanges;
			state.Visible = state.Visible && RichEditControlCompatibility.UseTrackChanges;
		}
		protected internal override void ExecuteCore() {
			DocumentModel.BeginUpdate();
			try {
				// The list is obtained once, before any revision is rejected. The loop bound is
				// its count at that moment.
				List<IRevisionInfo> revisions = DocumentModel.GetRevisions();
				int count = revisions.Count;
				// With no revisions the body never runs, and the batch opens and closes empty.
				for (int i = 0; i < count; i++)
					revisions[i].RejectChanges();
			}
			finally {
				// Closed in finally so the update batch ends even if RejectChanges throws.
				DocumentModel.EndUpdate();
			}
		}
	}
	#endregion
}
