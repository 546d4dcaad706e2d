/*
 * Tries to turn an object at an index into a CellValue and reports success as a bool.
 */
namespace CYMENEX.Spreadsheet {
	public interface IDataValueConverter {
		bool TryConvert(object value, int index, out CellValue result);
	}
}
