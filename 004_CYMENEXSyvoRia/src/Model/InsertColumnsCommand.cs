/*
 * Inserts whole columns by supplying the column-specific parts to InsertRowsColumnsCommandBase.
 * Existing cells shift right, and listeners can cancel the insert through the ColumnsInserting
 * event.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model {
	public class InsertColumnsCommand : InsertRowsColumnsCommandBase {
		public InsertColumnsCommand(Worksheet sheet, int index, int count, InsertCellsFormatMode formatMode, IErrorHandler errorHandler)
			: base(sheet, index, count, formatMode, errorHandler) {
		}
		protected override InsertCellMode Mode { get { return InsertCellMode.ShiftCellsRight; } }
		protected override bool RaiseExecutingEvent(int index, int count) {
			ColumnsChangingEventArgs e = new ColumnsChangingEventArgs(Worksheet.Name, index, count);
			DocumentModel.RaiseColumnsInserting(e);
			// A handler setting Cancel makes Validate fail, so nothing is inserted.
			return !e.Cancel;
		}
		protected override CellIntervalRange CreateRange(int index, int count) {
			// The last column is index + count - 1; for example, index 2 and count 3 give columns
			// 2 to 4.
			return CellIntervalRange.CreateColumnInterval(Worksheet, index, PositionType.Left, index + count - 1, PositionType.Left);
		}
	}
}
