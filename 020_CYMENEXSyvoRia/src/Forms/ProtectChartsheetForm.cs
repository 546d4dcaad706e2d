/*
 * A chartsheet-protection dialog that binds two lock checkboxes and a password box to a view model
 * and applies the view model's changes when OK is clicked, asking for password confirmation first
 * if a password was entered.
 */
#region Using Directives
using System;
using CYMENEX.SyvoRia.Localization;
#endregion

namespace CYMENEX.SyvoRia.Forms
{
	public partial class ProtectChartsheetForm : CYMENEX.XtraEditors.XtraForm
	{
		#region Fields
		readonly ProtectChartsheetViewModel viewModel;
		#endregion

		public ProtectChartsheetForm()
		{
			InitializeComponent();
		}
		public ProtectChartsheetForm(ProtectChartsheetViewModel viewModel)
		{
			CYMENEX.Utils.Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			// The controls must exist before SetBindings attaches bindings to them.
			InitializeComponent();
			SetBindings();
		}
		void SetBindings()
		{
			// OnPropertyChanged writes each edit to the view model at once, so btnOk_Click reads
			// current values.
			this.ceContents.DataBindings.Add("Checked", this.viewModel, "ContentLocked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			this.ceObjects.DataBindings.Add("Checked", this.viewModel, "ObjectsLocked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			this.tePassword.DataBindings.Add("Text", this.viewModel, "Password", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
		}
		private void btnOk_Click(object sender, EventArgs e)
		{
			// An empty password skips confirmation; a refused confirmation leaves the dialog open
			// with nothing applied.
			if (string.IsNullOrEmpty(this.viewModel.Password) || CYMENEX.SyvoRia.Forms.ConfirmPasswordForm.AskPasswordConfirmation(this.viewModel.Control, this.viewModel, this))
			{
				this.viewModel.ApplyChanges();
				DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}
	}
}
