/*
 * Supports a spreadsheet filter expression editor. A list box draws each pivot field item by its
 * caption and selection state. An editor logic class routes field, parameter and expression
 * handling through its owning FilterEditorForm: it shows the field list when fields are filled,
 * hides it when input parameters refresh, and writes a validated expression back to the form's
 * view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Data.ExpressionEditor;
using CYMENEX.Printing.Core.Reporting;
using CYMENEX.RichEdit.Core;
using CYMENEX.Spreadsheet.API.Implementation;
using CYMENEX.Spreadsheet.API.Logic.Commands;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Layout;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Filtering;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.SyvoRia.Controls.Internal;
using CYMENEX.SyvoRia.Forms.Internal;
namespace CYMENEX.SyvoRia.Forms {
	[ToolboxItem(false)]
	public class SpreadsheetFieldsCustomizationListBox : SpreadsheetCustomizationListBox {
		public SpreadsheetFieldsCustomizationListBox()
			: base() {
		}
		protected override void DrawItemObject(GraphicsCache cache, int index, Rectangle bounds, DrawItemState itemState) {
			// Every item must be a PivotFieldViewInfo, or the cast throws.
			PivotFieldViewInfo item = (PivotFieldViewInfo)Items[index];
			DrawItemObjectCore(cache, bounds, item.Caption, item.IsSelected);
		}
		/// <summary>
		/// The base is never called, so scaling factors are ignored.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified) { 
		}
	}
}
namespace CYMENEX.SyvoRia.Forms {
	public class FilterEditorFormLogic : ExpressionEditorLogic {
		readonly FilterEditorForm form;
		readonly IEnumerable<IParameter> parameters;
		public FilterEditorFormLogic(IExpressionEditor editor, object contextInstance, IEnumerable<IParameter> parameters)
			: base(editor, contextInstance) {
			// The form is null when the editor is not a FilterEditorForm.
			this.form = editor as FilterEditorForm;
			this.parameters = parameters;
		}
		protected override void FillFieldsTable(Dictionary<string, string> itemsTable) {
			form.ShowFieldList();
		}
		protected override void RefreshInputParameters() {
			form.HideFieldList();
			base.RefreshInputParameters();
		}
		protected override void FillParametersTable(Dictionary<string, string> itemsTable) {
			if (this.parameters != null) {
				foreach (var item in parameters) {
					// For example, a parameter named Region with value 5 becomes the key "?Region"
					// mapped to "5". A duplicate name overwrites the earlier entry.
					itemsTable[String.Format("?{0}", ((IFilterParameter)item).Name)] = item.Value.ToString();
				}
			}
		}
		protected override string GetExpressionMemoEditText() {
			return form.ViewModel.Expression;
		}
		protected override object[] GetListOfInputTypesObjects() {
			return new object[] { editor.GetResourceString("Functions.Text"), editor.GetResourceString("Operators.Text"), editor.GetResourceString("Fields.Text"), editor.GetResourceString("Constants.Text"), editor.GetResourceString("Parameters.Text") };
		}
		protected override bool ValidateExpression() {
			if (base.ValidateExpression()) {
				// The memo text reaches the view model only after base validation passes, so
				// rejected text leaves it unchanged.
				form.ViewModel.Expression = editor.ExpressionMemoEdit.Text;
				return true;
			}
			return false;
		}
	}
}
