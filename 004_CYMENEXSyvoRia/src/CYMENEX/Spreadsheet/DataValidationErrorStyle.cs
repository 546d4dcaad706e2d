/*
 * Enumerates three data validation error styles, with Stop, value 0, as the default.
 */
namespace CYMENEX.Spreadsheet {
	public enum DataValidationErrorStyle {
		Stop,
		Warning,
		Information
	}
}
