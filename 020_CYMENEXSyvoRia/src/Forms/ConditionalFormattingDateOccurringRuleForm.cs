/*
 * Shows a modal dialog for choosing a date condition and a display style, bound to a view model.
 * The constructor creates the controls, binds the title, header, condition lookup and label, then
 * fills and binds the style combo. All bindings update the view model as soon as a value changes.
 * OK calls ApplyChanges before closing, while Cancel closes through its designer DialogResult
 * without calling it.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors;
using CYMENEX.Data;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.DXErrorProvider;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.XtraLayout;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraNavBar;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Forms.Design;

namespace CYMENEX.SyvoRia.Forms {
	public partial class ConditionalFormattingDateOccurringRuleForm : XtraForm {
		readonly ConditionalFormattingDateOccurringRuleViewModel viewModel;
		public ConditionalFormattingDateOccurringRuleForm(ConditionalFormattingDateOccurringRuleViewModel viewModel) {
			Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			InitializeComponent();
			// Bindings need the controls that InitializeComponent creates, so this order must
			// stay.
			SetBindingsForm();
			SetConditionalFormattingBindings();
		}
		/// <summary>
		/// This leaves viewModel null and adds no bindings.
		/// </summary>
		protected ConditionalFormattingDateOccurringRuleForm() {
			InitializeComponent();
		}
		void SetConditionalFormattingBindings() {
			// The items are added before SelectedItem is bound, so the current Style value goes
			// into a filled list.
			cbFormat.Properties.Items.AddRange(viewModel.Styles);
			cbFormat.DataBindings.Add("SelectedItem", viewModel, "Style",true, DataSourceUpdateMode.OnPropertyChanged);
		}
		void SetBindingsForm() {
			this.DataBindings.Add("Text", viewModel, "FormText", true, DataSourceUpdateMode.OnPropertyChanged);
			lblHeader.DataBindings.Add("Text", viewModel, "LabelHeaderText", true, DataSourceUpdateMode.OnPropertyChanged);
			edtComparer.Properties.DataSource = viewModel.Conditions;
			edtComparer.DataBindings.Add("EditValue", viewModel, "Condition", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
			lblWith.DataBindings.Add("Text", viewModel, "LabelWithText", true, DataSourceUpdateMode.OnPropertyChanged);
		}
		void btnOk_Click(object sender, EventArgs e) {
			// Setting DialogResult closes the dialog, so if ApplyChanges throws, the form stays
			// open.
			this.viewModel.ApplyChanges();
			this.DialogResult = DialogResult.OK;
		}
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}  
	}  
}
