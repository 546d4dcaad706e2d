/*
 * Enumerates the kinds of data validation, from AnyValue, value 0 and the default, to Custom.
 */
namespace CYMENEX.Spreadsheet {
	using System;

	public enum DataValidationType {
		AnyValue,
		WholeNumber,
		Decimal,
		List,
		Date,
		Time,
		TextLength,
		Custom,
	}
}
