/*
 * Inserts a table, gives it the style named in the constructor, and selects the table's range.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model
{
    public class InsertTableWithStyleCommand : InsertTableCommand
	{
		public InsertTableWithStyleCommand(Office.IErrorHandler errorHandler, Worksheet worksheet, string displayName, bool hasHeaders, bool applyAutoFitTableColumn, string style)
			: base(errorHandler, worksheet, displayName, hasHeaders, applyAutoFitTableColumn)
		{
			Style = style;
		}
		protected override void ApplyTableProperties(Table table)
		{
			// The style is looked up by name through the collection indexer each time the
			// properties are applied.
			table.Style = DocumentModel.StyleSheet.TableStyles[Style];
			Worksheet.Selection.SetSelection(table.Range);
		}
	}
}
