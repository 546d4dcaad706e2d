/*
 * Inserts a table and then selects its range. The table takes the document's default table style
 * when one is named, and a new predefined Medium 2 style otherwise.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model
{
    public class InsertTableWithDefaultStyleCommand : InsertTableCommand
	{
		public InsertTableWithDefaultStyleCommand(Office.IErrorHandler errorHandler, Worksheet worksheet, string displayName, bool hasHeaders, bool applyAutoFitTableColum)
			: base(errorHandler, worksheet, displayName, hasHeaders, applyAutoFitTableColum)
		{
		}
		protected override void ApplyTableProperties(Table table)
		{
			table.Style = GetTableStyle();
			Worksheet.Selection.SetSelection(table.Range);
		}

		TableStyle GetTableStyle()
		{
			TableStyleCollection tableStyles = DocumentModel.StyleSheet.TableStyles;
			// Without a default style name, a predefined style is created on each call instead of
			// reading DefaultTableStyle.
			if (!tableStyles.HasDefaultTableStyleName)
				return TableStyle.CreateTablePredefinedStyle(DocumentModel, PredefinedTableStyleId.TableStyleMedium2);
			return tableStyles.DefaultTableStyle;
		}
	}
}
