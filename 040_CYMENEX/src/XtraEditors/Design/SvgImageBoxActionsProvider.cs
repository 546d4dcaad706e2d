/*
 * Design-time smart-tag actions for an SvgImageBox. One opens the editor registered for the
 * SvgImageBox type on the whole control, and the other edits its SvgImage property through the
 * control's designer.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraEditors.Design {
	class SvgImageBoxActionsProvider : ControlActions {
		#region ActionMethod
		public void Customize(IComponent component) {
			SvgImageBox ctrl = component as SvgImageBox;
			// The editor is looked up by type, not by instance.
			UITypeEditor editor = TypeDescriptor.GetEditor(typeof(SvgImageBox), typeof(UITypeEditor)) as UITypeEditor;
			editor.EditValue(ctrl.Site, ctrl);
		}
		public void ChooseSvgImage(IComponent component) {
			SvgImageBox ctrl = component as SvgImageBox;
			EditorContextHelper.EditValue(GetDesigner(ctrl), ctrl, "SvgImage");
		}
		#endregion ActionMethod
	}
}
