/*
 * Contract for a grid that can be refreshed and is tied to a settable spreadsheet control.
 */
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Compatibility.Export.Xls;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model {
	public interface IMailMergeParametersGrid {
		void RefreshGrid();
		ISpreadsheetControl SpreadsheetControl { get; set; }
	}
}
