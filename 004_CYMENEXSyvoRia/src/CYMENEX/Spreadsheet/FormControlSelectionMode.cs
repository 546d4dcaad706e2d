/*
 * Selection modes for form controls, with Single, value 0, as the default.
 */
namespace CYMENEX.Spreadsheet {
	using System;

	public enum FormControlSelectionMode {
		Single,
		Multiple,
		Extended,
	}
}
