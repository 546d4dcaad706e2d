/*
 * Form control kinds with explicit codes from 0 to 8, declared in a different order from their
 * values.
 */
namespace CYMENEX.Spreadsheet {
	public enum FormControlType {
		Button = 0,
		CheckBox = 2,
		ComboBox = 1,
		GroupBox = 6,
		Label = 7,
		ListBox = 4,
		RadioButton = 5,
		Scrollbar = 8,
		Spinner = 3,
	}
}
