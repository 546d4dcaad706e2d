/*
 * Shows the document encryption form, prefilled with the document's current password, when the
 * control allows forms. It overrides ForceExecute directly and wraps the work in begin and end
 * execution notifications. The view model is disposed once the form call returns.
 */
using System.ComponentModel;
using CYMENEX.Office.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Forms;

namespace CYMENEX.SyvoRia.Commands {
	public class EncryptDocumentCommand : SpreadsheetCommand {
		public EncryptDocumentCommand(ISpreadsheetControl control)
			: base(control) {
		}
		[Description("")]
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FileEncrypt; } }
		public override OfficeStringId OfficeMenuCaptionStringId { get { return OfficeStringId.Spreadsheet_MenuCmd_EncryptDocument; } }
		public override OfficeStringId OfficeDescriptionStringId { get { return OfficeStringId.Spreadsheet_MenuCmd_EncryptDocumentDescription; } }
		protected override bool UseOfficeTextsAndImage { get { return true; } }
		public override string ImageName { get { return "Encrypt"; } }
		public override void ForceExecute(ICommandUIState state) {
			CheckExecutedAtUIThread();
			NotifyBeginCommandExecution(state);
			try {
				if (InnerControl.AllowShowingForms) {
					using (var viewModel = new EncryptDocumentViewModel(Control)) {
						viewModel.Password = DocumentModel.Properties.Encryption.Password;
						Control.ShowEncryptDocumentForm(viewModel);
					}
				}
			}
			finally {
				NotifyEndCommandExecution(state);
			}
		}
		/// <summary>
		/// Disabled while any in-place editor is open or a reference is being edited; the Encrypt
		/// behaviour option then applies its own restriction on top.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			bool enabled = !InnerControl.IsAnyInplaceEditorActive && !DocumentModel.ReferenceEditMode;
			ApplyCommandsRestriction(state, Options.InnerBehavior.Encrypt, enabled);
		}
	}
}
