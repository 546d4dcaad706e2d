/*
 * Converts both ways between arbitrary objects and CellValues.
 */
namespace CYMENEX.Spreadsheet {
	public interface ICellValueConverter {
		CellValue TryConvertFromObject(object value);
		object ConvertToObject(CellValue value);
	}
}
