/*
 * Editor container helper for HtmlContentControl. It reports the Layout in-place type and forwards
 * editor validation to the owning control.
 */
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Container;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors {
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class HtmlContentControlContainerHelper: EditorContainerHelper {
		public HtmlContentControlContainerHelper(HtmlContentControl owner): base(owner) { 
		}
		public override InplaceType InplaceContainerType {
			get { return InplaceType.Layout; }
		}
		protected HtmlContentControl Owner { get { return base.Owner as HtmlContentControl; } }

		/// <summary>
		/// An empty override, so no invalid-value event is raised from this helper.
		/// </summary>
		protected override void RaiseInvalidValueException(InvalidValueExceptionEventArgs e) {
		}

		protected override void RaiseValidatingEditor(BaseContainerValidateEditorEventArgs va) {
			Owner.RaiseValidatingEditor(va);
		}
	}
}
