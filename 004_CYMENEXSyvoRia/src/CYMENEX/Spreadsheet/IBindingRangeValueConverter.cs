/*
 * Converts both ways between objects and CellValues for bound ranges; the conversion to an object
 * is given the target type and the column index.
 */
namespace CYMENEX.Spreadsheet {
	using System;

	public interface IBindingRangeValueConverter {
		CellValue TryConvertFromObject(object value);
		object ConvertToObject(CellValue value, Type requiredType, int columnIndex);
	}
}
