/*
 * Moves a chart like MoveChartCommand, but the new chart takes its position and size from the
 * source chart's coordinates rather than from cell anchors.
 */
namespace CYMENEX.SyvoRia.Model {
	public class MoveChartExtCommand : MoveChartCommand {
		public MoveChartExtCommand(Chart chart, Worksheet targetWorksheet, IErrorHandler errorHandler)
			: base(chart, targetWorksheet, errorHandler) { }
		#region CopyChartCore
		protected override void CopyChartCore(Chart newChart) {
			base.CopyChartCore(newChart);
			AnchorData anchorData = newChart.DrawingObject.GetAnchorData();
			anchorData.CoordinateX = SourceChart.CoordinateX;
			anchorData.CoordinateY = SourceChart.CoordinateY;
			anchorData.Width = SourceChart.Width;
			anchorData.Height = SourceChart.Height;
			// The base copy runs first. The coordinates and size set here then override whatever
			// it set, and the cell-anchor bounds are flagged invalid.
			anchorData.InvalidFromColumn = true;
			anchorData.InvalidFromRow = true;
			anchorData.InvalidToColumn = true;
			anchorData.InvalidToRow = true;
		}
		#endregion
	}
}
