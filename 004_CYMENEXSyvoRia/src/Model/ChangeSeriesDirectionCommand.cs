/*
 * Sets a chart's series direction from the shape of a cell range. A range one column wide gives
 * Rows; any other width gives Columns.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChangeSeriesDirectionCommand : InsertSeriesCommandBase {
		readonly CellRangeBase cellRange;
		public ChangeSeriesDirectionCommand(IErrorHandler errorHandler, IChart chart, CellRangeBase cellRange) : base(errorHandler, chart) {
			Guard.ArgumentNotNull(cellRange, "cellRange");
			this.cellRange = cellRange;
		}
		protected internal override void ExecuteCore() {
			// Example: A1:A5 has width 1, so the direction is Rows. A1:C5 has width 3, so the
			// direction is Columns.
			this.Chart.SeriesDirection = (cellRange.Width == 1) ? ChartViewSeriesDirection.Rows : ChartViewSeriesDirection.Columns;
		}
		protected internal override void BeginExecute() {
		}
		protected internal override void EndExecute() {
		}
		protected internal override bool Validate() {
			// With no views, the command stops without reporting an error. Otherwise, the range
			// check's error goes through HandleError.
			if (this.Views.Count == 0)
				return false;
			return HandleError(ValidateRange(cellRange));
		}
	}
}
