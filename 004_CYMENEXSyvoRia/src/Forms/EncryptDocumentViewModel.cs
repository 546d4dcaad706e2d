/*
 * Holds a password typed for encrypting the document and writes it to the document model of the
 * given spreadsheet control.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
	public class EncryptDocumentViewModel : PasswordViewModelBase, IPasswordSource {
		readonly ISpreadsheetControl control;
		readonly DocumentModel documentModel;
		public EncryptDocumentViewModel(ISpreadsheetControl control) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
			// The document model is taken once, when the view model is constructed.
			this.documentModel = control.InnerControl.DocumentModel;
		}
		#region Properties
		public ISpreadsheetControl Control { get { return control; } }
		#endregion
		public void ApplyChanges() {
			EncryptionPasswordHelper.SetEncryptionPassword(documentModel, Password);
		}
		/// <summary>
		/// Uses string == on the stored encryption password, so the comparison is ordinal and
		/// case-sensitive.
		/// </summary>
		public bool PasswordWasNotChanged() {
			return documentModel.Properties.Encryption.Password == Password;
		}
	}
}
