/*
 * Visits the workbook, its sheets, each non-empty row and then its cells, leaving subclasses to
 * handle each cell. Each sheet is pushed as the data context's current worksheet and popped in
 * finally, so push and pop stay paired.
 */
namespace CYMENEX.SyvoRia.Model
{
	public abstract class WorkBookCellsWalker : IWorkBookCellsWalker
	{
		#region IWorkBookCellsWalker Members

		public abstract void Walk(ICell cell);
		public virtual void Walk(DocumentModel workBook)
		{
			workBook.Sheets.ForEach(this.Walk);
		}
		public virtual void Walk(Worksheet sheet)
		{
			sheet.Workbook.DataContext.PushCurrentWorksheet(sheet);
			try
			{
				sheet.Rows.ForEach(this.Walk);
			}
			finally
			{
				sheet.Workbook.DataContext.PopCurrentWorksheet();
			}
		}
		public virtual void Walk(Row row)
		{
			if (row.IsEmpty)
				return;
			row.Cells.ForEach(this.Walk);
		}
		#endregion
	}
}
