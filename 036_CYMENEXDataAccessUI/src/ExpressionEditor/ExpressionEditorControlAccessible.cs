/*
 * Exposes the expression editor control to accessibility tools with one extra system-alert child.
 * That child's name is the text of the control's first error, which lets accessibility tools read
 * the current expression error.
 */
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.DataAccess.Native.ExpressionEditor;

namespace CYMENEX.DataAccess.UI.ExpressionEditor {
	public sealed class ExpressionEditorControlAccessible : ContainerBaseAccessible {
		ExpressionEditorControl ownerControl;
		public ExpressionEditorControlAccessible(ExpressionEditorControl expressionEditorControl)
			: base(expressionEditorControl) {
			this.ownerControl = expressionEditorControl;
		}
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo info = base.GetChildrenInfo();
			// Declares exactly one system-alert child on top of the base children, matching the
			// alert added in OnChildrenCountChanged.
			info[ChildType.SystemAlert] = 1;
			return info;
		}
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			// The alert is added after the base handling runs, so it is added again on each
			// recount.
			AddChild(new ErrorExpressionSystemAlertAccessible(ownerControl));
		}
		public override void Dispose() {
			ownerControl = null;
			base.Dispose();
		}
		public sealed class ErrorExpressionSystemAlertAccessible : BaseAccessible {
			public const int ErrorObjectID = 74526;
			ExpressionEditorControl ownerControl;
			public ErrorExpressionSystemAlertAccessible(ExpressionEditorControl expressionEditorControl) {
				this.ownerControl = expressionEditorControl;
				base.ObjectId = ErrorObjectID;
			}
			public override Control GetOwnerControl() {
				return ownerControl;
			}
			protected override AccessibleRole GetRole() {
				return AccessibleRole.Alert;
			}
			protected override AccessibleStates GetState() {
				return AccessibleStates.None;
			}
			/// <summary>
			/// After disposal, or when the control reports no error, the name falls back to the
			/// base name instead of the error text.
			/// </summary>
			protected override string GetName() {
				if(ownerControl == null)
					return base.GetName();
				ExpressionEditorController.ErrorInfo error = ownerControl.GetFirstError();
				if(error == null)
					return base.GetName();
				return error.Text;
			}
			public override void Dispose() {
				ownerControl = null;
				base.Dispose();
			}
		}
	}
}
