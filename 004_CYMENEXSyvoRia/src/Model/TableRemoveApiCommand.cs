/*
 * Removes a table through an error-handled path. Validate must run before ExecuteCore, because it
 * finds the table's index or reports an invalid-object error. Execution rewrites formulas that
 * reference the table, removes the table at that index, and then clears all content in its former
 * range.
 */
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model
{
	public class TableRemoveApiCommand : ErrorHandledWorksheetCommand
	{
		readonly Table table;
		int index;

		public TableRemoveApiCommand(IErrorHandler errorHandler, Table table)
			: this(errorHandler, table.Worksheet)
		{
			this.table = table;
		}

		/// <summary>
		/// This constructor leaves table unset, so any caller using it must supply the table
		/// itself.
		/// </summary>
		protected TableRemoveApiCommand(IErrorHandler errorHandler, Worksheet worksheet)
			: base(worksheet, errorHandler)
		{
		}
		protected internal override bool Validate()
		{
			// The index is stored for ExecuteCore; a table no longer in the worksheet gives -1 and
			// is rejected here.
			index = Worksheet.Tables.IndexOf(table);
			if (index < 0)
				return HandleError(new ModelErrorInfo(ModelErrorType.UsingInvalidObject));
			return base.Validate();
		}
		protected internal override void ExecuteCore()
		{
			// References are rewritten while the table still exists. The range cells are cleared
			// only after removal, using the Range read from the table object.
			ClearTableReferences(table);
			TableRemoveCommandBase command = new TableRemoveCommandBase(table, index);
			command.Execute();
			Worksheet.ClearAll(table.Range, ErrorHandler);
		}

		protected void ClearTableReferences(Table table)
		{
			TableConvertedToRangeFormulaWalker formulaWalker = new TableConvertedToRangeFormulaWalker(table.Name, table.TableId, DataContext);
			formulaWalker.Walk(DocumentModel);
		}
	}
}
