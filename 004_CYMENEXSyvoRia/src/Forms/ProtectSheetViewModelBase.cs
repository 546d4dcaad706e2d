/*
 * Binds a spreadsheet control's active sheet and its protection options at construction, then
 * applies protection in one step. ApplyChanges lets a subclass set permissions through
 * ApplyPermissions before the sheet is protected with the inherited Password.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Forms {
    #region ProtectSheetViewModelBase
    public abstract class ProtectSheetViewModelBase : PasswordViewModelBase {
        readonly ISpreadsheetControl control;
        readonly Model.DocumentModel documentModel;
        readonly Model.SheetProtectionOptionsBase protection;
        readonly Model.InternalSheetBase sheet;

        protected ProtectSheetViewModelBase(ISpreadsheetControl control) {
            this.control = control;
            Guard.ArgumentNotNull(control, nameof(control));
            this.documentModel = control.InnerControl.DocumentModel;
            // The sheet is fixed here, so a later change of active sheet does not change which
            // sheet gets protected.
            this.sheet = documentModel.GetActiveSheetCore();
            this.protection = sheet.Properties.Protection;
        }

        public ISpreadsheetControl Control { get => control; }
        Model.DocumentModel DocumentModel { get => documentModel; }
        protected Model.SheetProtectionOptionsBase Protection { get  => protection; }
        Model.InternalSheetBase Sheet { get => sheet; }

        protected abstract void ApplyPermissions();

        /// <summary>
        /// The nested finally blocks end both update scopes even if ApplyPermissions or Protect
        /// throws. The history is cleared only after a successful run.
        /// </summary>
        public void ApplyChanges() {
            DocumentModel.BeginUpdateFromUI();
            try {
                Protection.BeginUpdate();
                try {
                    ApplyPermissions();
                    Sheet.Protect(Password);
                } finally {
                    Protection.EndUpdate();
                }
            } finally {
                DocumentModel.EndUpdateFromUI();
            }
            DocumentModel.History.Clear();
        }
    }
    #endregion
}
