/*
 * Opens the in-place editor of a combo box content control by activating the content control hot
 * zone taken from the active view's last selection layout.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;

namespace CYMENEX.IxriVik.Commands {
	#region ContentControlComboBoxOpenEditorCommand
	public class ContentControlComboBoxOpenEditorCommand : ContentControlBaseCommand {
		public ContentControlComboBoxOpenEditorCommand(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id { get { return RichEditCommandId.ContentControlComboBoxOpenEditor; } }
		protected override void SafeEditorAction() {
			// The hot zone comes from the layout of the last selection; when it is null, nothing
			// is activated.
			ContentControlHotZone contentControlHotZone = InnerControl.ActiveView.SelectionLayout.LastDocumentSelectionLayout.ContentControlHotZone;
			if(contentControlHotZone != null)
				contentControlHotZone.Activate();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			// The third argument enables the command only while the combo box editor is not
			// already active; otherwise the default capability restriction decides.
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, !InnerControl.IsContentControlComboBoxInplaceEditorActive);
		}
	}
	#endregion
}
