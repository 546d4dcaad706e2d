/*
 * A form control shape that exposes its control type and its print and lock flags.
 */
namespace CYMENEX.Spreadsheet {
	using CYMENEX.Office;
	using CYMENEX.Office.Ranges;
	using CYMENEX.Spreadsheet.Services.Serialization;

	public interface FormControl : Shape {
		FormControlType FormControlType { get; }
		bool PrintObject { get; set; }
		bool Locked { get; set; }
	}
}
