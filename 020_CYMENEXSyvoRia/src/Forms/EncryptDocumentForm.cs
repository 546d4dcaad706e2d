/*
 * Dialog for editing a document password held by an EncryptDocumentViewModel. The ViewModel setter
 * binds the password editor to the model's Password property. The OK handler decides whether to
 * apply the model's changes and close with DialogResult.OK. Cancel closes through the button's own
 * DialogResult without applying anything.
 */
namespace CYMENEX.SyvoRia.Forms {
    using System;
    using System.Windows.Forms;
    using System.Security.Permissions;
    using CYMENEX.XtraBars;
    using CYMENEX.XtraEditors;
    using CYMENEX.Utils;
    using CYMENEX.SyvoRia.Localization;
    using CYMENEX.Utils.Localization;
    using CYMENEX.SyvoRia.Forms.Design;
    using SR = CYMENEX.SyvoRia.Localization.SyvoRiaStringId;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.SyvoRia.Model.History;
    using CYMENEX.Office.Internal;

    public partial class EncryptDocumentForm : XtraForm {
        #region Fields

        EncryptDocumentViewModel viewModel;

        #endregion

        /// <summary>
        /// Leaves ViewModel null, so the password editor stays unbound until the property is
        /// assigned.
        /// </summary>
        public EncryptDocumentForm() {
            this.InitializeComponent();
        }
        public EncryptDocumentForm(EncryptDocumentViewModel viewModel) {
            this.InitializeComponent();
            this.ViewModel = viewModel;
        }

        #region Properties

        public EncryptDocumentViewModel ViewModel {
            get { return this.viewModel; }
            set {
                // Assigning the same instance again does nothing, so no second binding is added;
                // null is rejected by the guard.
                if (value == this.viewModel)
                    return;
                Guard.ArgumentNotNull(value, "viewModel");
                this.viewModel = value;
                this.SetBindings();
            }
        }
        #endregion

        #region internal members
        protected internal virtual void SetBindings() {
            if (this.ViewModel == null)
                return;
            // OnPropertyChanged pushes every edit into ViewModel.Password at once, so the OK
            // handler reads the current text even while the editor still has focus.
            this.edtPassword.DataBindings.Add("Text", this.ViewModel, "Password", true, DataSourceUpdateMode.OnPropertyChanged);
        }
        protected internal virtual void btnOk_Click(object sender, EventArgs e) {
            // An unchanged password closes with OK without calling ApplyChanges.
            if (this.ViewModel.PasswordWasNotChanged()) {
                this.DialogResult = DialogResult.OK;
                return;
            }
            // An empty password is applied without confirmation. Otherwise the confirmation form
            // must return true; if it does not, DialogResult stays unset and the dialog stays
            // open.
            if (string.IsNullOrEmpty(this.ViewModel.Password) || ConfirmPasswordForm.AskPasswordConfirmation(ViewModel.Control, this.ViewModel, this)) {
                this.ViewModel.ApplyChanges();
                this.DialogResult = DialogResult.OK;
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
