/*
 * Menu command that accepts every tracked revision in the document, whichever authors are
 * currently shown. Change tracking stays as it was. The whole loop runs inside one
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
	#region AcceptAllChangesCommand
	public class AcceptAllChangesCommand : RichEditMenuItemSimpleCommand {
		public AcceptAllChangesCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_AcceptAllChanges; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_AcceptAllChangesDescription; } }
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.AcceptAllChanges; } }
		[Description("")]
		public override string KeyTip { get { return "L"; } }
		#endregion
		/// <summary>
		/// Needs the track-changes capability, editable content and unenforced protection. The
		/// compatibility switch can afterwards only turn Enabled and Visible off.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, IsContentEditable && !DocumentModel.ProtectionProperties.EnforceProtection);
			state.Enabled = state.Enabled && RichEditControlCompatibility.UseTrackChanges;
			state.Visible = state.Visible && RichEditControlCompatibility.UseTrackChanges;
		}
		protected internal override void ExecuteCore() {
			DocumentModel.BeginUpdate();
			try {
				// The list is taken once, before any revision is accepted. The loop bound comes
				// from its count at that moment.
				List<IRevisionInfo> revisions = DocumentModel.GetRevisions();
				int count = revisions.Count;
				// With an empty list the loop body never runs, and the batch just opens and
				// closes.
				for (int i = 0; i < count; i++)
					revisions[i].AcceptChanges();
			}
			finally {
				// In finally, so the update batch is closed even when AcceptChanges throws.
				DocumentModel.EndUpdate();
			}
		}
	}
	#endregion
}
