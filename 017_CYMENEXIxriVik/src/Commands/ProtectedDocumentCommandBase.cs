/*
 * Lets the user set a password for a protection type chosen by the subclass. ExecuteCore fills a
 * ProtectionInfo and passes it to the control's new-password form together with
 * ShowPasswordFormCallback. The callback then enforces protection on the document model.
 */
using System;
using System.Security.Cryptography;
using CYMENEX.Data.Utils.Forms;
using CYMENEX.Office.Crypto;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	public class ProtectionInfo : IDisposable {
		EncryptionPassword encryptionPassword = new EncryptionPassword();
		DocumentProtectionType protectionType = DocumentProtectionType.None;
		public string Password {
			get { return encryptionPassword.Password; }
			set { encryptionPassword.Password = value; }
		}
		public DocumentProtectionType ProtectionType {
			get { return protectionType; }
			set {
				protectionType = value;
			}
		}
		#region IDisposable Members
		/// <summary>
		/// Dispose is an explicit interface member, so here it runs through the using block in
		/// ExecuteCore. The null check makes a second call harmless, but after disposal the
		/// Password property cannot be read.
		/// </summary>
		void IDisposable.Dispose() {
			if (encryptionPassword != null)
				encryptionPassword.Dispose();
			encryptionPassword = null;
		}
		#endregion
	}
	public abstract class ProtectedDocumentCommandBase : RichEditMenuItemSimpleCommand {
		protected ProtectedDocumentCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			// The info is disposed as soon as the form call returns, so the callback has to read
			// the password before then.
			using (ProtectionInfo protectionInfo = new ProtectionInfo()) {
				protectionInfo.ProtectionType = ProtectionType;
				Control.ShowDocumentProtectionQueryNewPasswordForm(protectionInfo, new PasswordFormCallback(ShowPasswordFormCallback));
			}
		}
		protected internal virtual void ShowPasswordFormCallback(ProtectionInfo protectionInfo) {
			DocumentModel.EnforceDocumentProtection(protectionInfo.Password, protectionInfo.ProtectionType);
		}
		protected abstract DocumentProtectionType ProtectionType { get; }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			ApplyCommandRestrictionOnReadOnlyControl(state);
		}
	}
}
