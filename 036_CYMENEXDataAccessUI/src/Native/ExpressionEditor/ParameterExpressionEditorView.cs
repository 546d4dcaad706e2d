/*
 * An expression editor dialog for parameters that is shown modally through the designer's
 * IWindowsFormsEditorService rather than on its own, and centred on its parent. Initialization
 * only copies the settings caption into the title, and the context passed through the interface is
 * ignored.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CYMENEX.DataAccess.Native.ExpressionEditor;
using CYMENEX.DataAccess.UI.ExpressionEditor;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;

namespace CYMENEX.DataAccess.UI.Native.ExpressionEditor {
	[DXToolboxItem(false)]
	public class ParameterExpressionEditorView : ExpressionEditorView, ISupportExpressionEditorInitialize {
		readonly IWindowsFormsEditorService formsService;
		public ParameterExpressionEditorView(IWindowsFormsEditorService formsService, UserLookAndFeel lookAndFeel, ExpressionEditorControl expressionEditor)
			: base(lookAndFeel, expressionEditor) {
			Guard.ArgumentNotNull(formsService, "formsService");
			this.formsService = formsService;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		}
		#region ISupportExpressionEditorInitialize
		void ISupportExpressionEditorInitialize.Initialize(ExpressionEditorSettingsBase settings, ExpressionEditorContext context) {
			Initialize(settings);
		}
		#endregion
		public void Initialize(ExpressionEditorSettingsBase settings) {
			Text = settings.Caption;
		}
		/// <summary>
		/// Call Initialize first if the caption matters, since the dialog is shown modally here.
		/// </summary>
		public override void Start() {
			formsService.ShowDialog(this);
		}
	}
}
