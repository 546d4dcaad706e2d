/*
 * An ordered list of lookup columns that sets each column's Owner to itself while the column is a
 * member and clears it on removal. Adds, removes, clears and column edits raise CollectionChanged.
 * BeginUpdate and EndUpdate nest a counter: while it is above zero every notification is dropped,
 * and the outermost EndUpdate raises a single Refresh in their place. Assign and AddRange batch
 * their work this way. The list also maps positions among visible columns only, moves a check box
 * selector column to the front, and acts as its own column comparer.
 */
namespace CYMENEX.XtraEditors.Controls {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	[ListBindable(false), Editor("CYMENEX.XtraEditors.Design.LookUpColumnInfoCollectionEditor, CYMENEX.XtraEditors.Design, Culture=neutral", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
	public class LookUpColumnInfoCollection : CollectionBase, IEnumerable<LookUpColumnInfo>, IEqualityComparer<LookUpColumnInfo> {
		public LookUpColumnInfoCollection() : this(null) { }
		public LookUpColumnInfoCollection(object owner) {
			this.owner = owner;
			this.lockUpdate = 0;
		}
		public event CollectionChangeEventHandler CollectionChanged;
		object owner;
		int lockUpdate;
		[Description("Gets a column by its field name.")]
		public LookUpColumnInfo this[int index] { get { return base.List[index] as LookUpColumnInfo; } }
		[Description("Gets a column by its field name.")]
		public LookUpColumnInfo this[string fieldName] {
			get {
				// A linear scan that returns the first column with the field name, so with
				// duplicate names the earlier one wins; null when none matches.
				for(int i = 0; i < Count; i++)
					if(this[i].FieldName == fieldName) return this[i];
				return null;
			}
		}
		protected virtual void BeginUpdate() {
			lockUpdate++;
		}
		protected virtual void EndUpdate() {
			// Pre-decrement: only the call that brings the counter back to zero raises the
			// Refresh, so nested batches produce one notification.
			if(--lockUpdate == 0) OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}
		/// <summary>
		/// Each source column is copied into a fresh column from CreateColumn rather than shared,
		/// because Add makes this collection the column's owner. A null source leaves the list
		/// cleared. The finally block still ends the update, giving one Refresh.
		/// </summary>
		public virtual void Assign(LookUpColumnInfoCollection columns) {
			BeginUpdate();
			try {
				Clear();
				if(columns == null) return;
				for(int i = 0; i < columns.Count; i++) {
					LookUpColumnInfo cs = columns[i];
					LookUpColumnInfo c = CreateColumn();
					c.Assign(cs);
					Add(c);
				}
			}
			finally {
				EndUpdate();
			}
		}
		public bool Equal(LookUpColumnInfoCollection columns) {
			if(columns == null) return false;
			if(columns.Count != Count) return false;
			// The count check is a shortcut. SequenceEqual uses this collection as the comparer,
			// so columns are matched pairwise in order by their Equal method.
			return this.SequenceEqual(columns, this);
		}
		public virtual void AddRange(LookUpColumnInfo[] columns) {
			BeginUpdate();
			try {
				foreach(LookUpColumnInfo column in columns)
					Add(column);
			}
			finally {
				EndUpdate();
			}
		}
		public virtual int Add(LookUpColumnInfo column) { return base.List.Add(column); }
		public virtual void Insert(int index, LookUpColumnInfo column) { base.List.Insert(index, column); }
		public int IndexOf(LookUpColumnInfo column) { return base.List.IndexOf(column); }
		/// <summary>
		/// Counts only visible columns. With visibility [true, false, true] and index 1, the
		/// counter goes 0, stays 0, then reaches 1 at the third column, which is returned. Null is
		/// returned when there are too few visible columns.
		/// </summary>
		public LookUpColumnInfo GetVisibleColumn(int index) {
			int visibleIndex = -1;
			foreach(LookUpColumnInfo column in this) {
				if(column.Visible) visibleIndex++;
				if(visibleIndex == index) return column;
			}
			return null;
		}
		[Description("Gets the number of visible lookup columns.")]
		public int VisibleCount {
			get {
				int res = 0;
				foreach(LookUpColumnInfo column in this) {
					if(column.Visible) res++;
				}
				return res;
			}
		}
		/// <summary>
		/// Returns -1 for null or hidden columns and for columns not in this collection; otherwise
		/// the same counting as GetVisibleColumn.
		/// </summary>
		public int VisibleIndexOf(LookUpColumnInfo column) {
			if(column == null || !column.Visible) return -1;
			int visibleIndex = -1;
			foreach(LookUpColumnInfo col in this) {
				if(col.Visible) visibleIndex++;
				if(col == column) return visibleIndex;
			}
			return -1;
		}
		public void Remove(LookUpColumnInfo column) { base.List.Remove(column); }
		public virtual LookUpColumnInfo CreateColumn() { return new LookUpColumnInfo(); }
		public virtual LookUpColumnInfo CreateCheckBoxColumn(string checkMember) { return new LookUpColumnInfo(checkMember, string.Empty); }
		/// <summary>
		/// Ownership is set before the Add notification, so handlers already see the column
		/// attached; inside a batch the notification is dropped.
		/// </summary>
		protected override void OnInsertComplete(int index, object item) {
			SetOwner(item, true);
			OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, item));
		}
		protected override void OnRemoveComplete(int index, object item) {
			SetOwner(item, false);
			OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, item));
		}
		/// <summary>
		/// Runs before the inner list is emptied, so owners are released while the items are still
		/// reachable. A clear raises no per-item Remove, only the Refresh from OnClearComplete.
		/// </summary>
		protected override void OnClear() {
			for(int n = 0; n < Count; n++)
				SetOwner(InnerList[n], false);
		}
		protected override void OnClearComplete() {
			OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}
		/// <summary>
		/// The cast throws InvalidCastException for any item that is not a LookUpColumnInfo.
		/// </summary>
		void SetOwner(object item, bool me) {
			((LookUpColumnInfo)item).Owner = me ? this : null;
		}
		/// <summary>
		/// A single column's edit is reported as a Refresh that carries that column as the element.
		/// </summary>
		protected internal virtual void OnItemChanged(LookUpColumnInfo column) {
			OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, column));
		}
		protected virtual void OnCollectionChanged(CollectionChangeEventArgs e) {
			if(lockUpdate != 0) return;
			if(CollectionChanged != null) CollectionChanged(this, e);
		}
		internal object GetOwnerControl() {
			return owner;
		}
		/// <summary>
		/// Same first-match rule as the field-name indexer.
		/// </summary>
		protected internal LookUpColumnInfo FindCheckBoxSelectorColumn(string checkBoxSelectorMember) {
			for(int i = 0; i < Count; i++) {
				var col = (LookUpColumnInfo)List[i];
				if(col.FieldName == checkBoxSelectorMember)
					return col;
			}
			return null;
		}
		/// <summary>
		/// The matching column is marked as a check box column and moved to index 0. The Remove and
		/// Insert run inside an update, so the owner is dropped and restored and one Refresh
		/// replaces the Remove and Add pair. A column already first is not moved and raises
		/// nothing. Null is returned when no field name matches.
		/// </summary>
		protected internal LookUpColumnInfo EnsureCheckBoxSelectorColumn(string checkBoxSelectorMember) {
			LookUpColumnInfo checkBoxSelectorColumn = null;
			int index = 0;
			for(; index < Count; index++) {
				var col = (LookUpColumnInfo)List[index];
				if(col.FieldName == checkBoxSelectorMember) {
					checkBoxSelectorColumn = col;
					break;
				}
			}
			if(checkBoxSelectorColumn != null) {
				checkBoxSelectorColumn.MarkAsCheckboxColumn();
				if(index > 0) {
					BeginUpdate();
					List.Remove(checkBoxSelectorColumn);
					List.Insert(0, checkBoxSelectorColumn);
					EndUpdate();
				}
			}
			return checkBoxSelectorColumn;
		}
		IEnumerator<LookUpColumnInfo> IEnumerable<LookUpColumnInfo>.GetEnumerator() {
			// Enumerates the inner list directly, in stored order.
			foreach(LookUpColumnInfo col in InnerList) yield return col;
		}
		bool IEqualityComparer<LookUpColumnInfo>.Equals(LookUpColumnInfo x, LookUpColumnInfo y) {
			// Identical references, including two nulls, are equal; a null x with a non-null y is
			// not.
			return x == y || (x != null && x.Equal(y));
		}
		int IEqualityComparer<LookUpColumnInfo>.GetHashCode(LookUpColumnInfo x) {
			// A null column hashes to 0, consistent with nulls comparing equal.
			return x != null ? x.GetHash() : 0;
		}
	}
}
