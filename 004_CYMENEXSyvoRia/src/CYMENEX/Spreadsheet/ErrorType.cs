/*
 * Spreadsheet error kinds with explicit codes declared out of numeric order: None is 0, and the
 * codes run from Number at 1 to NotAvailable at 7.
 */
namespace CYMENEX.Spreadsheet {
	public enum ErrorType {
		None = 0,
		Value = 4,
		DivisionByZero = 5,
		Number = 1,
		Name = 2,
		Reference = 3,
		NotAvailable = 7,
		Null = 6,
	}
}
