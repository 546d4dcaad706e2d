/*
 * Static helpers shared by the XLSB table commands. Two mirrored switches translate totals-row
 * function codes 1–9 to and from the model enum, a writer stores differential-format indexes, and
 * a few routines reshape a model Table before it is written. XML and query tables are turned into
 * plain worksheet tables by clearing their per-column XML or query data. Header cells whose text
 * differs from the column names are rewritten through ChangeCellValue, which briefly lifts the
 * workbook's value-assignment suppression.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlTableContext
	public static class XlTableContext {
		/// <summary>
		/// Code 0 and any code outside 1–9 give None, and None converts back to 0, so a file with,
		/// say, code 12 is written with 0.
		/// </summary>
		public static TotalsRowFunctionType TotalRowFunctionCodeToType(int functionCode) {
			switch (functionCode) {
				case 1: return TotalsRowFunctionType.Average;
				case 2: return TotalsRowFunctionType.Count;
				case 3: return TotalsRowFunctionType.CountNums;
				case 4: return TotalsRowFunctionType.Max;
				case 5: return TotalsRowFunctionType.Min;
				case 6: return TotalsRowFunctionType.Sum;
				case 7: return TotalsRowFunctionType.StdDev;
				case 8: return TotalsRowFunctionType.Var;
				case 9: return TotalsRowFunctionType.Custom;
				default: return TotalsRowFunctionType.None;
			}
		}
		/// <summary>
		/// Mirror of TotalRowFunctionCodeToType: each named function gets the code that method
		/// reads back, and None or any other value gives 0.
		/// </summary>
		public static int TotalRowFunctionTypeToCode(TotalsRowFunctionType functionType) {
			switch (functionType) {
				case TotalsRowFunctionType.Average: return 1;
				case TotalsRowFunctionType.Count: return 2;
				case TotalsRowFunctionType.CountNums: return 3;
				case TotalsRowFunctionType.Max: return 4;
				case TotalsRowFunctionType.Min: return 5;
				case TotalsRowFunctionType.Sum: return 6;
				case TotalsRowFunctionType.StdDev: return 7;
				case TotalsRowFunctionType.Var: return 8;
				case TotalsRowFunctionType.Custom: return 9;
				default: return 0;
			}
		}
		/// <summary>
		/// Any negative index is stored as -1, so -1 and -7 both become -1, while 3 is written as
		/// 3.
		/// </summary>
		public static void WriteDifferentialFormatIndex(int index, System.IO.BinaryWriter writer) {
			if (index < 0)
				writer.Write(-1);
			else
				writer.Write(index);
		}
		/// <summary>
		/// Dropping each column's XmlProperties leaves no XML mapping data to write for the table.
		/// </summary>
		public static void ConvertXmlTable(Table table) {
			table.TableType = TableType.Worksheet;
			foreach(TableColumn column in table.Columns)
				column.XmlProperties = null;
		}
		/// <summary>
		/// True only for an XML table that has exactly one column and a range one row high; a
		/// two-row XML table or a one-column query table gives false.
		/// </summary>
		public static bool IsSingleCellTable(Table table) {
			return (table.TableType == TableType.Xml) && (table.Columns.Count == 1) && (table.Range.Height == 1);
		}
		public static void ConvertQueryTable(Table table) {
			table.TableType = TableType.Worksheet;
			foreach(TableColumn column in table.Columns) 
				column.QueryTableFieldId = TableColumn.DefaultQueryTableFieldId;
		}
		/// <summary>
		/// Does nothing for single-cell tables or tables without a header row. Column i is matched
		/// with the cell at (TopLeft.Column + i, TopLeft.Row), so with TopLeft at column 2 the
		/// third column is checked against column 4. Columns with empty names and header positions
		/// that have no cell are skipped, so no cells are created.
		/// </summary>
		public static void CheckColumnCaptions(bool singleCell, Table table) {
			if (singleCell)
				return;
			if (!table.HasHeadersRow)
				return;
			int count = table.Columns.Count;
			CellPosition position = table.Range.TopLeft;
			Worksheet worksheet = table.Worksheet;
			for (int i = 0; i < count; i++) {
				TableColumn column = table.Columns[i];
				if (string.IsNullOrEmpty(column.Name))
					continue;
				CYMENEX.SyvoRia.Model.ICell cell = worksheet.TryGetCell(position.Column + i, position.Row);
				if (cell != null) {
					// The cell value is compared in its text form, so a number shown as text that
					// equals the column name is left alone.
					VariantValue value = cell.Value.ToText(worksheet.DataContext);
					if (value.InlineTextValue != column.Name)
						ChangeCellValue(cell, column.Name);
				}
			}
		}
		#region ChangeCellValue
		/// <summary>
		/// The suppression flag is saved, cleared so AssignValueCore takes effect, then put back to
		/// its earlier value.
		/// </summary>
		static void ChangeCellValue(CYMENEX.SyvoRia.Model.ICell cell, string value) {
			CYMENEX.SyvoRia.Model.DocumentModel documentModel = cell.Worksheet.Workbook;
			bool suppressCellValueAssignment = documentModel.SuppressCellValueAssignment;
			documentModel.SuppressCellValueAssignment = false;
			cell.AssignValueCore(value);
			documentModel.SuppressCellValueAssignment = suppressCellValueAssignment;
		}
		#endregion
	}
	#endregion
}
