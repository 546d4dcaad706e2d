/*
 * Exposes a worksheet's print titles, the rows and columns repeated on each printed page, as
 * public API ranges over the model worksheet. Every member first calls CheckValid on the wrapped
 * sheet. Reads go through RepeatedAreaRangeCalculator, whose result holds column titles at index 0
 * and row titles at index 1. Each setter builds the new range for one axis, reads the current
 * range of the other axis, and runs a PageSetupSetRepeatedAreaCommand with both. Changing rows
 * therefore keeps the existing column titles, and the reverse. Clear skips the command and calls
 * ClearRange directly.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.PrintLayoutEngine;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	using CYMENEX.Utils;
	#region PrintTitles
	internal class NativeWorksheetPrintTitleOptions : CYMENEX.Spreadsheet.WorksheetPrintTitleOptions {
		#region Fields
		/// <summary>
		/// Wrapped sheet that supplies the model worksheet and the validity check for every member.
		/// </summary>
		readonly NativeWorksheet sheet;
		#endregion
		public NativeWorksheetPrintTitleOptions(NativeWorksheet sheet) {
			Guard.ArgumentNotNull(sheet, "sheet");
			this.sheet = sheet;
		}
		#region Public Properties
		public CYMENEX.Spreadsheet.CellRange Rows {
			get {
				sheet.CheckValid();
				// Index 1 of the calculator's array holds the row titles.
				return GetRange(1);
			}
			set {
				sheet.CheckValid();
				Worksheet worksheet = sheet.ModelWorksheet;
				ApiErrorHandler errorHandler = ApiErrorHandler.Instance;
				CellIntervalRange rowTitles;
				// A null value is passed to the command as the row titles, while the current
				// column titles are kept.
				if (value == null)
					rowTitles = null;
				else {
					CellRangeBase range = sheet.GetModelRangeCheckThisWorksheet(value);
					CellIntervalRange intervalRange = range as CellIntervalRange;
					// Only whole-row intervals get through. A range that is not a
					// CellIntervalRange fails the cast, and a column interval is rejected. Both
					// cases throw an argument exception.
					if (intervalRange == null || intervalRange.IsColumnInterval)
						SpreadsheetExceptions.ThrowArgumentException(Localization.SyvoRiaStringId.Msg_ErrorRowIntervalRangeExpected);
					// Both ends are converted to absolute positions before storing.
					rowTitles = intervalRange.GetWithModifiedPositionType(PositionType.Absolute, PositionType.Absolute) as CellIntervalRange;
				}
				// The current column titles at index 0 are read again, so the command keeps them
				// while replacing the rows.
				CellIntervalRange columnTitles = RepeatedAreaRangeCalculator.GetColumnAndRowRanges(worksheet)[0];
				PageSetupSetRepeatedAreaCommand command = new PageSetupSetRepeatedAreaCommand(worksheet, errorHandler, columnTitles, rowTitles);
				command.Execute();
			}
		}
		public CYMENEX.Spreadsheet.CellRange Columns {
			get {
				sheet.CheckValid();
				return GetRange(0);
			}
			set {
				sheet.CheckValid();
				Worksheet worksheet = sheet.ModelWorksheet;
				ApiErrorHandler errorHandler = ApiErrorHandler.Instance;
				CellIntervalRange columnTitles;
				if (value == null)
					columnTitles = null;
				else {
					CellRangeBase range= sheet.GetModelRangeCheckThisWorksheet(value);
					CellIntervalRange intervalRange = range as CellIntervalRange;
					// Mirrors the Rows setter: a range that is not an interval, or that is a
					// whole-row interval, is rejected.
					if (intervalRange == null || intervalRange.IsRowInterval)
						SpreadsheetExceptions.ThrowArgumentException(Localization.SyvoRiaStringId.Msg_ErrorRowIntervalRangeExpected);
					columnTitles = intervalRange.GetWithModifiedPositionType(PositionType.Absolute, PositionType.Absolute) as CellIntervalRange;
				}
				// The current row titles at index 1 are kept unchanged.
				CellIntervalRange rowTitles = RepeatedAreaRangeCalculator.GetColumnAndRowRanges(worksheet)[1];
				PageSetupSetRepeatedAreaCommand command = new PageSetupSetRepeatedAreaCommand(worksheet, errorHandler, columnTitles, rowTitles);
				command.Execute();
			}
		}
		#endregion
		public void SetColumns(int startIndex, int endIndex) {
			sheet.CheckValid();
			// The indices go straight into an interval that is absolute at both ends, with no
			// range check in this method.
			CellIntervalRange columnTitles = CellIntervalRange.CreateColumnInterval(sheet.ModelWorksheet, startIndex, PositionType.Absolute, endIndex, PositionType.Absolute);
			Worksheet worksheet = sheet.ModelWorksheet;
			ApiErrorHandler errorHandler = ApiErrorHandler.Instance;
			CellIntervalRange rowTitles =RepeatedAreaRangeCalculator.GetColumnAndRowRanges(worksheet)[1];
			PageSetupSetRepeatedAreaCommand command = new PageSetupSetRepeatedAreaCommand(worksheet, errorHandler, columnTitles, rowTitles);
			command.Execute();
		}
		public void SetRows(int startIndex, int endIndex) {
			sheet.CheckValid();
			CellIntervalRange rowTitles = CellIntervalRange.CreateRowInterval(sheet.ModelWorksheet, startIndex, PositionType.Absolute, endIndex, PositionType.Absolute);
			Worksheet worksheet = sheet.ModelWorksheet;
			ApiErrorHandler errorHandler = ApiErrorHandler.Instance;
			CellIntervalRange columnTitles = RepeatedAreaRangeCalculator.GetColumnAndRowRanges(worksheet)[0];
			PageSetupSetRepeatedAreaCommand command = new PageSetupSetRepeatedAreaCommand(worksheet, errorHandler, columnTitles, rowTitles);
			command.Execute();
		}
		public void Clear() {
			sheet.CheckValid();
			RepeatedAreaRangeCalculator.ClearRange(sheet.ModelWorksheet);
		}
		private CYMENEX.Spreadsheet.CellRange GetRange(int index) {
			CellIntervalRange[] ranges = RepeatedAreaRangeCalculator.GetColumnAndRowRanges(sheet.ModelWorksheet);
			// Returns null when the calculator does not give exactly two entries, or when the
			// requested axis has no titles.
			if (ranges.Length != 2 || ranges[index] == null) return null;
			NativeRange range = new NativeRange(ranges[index], sheet);
			return range;
		}
	}
	#endregion
}
