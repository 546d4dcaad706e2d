/*
 * Lets the user edit a view model's Value through a bound text editor. OK runs the view model's
 * Validate and, only if it passes, ApplyChanges, then closes with DialogResult.OK. Cancel closes
 * without applying.
 */
using System;
using CYMENEX.XtraEditors;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;

namespace CYMENEX.SyvoRia.Forms {
    public partial class DefaultColumnWidthForm : XtraForm {
        readonly DefaultColumnWidthViewModel viewModel;

        #region Properties
        public DefaultColumnWidthViewModel ViewModel { get { return viewModel; } } 
        #endregion

        DefaultColumnWidthForm() {
            InitializeComponent();
        }

        public DefaultColumnWidthForm(DefaultColumnWidthViewModel viewModel) {
            Guard.ArgumentNotNull(viewModel, "viewModel");
            this.viewModel = viewModel;
            InitializeComponent();
            // InitializeComponent must run first because it creates edtValue, which SetBindings
            // binds to.
            SetBindings();
        }
       
        protected internal void SetBindings() {
            this.edtValue.DataBindings.Add("EditValue", ViewModel, "Value");
        }

        void btnOk_Click(object sender, EventArgs e) {
            // When validation fails, DialogResult is left unset, so the dialog stays open for
            // correction.
            if (ViewModel.Validate()) {
                ViewModel.ApplyChanges();
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }
        #region Windows Forms Designer generated code
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
