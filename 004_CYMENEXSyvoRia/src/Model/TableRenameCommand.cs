/*
 * Renames a table by recording an undoable display-name history item, then rewrites formulas
 * across the document from the old name to the new one.
 */
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model.History;

namespace CYMENEX.SyvoRia.Model
{
    public class TableRenameCommand : SpreadsheetModelCommand
	{
		readonly Table table;
		readonly string newName;

		public TableRenameCommand(Table table, string newName)
			: base(table.Worksheet)
		{
			this.table = table;
			this.newName = newName;
		}

		protected internal override void ExecuteCore()
		{
			// The old name must be read before the history item runs, because executing it changes
			// table.Name.
			string oldName = table.Name;
			DocumentHistory history = this.DocumentModel.History;
			ChangeTableDisplayNameHistoryItem historyItem = new ChangeTableDisplayNameHistoryItem(table, oldName, newName);
			// The item is added to history before it is executed.
			history.Add(historyItem);
			historyItem.Execute();
			
			// Formula rewriting runs after the rename, using the old and new names captured above.
			TableRenamedFormulaWalker formulaWalker = new TableRenamedFormulaWalker(oldName, newName, table.Worksheet.DataContext);
			formulaWalker.Walk(table.DocumentModel);
		}
	}
}
