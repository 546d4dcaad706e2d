/*
 * Moves a chart between worksheets by using the shared copy flow, with the source chart deleted
 * once it has been copied. It also holds static checks that other move commands reuse. Each check
 * returns null when there is nothing to report and an error object otherwise.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Services;
using CYMENEX.Drawing;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region MoveChartCommand
	public class MoveChartCommand : CopyChartCommandBase {
		public MoveChartCommand(Chart chart, Worksheet targetWorksheet, IErrorHandler errorHandler)
			: base(chart, targetWorksheet, errorHandler) { }
		protected override void RemoveSourceChart(Chart chart) {
			// The chart is taken out of the selection first, using its current IndexInCollection,
			// and only then removed from the worksheet.
			Worksheet.Selection.SelectedDrawingIndexes.Remove(chart.IndexInCollection);
			Worksheet.RemoveDrawing(chart);
		}
		internal static IModelErrorInfo ValidateSheetName(DocumentModel documentModel, string newChartSheetName) {
			IChartsheetNameCreationService nameCreationService = documentModel.GetService<IChartsheetNameCreationService>();
			// With no name-creation service registered, the name is not checked and null is
			// returned.
			if (nameCreationService == null)
				return null;
			WorksheetNameError result = nameCreationService.VerifyName(newChartSheetName, documentModel.SheetOrderCollection.GetSheetNames());
			switch (result) {
				case WorksheetNameError.Blank:
					return new ModelErrorInfo(ModelErrorType.ErrorBlankSheetName);
				case WorksheetNameError.Duplicate:
					return new ModelErrorInfo(ModelErrorType.ErrorSheetAlreadyExists);
				case WorksheetNameError.ContainsProhibitedCharacters:
					return new ModelErrorInfo(ModelErrorType.ErrorSheetNameContainsNotAllowedCharacters);
				case WorksheetNameError.StartOrEndWithSingleQuote:
					return new ModelErrorInfo(ModelErrorType.ErrorSheetNameStartOrEndWithSingleQuote);
				case WorksheetNameError.ExceedAllowedLength:
					return new ModelErrorInfo(ModelErrorType.ErrorSheetNameExceedAllowedLength);
				// Any verification result not listed above counts as a valid name.
				default:
					return null;
			}
		}
		internal static IModelErrorInfo ValidateWorkbookProtection(DocumentModel documentModel) {
			WorkbookProtectionOptions protection = documentModel.Properties.Protection;
			// Reports an error only when the workbook is locked and its structure is locked too.
			return protection.IsLocked && protection.LockStructure
				? new ModelErrorInfo(ModelErrorType.ErrorWorkbookIsProtected)
				: null;
		}
		internal static IModelErrorInfo ValidateSheetProtection(Worksheet worksheet) {
			WorksheetProtectionOptions protection = worksheet.Properties.Protection;
			// Reports an error only when the sheet is locked and its objects are locked too.
			return protection.SheetLocked && protection.ObjectsLocked
				? new ModelErrorInfo(ModelErrorType.ErrorSheetIsProtected)
				: null;
		}
	}
	#endregion
}
