/*
 * Contract for a bar item that reports which spreadsheet command identifier it carries.
 */
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.SyvoRia.UI {
	# region ISpreadsheetCommandBarItem
	public interface ISpreadsheetCommandBarItem {
		SpreadsheetCommandId CommandId { get; }
	}
	#endregion
}
