/*
 * Removes the table at a given worksheet index. Formulas that reference the table are updated
 * first, then the shared removal command runs.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model
{
    public class TableRemoveCommand : SpreadsheetModelCommand
	{
		readonly Table table;
		readonly int index = int.MinValue;

		public TableRemoveCommand(Worksheet worksheet, int index)
			: base(worksheet)
		{
			// The table is resolved from the index at construction, so an out-of-range index fails
			// here rather than at execution.
			this.table = worksheet.Tables[index];
			this.index = index;
		}

		protected internal override void ExecuteCore()
		{
			// The walker uses the table's name and id, so it must run before the table leaves the
			// collection.
			TableRemovedFormulaWalker formulaWalker = new TableRemovedFormulaWalker(table.Name, table.TableId, table.Worksheet.DataContext);
			formulaWalker.Walk(table.DocumentModel);

			TableRemoveCommandBase command = new TableRemoveCommandBase(table, index);
			command.Execute();
		}
	}
}
