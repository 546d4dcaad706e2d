/*
 * Collects a password through the base view model and, on ApplyChanges, passes it to the
 * workbook-unprotect command, building one directly when the control does not supply an
 * UnprotectWorkbookCommand.
 */
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Utils;
using CYMENEX.Office.Crypto;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.SyvoRia.Forms {
    public class UnprotectWorkbookViewModel : PasswordViewModelBase {
        public UnprotectWorkbookViewModel(ISpreadsheetControl control) {
            Guard.ArgumentNotNull(control, "control");
            Control = control;
        }

        public ISpreadsheetControl Control { get; }

        public void ApplyChanges() {
            UnprotectWorkbookCommand command = Control.CreateCommand(SpreadsheetCommandId.ReviewUnprotectWorkbook) as UnprotectWorkbookCommand;
            if (command == null)
                command = new UnprotectWorkbookCommand(Control);
            // Password is an empty string, never null, when none was entered.
            command.UnprotectWorkbook(Password);
        }
    }
}
