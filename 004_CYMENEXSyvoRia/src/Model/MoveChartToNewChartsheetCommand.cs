/*
 * Builds a chartsheet's inner chart as a copy of a worksheet chart, with no offset. The source
 * chart's print settings are also copied onto the chartsheet.
 */
using CYMENEX.Drawing;
using CYMENEX.Data;
using CYMENEX.Office;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region MoveChartToNewChartsheetCommand
	public class MoveChartToNewChartsheetCommand : MoveChartToNewChartsheetCommandBase {
		public MoveChartToNewChartsheetCommand(Chart sourceChart, string newChartsheetName, IErrorHandler errorHandler)
			: base(sourceChart, newChartsheetName, errorHandler) { }
		protected override void SetupInnerDrawing(Chartsheet chartsheet) {
			Chart chart = new Chart(chartsheet);
			chart.BeginUpdate();
			try {
				Chart sourceChart = (Chart)SourceChart;
				// The chart is made the chartsheet's inner drawing while its update batch is still
				// open. The finally block closes that batch even if a copy step throws.
				chart.CopyFromCore(sourceChart, CellPositionOffset.None);
				chartsheet.SetInnerDrawingObject(chart);
				CopyPrintSettings(chartsheet, sourceChart.PrintSettings);
			}
			finally {
				chart.EndUpdate();
			}
		}
	}
	#endregion
}
