/*
 * Two rules about a new horizontal alignment: both return false for Left, Right and Distributed,
 * and true for any other alignment.
 */
using CYMENEX.Spreadsheet;
namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region AlignmentChangeHelper
	public static class AlignmentChangeHelper {
		#region rules
		public static bool ShouldResetIndentOnChangeHorizontalAlignment(SpreadsheetHorizontalAlignment value) {
			return value!=SpreadsheetHorizontalAlignment.Left && value!=SpreadsheetHorizontalAlignment.Right && value!=SpreadsheetHorizontalAlignment.Distributed;
		}
		/// <summary>
		/// Applies the same test as the rule above, but it is used when the indent is the value
		/// being changed.
		/// </summary>
		public static bool ShouldResetHorizontalAlignmentOnIndentChange(SpreadsheetHorizontalAlignment newValue) {
			return newValue!=SpreadsheetHorizontalAlignment.Left && newValue!=SpreadsheetHorizontalAlignment.Right && newValue!=SpreadsheetHorizontalAlignment.Distributed;
		}
		#endregion
	}
	#endregion
}
