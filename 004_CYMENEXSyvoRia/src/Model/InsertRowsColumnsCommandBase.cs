/*
 * Shared flow for inserting whole rows or columns. Validate first raises the subclass's inserting
 * event, and a cancel stops the command before base validation. Execution is bracketed so the
 * document model records affected rows and columns. ExecuteCore asks the subclass for the interval
 * to insert, then hands it to an InsertRangeCommand using the subclass's shift Mode.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model {
	public abstract class InsertRowsColumnsCommandBase : ErrorHandledWorksheetCommand {
		readonly int index;
		readonly int count;
		readonly InsertCellsFormatMode formatMode;
		/// <summary>
		/// Direction existing cells move, supplied by each subclass.
		/// </summary>
		protected abstract InsertCellMode Mode { get; }
		/// <summary>
		/// Returns false when a listener cancels the insert.
		/// </summary>
		protected abstract bool RaiseExecutingEvent(int index, int count);
		protected abstract CellIntervalRange CreateRange(int index, int count);
		protected InsertRowsColumnsCommandBase(Worksheet sheet, int index, int count, InsertCellsFormatMode formatMode, IErrorHandler errorHandler)
			: base(sheet, errorHandler) {
			this.index = index;
			this.count = count;
			this.formatMode = formatMode;
		}
		#region Validate
		protected internal override bool Validate() {
			if (!RaiseExecutingEvent(index, count))
				return false;
			return base.Validate();
		}
		#endregion
		#region Execute
		protected internal override void BeginExecute() {
			base.BeginExecute();
			// Starts recording affected rows and columns before the insert runs; EndExecute closes
			// that recording.
			this.DocumentModel.BeginStoreAffectedRowColumns(AffectedItemsAction.Edit);
		}
		protected internal override void EndExecute() {
			base.EndExecute();
			// Runs after the base EndExecute, so recording stays open through all of the base
			// execution.
			this.DocumentModel.EndStoreAffectedItems();
		}
		protected internal override void ExecuteCore() {
			CellIntervalRange range = CreateRange(index, count);
			InsertRangeCommand command = CreateCommand(range);
			command.Execute();
		}
		#endregion
		/// <summary>
		/// Virtual so a subclass can adjust the nested command, as the row variant does for tables,
		/// before it runs.
		/// </summary>
		protected virtual InsertRangeCommand CreateCommand(CellIntervalRange range) {
			return new InsertRangeCommand(Worksheet, range, Mode, false, formatMode, ErrorHandler);
		}
	}
}
