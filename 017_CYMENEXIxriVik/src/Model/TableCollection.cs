/*
 * Ordered list of tables that keeps each table's Index equal to its position, marks tables deleted
 * or undeleted as they leave or join, and tells a parent cell when a nested table is added or
 * removed. The underlying NotificationCollection's CollectionChanged event is exposed directly.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Model {
	#region TableCollection
	public class TableCollection : IEnumerable<Table> {
		readonly CYMENEX.Utils.NotificationCollection<Table> tables;
		public TableCollection() {
			this.tables = new CYMENEX.Utils.NotificationCollection<Table>();
		}
		#region Properties
		public int Count { get { return tables.Count; } }
		public Table this[int index] { get { return tables[index]; } }
		/// <summary>
		/// First and Last return null on an empty collection instead of throwing.
		/// </summary>
		public Table First {
			get {
				if (Count > 0)
					return tables[0];
				return null;
			}
		}
		public Table Last {
			get {
				if (Count > 0)
					return tables[Count - 1];
				return null;
			}
		}
		#endregion
		#region Events
		public event CYMENEX.Utils.CollectionChangedEventHandler<Table> CollectionChanged {
			add { tables.CollectionChanged += value; }
			remove { tables.CollectionChanged -= value; }
		}
		#endregion
		public void Remove(int index) {
			// Shifts every later table's Index down by one before removal; removing index 1 of
			// four tables turns Indexes 2 and 3 into 1 and 2.
			for (int i = index + 1; i < Count; i++)
				tables[i].Index--;
			Table table = tables[index];
			table.IsDeleted = true;
			if (table.ParentCell != null)
				table.ParentCell.OnNestedTableRemoved();
			tables.RemoveAt(index);
		}
		public void RemoveLast() {
			Table table = tables[Count - 1];
			table.IsDeleted = true;
			if (table.ParentCell != null)
				table.ParentCell.OnNestedTableRemoved();
			tables.RemoveAt(Count - 1);
		}
		public void Add(Table item) {
			item.IsDeleted = false;
			if (item.ParentCell != null)
				item.ParentCell.OnNestedTableAdded();
			// A negative Index means append, and the table takes the current Count as its Index;
			// otherwise it is inserted at its own Index and every table after it moves up by one.
			if (item.Index < 0) {
				item.Index = this.Count;
				tables.Add(item);
			}
			else {
				tables.Insert(item.Index, item);
				for (int i = item.Index + 1; i < this.Count; i++)
					tables[i].Index++;
			}
		}
		public bool Contains(Table item) { return tables.Contains(item); }
		public void Clear() { tables.Clear(); }
		public int IndexOf(Table item) { return tables.IndexOf(item); }
		public void ForEach(Action<Table> action) { tables.ForEach(action); }
		#region IEnumerable<Table> Members
		public IEnumerator<Table> GetEnumerator() {
			return tables.GetEnumerator();
		}
		#endregion
		#region IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		#endregion
	}
	#endregion
}
