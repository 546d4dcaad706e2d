/*
 * Describes a run of named columns that starts at a given row and column, and writes itself to and
 * reads itself from history streams. The last column index is derived from the first column and
 * the number of names: first column 3 with three names gives 3+3-1=5. Write and Read must keep the
 * same field order: row, first column, presence flag, then count and names.
 */
using System.Collections.Generic;
using CYMENEX.Office.History;
namespace CYMENEX.SyvoRia.Model {
	public class InsertableTableColumnsDescription {
		int rowIndex;
		int firstCellColumnIndex;
		List<string> columnsNames;
		public InsertableTableColumnsDescription(int rowIndex, int firstColumnIndex, List<string> columnsNames) {
			this.rowIndex = rowIndex;
			this.firstCellColumnIndex = firstColumnIndex;
			this.columnsNames = columnsNames;
		}
		/// <summary>
		/// Leaves both indexes at zero and the name list null for Read to fill in;
		/// LastCellColumnIndex needs the list set.
		/// </summary>
		public InsertableTableColumnsDescription() {
		}
		public int RowIndex { get { return rowIndex; } }
		public int FirstCellColumnIndex { get { return firstCellColumnIndex; } }
		public List<string> ColumnsNames { get { return columnsNames; } }
		public int LastCellColumnIndex { get { return firstCellColumnIndex + ColumnsNames.Count - 1; } }
		#region Serialization
		internal void Write(IHistoryWriter writer) {
			writer.Write(rowIndex);
			writer.Write(firstCellColumnIndex);
			// The flag records a null list, so Read leaves the names null instead of creating an
			// empty list.
			bool hasData = columnsNames != null;
			writer.Write(hasData);
			if(hasData) {
				writer.Write(columnsNames.Count);
				for(int i = 0; i < columnsNames.Count; i++)
					writer.Write(columnsNames[i]);
			}
		}
		internal void Read(IHistoryReader reader) {
			rowIndex = reader.ReadInt32();
			firstCellColumnIndex = reader.ReadInt32();
			bool hasData = reader.ReadBoolean();
			if(hasData) {
				int count = reader.ReadInt32();
				// An existing list is appended to, not replaced.
				if(columnsNames == null)
					columnsNames = new List<string>(count);
				for(int i = 0; i < count; i++)
					columnsNames.Add(reader.ReadString());
			}
		}
		#endregion
	}
}
