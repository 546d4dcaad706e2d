/*
 * Pairs a table with the reader's table, row and cell property objects, so one table's formatting
 * context can be held as a single value. Also defines a cell property list whose Last is null when
 * empty, and a dictionary from a table cell to a collection of tables.
 */
using CYMENEX.IxriVik.Import.Rtf.Tables;
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfTableCellPropertiesCollection
	public class RtfTableCellPropertiesCollection : List<RtfTableCellProperties> {
		public RtfTableCellProperties Last { get { if (Count > 0) return this[Count - 1]; else return null; } }
	}
	#endregion
	public class RtfTableState {
		#region Fields
		readonly RtfTable table;
		readonly RtfTableProperties tableProperties;
		readonly RtfTableRowProperties rowProperties;
		readonly RtfTableCellPropertiesCollection cellPropertiesCollection;
		#endregion
		/// <summary>
		/// The reader's properties are read once here, so if the reader later swaps in other
		/// property objects, this state keeps the old ones.
		/// </summary>
		public RtfTableState(RtfTable table, RtfTableReader reader) {
			this.table = table;
			this.tableProperties = reader.TableProperties;
			this.rowProperties = reader.RowProperties;
			this.cellPropertiesCollection = reader.CellPropertiesCollection;						 
		}
		#region Properties
		public RtfTable Table { get { return table; } }
		public RtfTableProperties TableProperties { get { return tableProperties; } }
		public RtfTableRowProperties RowProperties { get { return rowProperties; } }
		public RtfTableCellPropertiesCollection CellPropertiesCollection { get { return cellPropertiesCollection; } }
		#endregion
	}
	#region RtfParentCellMap
	public class RtfParentCellMap : Dictionary<CYMENEX.IxriVik.Import.Rtf.Tables.RtfTableCell, RtfTableCollection> {
	}
	#endregion
}
