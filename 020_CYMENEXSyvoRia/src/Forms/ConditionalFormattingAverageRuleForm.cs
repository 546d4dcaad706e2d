/*
 * Edits an average-based conditional formatting rule through a view model: the constructor binds
 * the caption and labels, fills the style combo and binds its selection to Style. OK calls
 * ApplyChanges and closes; Cancel closes without calling it.
 */
using CYMENEX.Utils;
using System;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Localization;
namespace CYMENEX.SyvoRia.Forms {
	public partial class ConditionalFormattingAverageRuleForm : XtraForm {
		readonly ConditionalFormattingAverageRuleViewModel viewModel;
		public ConditionalFormattingAverageRuleForm(ConditionalFormattingAverageRuleViewModel viewModel) {
			Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			// Controls are created here, so this must run before the binding methods that use
			// them.
			InitializeComponent();
			SetBindingsForm();
			SetConditionalFormattingBindings();
		}
		/// <summary>
		/// Builds the controls only; viewModel stays null and no bindings are added.
		/// </summary>
		protected ConditionalFormattingAverageRuleForm() {
			InitializeComponent();
		}
		void SetConditionalFormattingBindings() {
			this.cbFormat.Properties.Items.AddRange(viewModel.Styles);
			// OnPropertyChanged writes each new selection into Style immediately, before OK is
			// pressed.
			this.cbFormat.DataBindings.Add("SelectedItem", viewModel, "Style", true, DataSourceUpdateMode.OnPropertyChanged);
		}
		void SetBindingsForm() {
			this.DataBindings.Add("Text", viewModel, "FormText", true, DataSourceUpdateMode.OnPropertyChanged);
			this.lblHeader.DataBindings.Add("Text", viewModel, "LabelHeaderText", true, DataSourceUpdateMode.OnPropertyChanged);
			this.lblWith.DataBindings.Add("Text", viewModel, "LabelWithText", true, DataSourceUpdateMode.OnPropertyChanged);
		}
		void btnOk_Click(object sender, EventArgs e) {
			this.viewModel.ApplyChanges();
			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}
	}
}
