/*
 * Menu command that rejects only the tracked revisions whose author the annotation options
 * currently show, and leaves other authors' revisions in place. It is offered only while an author
 * filter is active. All rejections happen inside one update batch.
 */
#region Using Directives

using System.Collections.Generic;
using System.ComponentModel;

using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Commands.Multithreaded;
using CYMENEX.Office.Services;
using CYMENEX.Export;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Services;

#endregion

namespace CYMENEX.IxriVik.Commands {
	#region RejectAllChangesShownCommand
	public class RejectAllChangesShownCommand : RichEditMenuItemSimpleCommand {
		public RejectAllChangesShownCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_RejectAllChangesShown; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_RejectAllChangesShownDescription; } }
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.RejectAllChangesShown; } }
		[Description("")]
		public override string KeyTip { get { return "A"; } }
		#endregion
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// The trailing !ShowAllAuthors term disables the command whenever every author is
			// shown, so it is usable only while some authors are hidden. The compatibility switch
			// then can only narrow the state.
			ApplyCommandsRestriction(state, DocumentModel.DocumentCapabilities.TrackChanges, IsContentEditable && !DocumentModel.ProtectionProperties.EnforceProtection && !DocumentModel.AnnotationOptions.ShowAllAuthors);
			state.Enabled = state.Enabled && RichEditControlCompatibility.UseTrackChanges;
			state.Visible = state.Visible && RichEditControlCompatibility.UseTrackChanges;
		}
		protected internal override void ExecuteCore() {
			DocumentModel.BeginUpdate();
			try {
				List<IRevisionInfo> revisions = DocumentModel.GetRevisions();
				int count = revisions.Count;
				for (int i = 0; i < count; i++) {
					IRevisionInfo info = revisions[i];
					// Each revision is checked on its own. With revisions by authors A and B and
					// only B visible, only B's are rejected and A's stay tracked.
					if (DocumentModel.AnnotationOptions.IsAuthorVisible(info.Author))
						info.RejectChanges();
				}
			}
			finally {
				// In finally so BeginUpdate is always balanced, even if a reject throws.
				DocumentModel.EndUpdate();
			}
		}
	}
	#endregion
}
