/*
 * Parses a table definition operand into a column count, count + 1 signed 16-bit positions and a
 * list of 20-byte TableCellDescriptor records, and deep-copies it through Clone.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Office.Model.Internal;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Doc {
	#region TableDefinitionOperand
	public class TableDefinitionOperand {
		#region Static Members
		public static TableDefinitionOperand FromByteArray(byte[] data) {
			TableDefinitionOperand result = new TableDefinitionOperand();
			result.Read(data);
			return result;
		}
		#endregion
		#region Fields
		byte columnsCount;
		List<short> positions;
		List<TableCellDescriptor> cells;
		#endregion
		public TableDefinitionOperand() {
			positions = new List<short>();
			cells = new List<TableCellDescriptor>();
		}
		#region Properties
		public int ColumnsCount {
			get { return columnsCount; }
			protected internal set {
				columnsCount = (byte)value;
			}
		}
		public List<short> Positions { get { return positions; } }
		public List<TableCellDescriptor> Cells { get { return cells; } }
		#endregion
		protected void Read(byte[] data) {
			Guard.ArgumentNotNull(data, "data");
			this.columnsCount = data[0];
			// There is one more position than columns; for 2 columns, positions are read from
			// offsets 1, 3 and 5.
			int capacity = this.columnsCount + 1;
			for (int i = 0; i < capacity; i++)
				positions.Add(BitConverter.ToInt16(data, i * 2 + 1));
			int startIndex = 1 + (this.columnsCount + 1) * 2;
			// Cell records fill whatever follows: with 2 columns they start at 1 + 3 * 2 = 7, so a
			// 50-byte operand yields (50 - 7) / 20 = 2 cells and the 3 leftover bytes are ignored.
			capacity = (data.Length - startIndex) / 20;
			for (int i = 0; i < capacity; i++)
				cells.Add(TableCellDescriptor.FromByteArray(data, startIndex + i * 20));
		}
		public TableDefinitionOperand Clone() {
			TableDefinitionOperand result = new TableDefinitionOperand();
			result.columnsCount = this.columnsCount;
			int count = this.positions.Count;
			for (int i = 0; i < count; i++)
				result.positions.Add(this.positions[i]);
			count = this.cells.Count;
			for (int i = 0; i < count; i++)
				result.cells.Add(this.cells[i].Clone());
			return result;
		}
	}
	#endregion
}
