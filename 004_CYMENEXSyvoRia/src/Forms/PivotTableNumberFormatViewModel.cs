/*
 * Builds a Format Cells view model from one number format, so the dialog opens on its Number tab
 * showing that format's string.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils.Commands;

namespace CYMENEX.SyvoRia.Forms
{
	public class PivotTableNumberFormatViewModel : FormatCellsViewModel
	{
		public PivotTableNumberFormatViewModel(ISpreadsheetControl control, NumberFormat numberFormat)
			: base(CreateModel(control, numberFormat))
		{
		}

		/// <summary>
		/// Wraps the format string, resolved through the document's data context, in a new
		/// MergedCellFormat so the dialog sees it as an ordinary cell format.
		/// </summary>
		static FormatCellsModel CreateModel(ISpreadsheetControl control, NumberFormat numberFormat)
		{
			DocumentModel documentModel = control.Document.Model.DocumentModel;
			MergedCellFormat mergedCellFormat = new MergedCellFormat();
			mergedCellFormat.FormatString.FormatString = numberFormat.GetFormatString(documentModel.DataContext);
			FormatCellsFormProperties formProperties = new FormatCellsFormProperties(mergedCellFormat, documentModel);
			return new FormatCellsModel(control, formProperties, FormatCellsFormInitialTabPage.Number);
		}
	}

}
