/*
 * Declares a COM-visible factory that creates a spreadsheet command for a command id.
 */
using CYMENEX.SyvoRia.Commands;
using System.Runtime.InteropServices;

namespace CYMENEX.SyvoRia.Services {
	[ComVisible(true)]
	public interface ISpreadsheetCommandFactoryService {
		SpreadsheetCommand CreateCommand(SpreadsheetCommandId id);
	}
}
