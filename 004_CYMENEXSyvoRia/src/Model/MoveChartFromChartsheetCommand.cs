/*
 * Moves the chart held by a chartsheet onto a worksheet and deletes the chartsheet afterwards. The
 * chart is copied with no offset, takes on the chartsheet's print settings, and is then placed
 * either by a caller-supplied callback or at a default size.
 */
using CYMENEX.Drawing;
using CYMENEX.Data;
using System;
using CYMENEX.Office;
namespace CYMENEX.SyvoRia.Model {
	#region MoveChartFromChartsheetCommand
	public class MoveChartFromChartsheetCommand : MoveChartCommand {
		public MoveChartFromChartsheetCommand(Chart chart, Worksheet targetWorksheet, IErrorHandler errorHandler)
			: base(chart, targetWorksheet, errorHandler) { }
		#region Properties
		/// <summary>
		/// When set, this callback replaces the default anchoring and sizing. It receives the new
		/// chart and the target view's zoom as a fraction.
		/// </summary>
		protected internal Action<Chart, float> SetupChartDrawingObjectPropertiesAction { get; set; }
		Chartsheet Chartsheet { get { return SourceChart.Container as Chartsheet; } }
		#endregion
		protected internal override bool Validate() {
			// Only charts whose container is a Chartsheet can be moved by this command.
			return Chartsheet != null;
		}
		protected override void RemoveSourceChart(Chart chart) {
			int targetWorksheetIndex = this.DocumentModel.SheetOrderCollection.IndexOf(TargetWorksheet);
			// The target worksheet is made active before the chart is deactivated and its
			// chartsheet is removed.
			this.DocumentModel.SetActiveSheetIndex(targetWorksheetIndex, false);
			chart.Deactivate();
			this.DocumentModel.Chartsheets.Remove(Chartsheet);
		}
		protected override void CopyChartCore(Chart newChart) {
			newChart.CopyFromCore(SourceChart, CellPositionOffset.None);
			CopyChartPrintSettings(newChart, Chartsheet);
			SetupDrawingObjectProperties(newChart);
		}
		void CopyChartPrintSettings(Chart newChart, Chartsheet chartsheet) {
			PrintSettings printSettings = newChart.PrintSettings;
			ChartsheetProperties chartProperties = chartsheet.Properties;
			printSettings.PageMargins.CopyFrom(chartProperties.Margins);
			printSettings.HeaderFooter.CopyFrom(chartProperties.HeaderFooter);
			// Margins and header/footer are always copied. The page setup is copied only when it
			// differs from the default.
			if (!chartProperties.PrintSetup.IsDefault())
				printSettings.PageSetup.CopyFrom(chartProperties.PrintSetup);
		}
		void SetupDrawingObjectProperties(Chart chart) {
			if (SetupChartDrawingObjectPropertiesAction != null) {
				// Example: a ZoomScale of 150 is passed as 1.5. When the callback is present, the
				// default placement below is skipped.
				SetupChartDrawingObjectPropertiesAction(chart, TargetWorksheet.ActiveView.ZoomScale / 100f);
				return;
			}
			DocumentModel documentModel = chart.DocumentModel;
			chart.AnchorType = AnchorType.TwoCell;
			CellPosition activeViewTopLeftCell = TargetWorksheet.ActiveView.ScrolledTopLeftCell;
			chart.From = new AnchorPoint(activeViewTopLeftCell.ToKey(TargetWorksheet.SheetId));
			DocumentModelUnitConverter converter = documentModel.UnitConverter;
			// The default chart is anchored two-cell at the top-left cell scrolled into view, and
			// is 7200 by 4320 twips, which is 5 by 3 inches at 1440 twips per inch.
			chart.Width = converter.TwipsToModelUnits(7200);
			chart.Height = converter.TwipsToModelUnits(4320);
		}
	}
	#endregion
}
