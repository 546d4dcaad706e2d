/*
 * Adapts a converter that works with CellValue objects to the IVariantValueConverter interface,
 * which works with raw VariantValue. Each call wraps or unwraps the value and hands the conversion
 * to the wrapped converter.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Formulas;
using CYMENEX.SyvoRia.Localization.API;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Printing;
using CYMENEX.SyvoRia.Model.XlsSupport;
using System;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	public class CellValueConverterProxy : IVariantValueConverter {
		readonly IBindingRangeValueConverter converter;
		readonly WorkbookDataContext context;
		public CellValueConverterProxy(IBindingRangeValueConverter converter, WorkbookDataContext context) {
			this.converter = converter;
			this.context = context;
		}
		public object ConvertToObject(VariantValue value, Type type, int columnIndex, bool isDateTime) {
			// The workbook context and the date-time flag go into the CellValue, so the wrapped
			// converter can read the value as a date where the flag asks for it.
			CellValue cellValue = new CellValue(value, isDateTime, context);
			return converter.ConvertToObject(cellValue, type, columnIndex);
		}
		public VariantValue TryConvertFromObject(object value) {
			CellValue cellValue = converter.TryConvertFromObject(value);
			// If the wrapped converter returns no CellValue, the result is VariantValue.Empty
			// rather than null.
			return cellValue != null ? cellValue.ModelVariantValue : VariantValue.Empty;
		}
	}
}
