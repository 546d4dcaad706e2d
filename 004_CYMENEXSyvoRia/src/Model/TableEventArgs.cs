/*
 * Payloads for table events: adding, removing and clearing a worksheet's tables, renaming a table,
 * and adding or removing table columns. Worksheet-level events hand the worksheet to shared base
 * classes. Column events instead carry the table column or the owning table directly.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class TableAddEventArgs : WorksheetsObjectChangedEventArgsBase {
		public TableAddEventArgs(Worksheet worksheet, Table table) : base (worksheet) {
			Guard.ArgumentNotNull(table, "table");
			this.Table = table;
		}
		#region Properties
		public Table Table { get; }
		#endregion
	}
	public class TableRemoveAtEventArgs : WorksheetsObjectChangedEventArgs {
		public TableRemoveAtEventArgs(Worksheet worksheet, int index) : base(worksheet, index) {
		}
	}
	public class TableCollectionClearEventArgs : WorksheetsObjectChangedEventArgsBase {
		public TableCollectionClearEventArgs(Worksheet worksheet) : base(worksheet) {
		}
	}
	public class TableNameChangedEventArgs : WorksheetsObjectChangedEventArgsBase {
		/// <summary>
		/// Old and new names are stored as given, with no null or equality check, so a rename to
		/// the same name can still be reported.
		/// </summary>
		readonly string oldName;
		readonly string newName;
		public TableNameChangedEventArgs (Worksheet worksheet, string oldName, string newName) : base (worksheet) {
			this.oldName = oldName;
			this.newName = newName;
		}
		public string OldName { get { return oldName; } }
		public string NewName { get { return newName; } }
	}
	/// <summary>
	/// In both column payloads only the object reference is Guard-checked; the index is stored as
	/// given.
	/// </summary>
	public class TableColumnAddEventArgs : EventArgs {
		public TableColumnAddEventArgs(TableColumn tableColumn, int index) {
			Guard.ArgumentNotNull(tableColumn, "tableColumn");
			this.TableColumn = tableColumn;
			Index = index;
		}
		#region Properties
		public TableColumn TableColumn { get; }
		public int Index {get; }
		#endregion
	}
	public class TableColumnRemoveAtEventArgs : EventArgs {
		public TableColumnRemoveAtEventArgs(Table table, int index) {
			Guard.ArgumentNotNull(table, "table");
			this.Table = table;
			Index = index;
		}
		#region Properties
		public Table Table { get; }
		public int Index { get; }
		#endregion
	}
}
