/*
 * Declares delegates for control events around export, import, changes of the active sheet and
 * printing a sheet.
 */
using System.CodeDom.Compiler;
using System.Resources;
using System.Runtime.InteropServices;

namespace CYMENEX.Spreadsheet {
	#region Related to SpreadsheetControl
	[ComVisible(true)]
	public delegate void BeforeExportEventHandler(object sender, SpreadsheetBeforeExportEventArgs e);
	[ComVisible(true)]
	public delegate void BeforeImportEventHandler(object sender, SpreadsheetBeforeImportEventArgs e);
	[ComVisible(true)]
	public delegate void ActiveSheetChangedEventHandler(object sender, ActiveSheetChangedEventArgs e);
	[ComVisible(true)]
	public delegate void ActiveSheetChangingEventHandler(object sender, ActiveSheetChangingEventArgs e);
	/// <summary>
	/// Unlike the other delegates here, this one has no ComVisible attribute.
	/// </summary>
	public delegate void BeforePrintSheetEventHandler(object sender, BeforePrintSheetEventArgs e);
	#endregion
}
