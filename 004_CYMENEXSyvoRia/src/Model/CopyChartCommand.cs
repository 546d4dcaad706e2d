/*
 * Copies a chart to a target worksheet by using the shared copy flow. The source-removal step is
 * left empty, so the original chart stays where it is.
 */
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model {
	#region CopyChartCommand
	public class CopyChartCommand : CopyChartCommandBase {
		public CopyChartCommand(Chart chart, Worksheet targetWorksheet, IErrorHandler errorHandler) : base(chart, targetWorksheet, errorHandler) { }
		protected override void RemoveSourceChart(Chart chart) {
		}
	}
	#endregion
}
