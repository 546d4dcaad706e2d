/*
 * An abstract base for web commands that work with the spreadsheet's data validation command. On
 * first use it creates that command from the inner control by its command id and caches it for
 * later accesses by subclasses.
 */
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Model;
using SpreadsheetDataValidationCommand = CYMENEX.SyvoRia.Commands.DataValidationCommand;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
	public abstract class DataValidationViewModelCommand : CustomCommandExecuteImplementationBase {
		protected const string ViewModelParamName = "ViewModel";
		public DataValidationViewModelCommand(WebSpreadsheetCommandContext context) : base(context) { }
		SpreadsheetDataValidationCommand spreadsheetDataValidationCommand;
		protected SpreadsheetDataValidationCommand SpreadsheetDataValidationCommand {
			get {
				if (spreadsheetDataValidationCommand == null) {
					// The 'as' cast gives null if the created command is of another type, and a
					// null field makes the next access try to create it again.
					spreadsheetDataValidationCommand = InnerControl.CreateCommand(SpreadsheetCommandId.DataToolsDataValidation) as SpreadsheetDataValidationCommand;
				}
				return spreadsheetDataValidationCommand;
			}
		}
	}
}
