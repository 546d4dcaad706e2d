/*
 * Base for commands that remove document protection, asking for a password only when the empty one
 * fails.
 */
#region Using Directives

using CYMENEX.Utils.Commands;
using CYMENEX.Web.Internal;
using CYMENEX.IxriVik.Localization;
#endregion
namespace CYMENEX.IxriVik.Commands {
	#region UnprotectDocumentCommandBase
	public abstract class UnprotectDocumentCommandBase : RichEditMenuItemSimpleCommand {
		protected UnprotectDocumentCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			// A document protected with an empty password is unprotected at once, and no form is
			// shown.
			if (DocumentModel.CheckDocumentProtectionPassword(string.Empty))
				DocumentModel.RemoveDocumentProtection(string.Empty);
			else {
				using (ProtectionInfo passwordInfo = new ProtectionInfo()) {
					Control.ShowDocumentProtectionQueryPasswordForm(passwordInfo, new PasswordFormCallback(ShowPasswordFormCallback));
				}
			}
		}
		protected internal virtual void ShowPasswordFormCallback(ProtectionInfo passwordInfo) {
			// A wrong password leaves the protection in place and shows a localized warning.
			if (!DocumentModel.RemoveDocumentProtection(passwordInfo.Password))
				Control.ShowWarningMessage(IxriVikLocalizer.GetString(IxriVikStringId.Msg_DocumentProtectionInvalidPassword));
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			// The command's UI state is restricted when the control is read-only.
			ApplyCommandRestrictionOnReadOnlyControl(state);
		}
	}
	#endregion
}
