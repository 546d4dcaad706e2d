/*
 * Declares a service that derives a DataTable's column names from a header cell range, with a
 * settable column prefix.
 */
using System.Data;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	public interface IDataColumnNameCreationService {
		void ExtractDataTableColumnNamesFromHeaderRange(DataTable dataTable, CYMENEX.Spreadsheet.CellRange headerRange);
		string ColumnPrefix { get; set; }
	}
}
