/*
 * Copies the contents of one external worksheet into another. Execute first recreates each of the
 * source sheet's defined names on the target, then recreates each source cell in the target's row
 * with the same index. New names are bound to the target's workbook and sheet id, and new cells
 * are bound to the target sheet, with their values taken from the source cells.
 */
using System;
using System.Linq;

namespace CYMENEX.SyvoRia.Model.External {
	#region CopyExternalWorksheetOperation
	public class CopyExternalWorksheetOperation {
		#region Fields
		readonly ExternalWorksheet source;
		readonly ExternalWorksheet target;
		#endregion
		public CopyExternalWorksheetOperation(ExternalWorksheet source, ExternalWorksheet target) {
			this.source = source;
			this.target = target;
		}
		#region Properties
		public ExternalWorkbook TargetWorkbook { get { return target.Workbook as ExternalWorkbook; } }
		public ExternalWorkbook SourceWorkbook { get { return source.Workbook as ExternalWorkbook; } }
		#endregion
		public void Execute() {
			CopyDefinedNames();
			CopyExternalRows();
		}

		void CopyDefinedNames() {
			ExternalDefinedNameCollection collection = source.DefinedNames;
			int count = collection.Count;
			for (int i = 0; i < count; i++) {
				ExternalDefinedName name = collection[i];
				// The expression is null when the source name has none; otherwise it is the result
				// of cloning the source expression.
				ParsedExpression expression = GetTargetDefinedNameExpression(name.Name, name, target);
				ExternalDefinedName newDefinedName = new ExternalDefinedName(name.Name, TargetWorkbook, expression, target.SheetId);
				target.DefinedNames.Add(newDefinedName);
			}
		}

		internal void CopyExternalRows() {
            ExternalRowCollection sourceRows = source.Rows;
			int sourceRowsCount = sourceRows.Count;
			for (int i = 0; i < sourceRowsCount; i++) {
				ExternalRow externalRow = sourceRows[i];
				// The target row is looked up by the source row's index, so copied cells keep
				// their row positions.
				ExternalRow row = target.Rows.GetRow(externalRow.RowIndex);
				ExternalCellCollection cells = externalRow.Cells;
				int count = cells.Count;
				for (int j = 0; j < count; j++) {
					ExternalCell externalCell = cells[j];
					CellPosition cellPosition = new CellPosition(externalCell.ColumnIndex, externalCell.RowIndex);
					ExternalCell cell = new ExternalCell(cellPosition, target);
					// Inserting at inner index Count places each cell after those already in the
					// target row; the value is set only once the cell is in the row.
					row.Cells.InsertAtInnerIndex(row.Cells.Count, cell);
					cell.SetValue(externalCell.Value);
				}
			}
		}

		private ParsedExpression GetTargetDefinedNameExpression(string Name, DefinedNameBase sourceDefinedName, IWorksheet targetWorkshet) {
			IModelWorkbook sourceWorkbook = source.Workbook;
			IModelWorkbook targetWorkbook = targetWorkshet.Workbook;

			if (sourceDefinedName.Expression == null)
				return null;

			ParsedExpression expression = sourceDefinedName.Expression.Clone();
			return expression;
		}
	}
	#endregion
}
