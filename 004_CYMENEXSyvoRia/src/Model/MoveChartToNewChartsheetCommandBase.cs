/*
 * Moves a drawing onto a chartsheet with the requested name, after checking the name and the
 * workbook protection. If the source already sits on a chartsheet with a different name, that
 * chartsheet is just renamed. Otherwise a new chartsheet is created and filled by the subclass
 * through SetupInnerDrawing. The source drawing is then removed from its worksheet, and the new
 * sheet is put in the tab order just before it. All of this runs inside one document update, and
 * Result ends up holding the chartsheet either way.
 */
using CYMENEX.Drawing;
using CYMENEX.Data;
using CYMENEX.Office;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region MoveChartToNewChartsheetCommandBase
	public abstract class MoveChartToNewChartsheetCommandBase : ErrorHandledWorksheetCommand {
		readonly string newChartsheetName;
		protected abstract void SetupInnerDrawing(Chartsheet chartsheet);
		protected MoveChartToNewChartsheetCommandBase(IDrawingObject sourceChart, string newChartsheetName,
			IErrorHandler errorHandler)
			: base(sourceChart.DrawingObject.Sheet, errorHandler) {
			SourceChart = sourceChart;
			this.newChartsheetName = newChartsheetName;
		}
		public Chartsheet ResultChartsheet { get { return Result as Chartsheet; } }
		protected IDrawingObject SourceChart { get; private set; }
		protected internal override bool Validate() {
			// Because of the ?? operator, workbook protection is only checked once the name has
			// passed. The first error found is reported and Validate returns false.
			IModelErrorInfo error = MoveChartCommand.ValidateSheetName(this.DocumentModel, newChartsheetName) ??
									MoveChartCommand.ValidateWorkbookProtection(this.DocumentModel);
			if (error == null) {
				return true;
			}
			ErrorHandler.HandleError(error);
			return false;
		}
		protected internal override void ExecuteCore() {
			this.DocumentModel.BeginUpdate();
			try {
				Chartsheet chartsheet = SourceChart.Container as Chartsheet;
				if (chartsheet != null && chartsheet.Name != this.newChartsheetName) {
					chartsheet.Rename(this.newChartsheetName);
				}
				else {
					chartsheet = this.DocumentModel.CreateChartsheet(this.newChartsheetName);
					// The inner drawing is set up before the source is removed, so the subclass
					// can still copy from the source.
					chartsheet.ActiveView.ZoomToFit = true;
					SetupInnerDrawing(chartsheet);
					Worksheet sourceWorksheet = SourceChart.Worksheet;
					// The selection entry is removed while the drawing's IndexInCollection is
					// still its current position.
					sourceWorksheet.Selection.SelectedDrawingIndexes.Remove(SourceChart.IndexInCollection);
					sourceWorksheet.RemoveDrawing(SourceChart);
					int worksheetIndex = this.DocumentModel.SheetOrderCollection.IndexOf(sourceWorksheet);
					// Example: with the source worksheet at index 2, the chartsheet is inserted at
					// 2 and the worksheet moves to 3. Index 3 is made active without events, the
					// change event is raised with both names, and then index 2, the new
					// chartsheet, becomes the active sheet.
					this.DocumentModel.SheetOrderCollection.Insert(worksheetIndex, chartsheet);
					int activeWorksheetIndex = this.DocumentModel.SheetOrderCollection.IndexOf(sourceWorksheet);
					this.DocumentModel.SetActiveSheetIndexWithoutEvents(activeWorksheetIndex);
					this.DocumentModel.RaiseInnerActiveSheetChanged(chartsheet.Name, sourceWorksheet.Name);
					this.DocumentModel.ActiveSheetIndex = worksheetIndex;
				}
				Result = chartsheet;
			}
			finally {
				this.DocumentModel.EndUpdate();
			}
		}
		protected void CopyPrintSettings(Chartsheet chartsheet, PrintSettings printSettings) {
			ChartsheetProperties chartProperties = chartsheet.Properties;
			chartProperties.Margins.CopyFrom(printSettings.PageMargins);
			chartProperties.HeaderFooter.CopyFrom(printSettings.HeaderFooter);
			// Margins and header/footer are always copied. The page setup is copied only when it
			// is not the default.
			if (!printSettings.PageSetup.IsDefault())
				chartProperties.PrintSetup.CopyFrom(printSettings.PageSetup);
		}
	}
	#endregion
}
