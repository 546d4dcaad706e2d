/*
 * Lets the user set a document password. Execution builds an EncryptionInfo from the current file
 * name and the existing password, then hands it to the control's encryption form. The form's
 * callback writes the chosen password back into the document model. Availability follows the
 * Encrypt behavior option.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Forms;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.Commands {
	using System.ComponentModel;
	#region EncryptDocumentCommand
	public class EncryptDocumentCommand : RichEditMenuItemSimpleCommand {
		public EncryptDocumentCommand(IRichEditControl control)
			: base(control) {
		}
		[ 
#region Obfuscation
		DescriptionAttribute("CYMENEX.IxriVik.Core")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.EncryptDocument; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandEncryptDocument")
#endregion Obfuscation
		]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_EncryptDocument; } }
		[ 
#region Obfuscation
		DescriptionAttribute("XtraSpellCheckerStringId.CommandEncryptDocumentDescription")
#endregion Obfuscation
		]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_EncryptDocumentDescription; } }
		[ 
#region Obfuscation
		DescriptionAttribute("EncryptDocument")
#endregion Obfuscation
		]
		public override string ImageName { get { return "EncryptDocument"; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			ApplyCommandsRestriction(state, Options.Behavior.Encrypt);
		}
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			// The info is disposed as soon as ShowEncryptDocumentForm returns, so the form and its
			// callback are expected to use it before then.
			using(EncryptionInfo encriptionInfo=new EncryptionInfo(Options.DocumentSaveOptions.CurrentFileName)) {
				// The existing password is copied in first, so the form starts from the document's
				// current setting.
				encriptionInfo.Password = DocumentModel.Encryption.Password;
				Control.ShowEncryptDocumentForm(encriptionInfo, new EncryptDocumentCallback(EncryptDocumentCallback));
			}
		}
		/// <summary>
		/// Called by the form with the edited info; SetPassword stores that password on the
		/// document's encryption settings.
		/// </summary>
		internal void EncryptDocumentCallback(EncryptionInfo encryptionInfo) {
			DocumentModel.Encryption.SetPassword(encryptionInfo.Password);
		}
	}
	#endregion
}
