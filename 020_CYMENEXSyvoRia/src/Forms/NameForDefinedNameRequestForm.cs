/*
 * Dialog for entering a new name for a defined name: the label shows the old name, the edit box is
 * bound to the view model's Name, and OK closes the dialog only after the view model validates.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;

namespace CYMENEX.SyvoRia.Forms {
	public partial class NameForDefinedNameRequestForm : XtraForm {
		NameForDefinedNameRequestViewModel viewModel;
		public NameForDefinedNameRequestForm() {
			InitializeComponent();
		}
		public NameForDefinedNameRequestForm(NameForDefinedNameRequestViewModel viewModel) {
			InitializeComponent();
			this.ViewModel = viewModel;
			SetOldName(viewModel.GetOldName());
		}
		public NameForDefinedNameRequestViewModel ViewModel { 
			get { return viewModel; }
			set {
				// Reassigning the same instance would add a second Text binding to edtName.
				if(value == viewModel)
					return;
				Guard.ArgumentNotNull(value, "viewModel");
				viewModel = value;
				SetBindings();
			}
		}
		protected internal virtual void SetBindings() {
			if (ViewModel == null)
				return;
			// OnPropertyChanged pushes each keystroke to Name, so Validate sees the current text.
			edtName.DataBindings.Add("Text", ViewModel, "Name", true, DataSourceUpdateMode.OnPropertyChanged);
		}
		void SetOldName(string oldName) {
			// The label text acts as a format string; after this single call its placeholder is
			// gone.
			this.lblOldName.Text = String.Format(this.lblOldName.Text, oldName);
			this.lblOldName.AccessibleName = String.Format(this.lblOldName.AccessibleName, oldName);
		}
		void btnOk_Click(object sender, EventArgs e) {
			// TopMost is lowered while Validate runs and restored in finally, even if it throws.
			this.TopMost = false;
			try {
				// On failed validation the dialog stays open.
				if(ViewModel.Validate()) {
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			finally {
				this.TopMost = true;
			}
		}
		void btnCancel_Click(object sender, EventArgs e) {
			this.Close();
		}
	}
}
