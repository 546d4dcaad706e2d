/*
 * Two pivot table contracts. A transaction exposes an error handler, item visibility, the table
 * and a flag that suppresses data refresh on worksheet validation. It is set up by Init and ends
 * through Commit or Rollback, and both are given the starting out-of-date state. A location gives
 * the whole range, the first data row and column, and a location cache.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Compatibility.Export.Xls;
using CYMENEX.SyvoRia.Compatibility.Import.Xls;
using CYMENEX.SyvoRia.API.Native;
using CYMENEX.SyvoRia.API.Native.Implementation;
using CYMENEX.SyvoRia.Diagnostics;
using CYMENEX.SyvoRia.Import.Xlsx;
using CYMENEX.SyvoRia.Model.External;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.HI.Actions;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region IPivotTableTransaction
	public interface IPivotTableTransaction {
		IErrorHandler ErrorHandler { get; }
		PivotFieldItemsVisibility FieldItemsVisibility { get; }
		PivotTable PivotTable { get; }
		bool SuppressRefreshDataOnWorksheetValidation { get; set; }
		void Init();
		void Commit(PivotTableOutOfDateState startState);
		void Rollback(PivotTableOutOfDateState startState);
	}
	#endregion
	#region IPivotTableLocation
	public interface IPivotTableLocation {
		CellRangeBase WholeRange { get; }
		int FirstDataColumn { get; }
		int FirstDataRow { get; }
		PivotTableLocationCache Cache { get; }
	}
	#endregion
}
