/*
 * Stores combo box items in a list that can optionally be kept sorted, and caches each item's
 * position in a dictionary for fast lookups. Every add, insert, set and remove goes through the
 * CollectionBase hooks. Those hooks either re-sort the list or patch the position cache, then
 * raise CollectionChanged. BeginUpdate and EndUpdate nest through a counter, and while it is
 * nonzero, sorting and events are held back. The final EndUpdate sorts once and raises a single
 * Refresh.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel.Design;
using CYMENEX.Data;
using CYMENEX.XtraEditors.Controls.Internal;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.Controls {
	#region ComboBoxItemCollection
	[ListBindable(false)]
    public class ComboBoxItemCollection: CollectionBase {
        /// <summary>
        /// Nesting depth of BeginUpdate calls. Zero means sorting and change events run
        /// immediately.
        /// </summary>
        int lockUpdate = 0;
		bool sorted = false;
		/// <summary>
		/// Maps each item to its cached position. Entries are added lazily by IndexOf and cleared
		/// whenever positions may have shifted.
		/// </summary>
		protected Dictionary<object, int> indexes;
		RepositoryItemComboBox properties;
		FormatInfo formatInfo;
		public ComboBoxItemCollection(RepositoryItemComboBox properties) : this(properties, null) {
		}
		readonly System.ComponentModel.CollectionChangeEventArgs RefreshArgs = new System.ComponentModel.CollectionChangeEventArgs(CollectionChangeAction.Refresh, null);
		readonly System.ComponentModel.CollectionChangeEventArgs AddArgs = new System.ComponentModel.CollectionChangeEventArgs(CollectionChangeAction.Add, null);
		readonly System.ComponentModel.CollectionChangeEventArgs RemoveArgs = new System.ComponentModel.CollectionChangeEventArgs(CollectionChangeAction.Remove, null);
		readonly System.ComponentModel.CollectionChangeEventArgs UpdateArgs = new System.ComponentModel.CollectionChangeEventArgs(CollectionChangeAction.Refresh, null);
		public ComboBoxItemCollection(RepositoryItemComboBox properties, FormatInfo info) {
			this.properties = properties;
			this.indexes = new Dictionary<object, int>();
			this.lockUpdate = 0;
			UpdateFormatInfo(info);
		}
		internal void UpdateFormatInfo(FormatInfo info) {
			this.formatInfo = info;
		}
        protected internal virtual bool Sorted { 
			get { return sorted; } 
			set { 
				if(Sorted == value) return;
				sorted = value;
				DoSort();
			} 
		}
        /// <summary>
        /// Clears the position cache before sorting, since sorting moves items. A comparer
        /// exception is swallowed, leaving the unsorted order and an empty cache.
        /// </summary>
        protected virtual void DoSort() { 
			if(IsLockUpdate) return;
			indexes.Clear();
			if(!Sorted) return;
			try {
				InnerList.Sort(CreateComparer()); 
			}
            catch {
			}
		}
		protected virtual System.Collections.IComparer CreateComparer() { 
			return ValueComparer.Default;
		}
        protected virtual RepositoryItemComboBox Properties { get { return this.properties; } }
		/// <summary>
		/// Runs inside an update block so the copy is sorted once and raises one event at the end,
		/// instead of one per item.
		/// </summary>
		public virtual void Assign(ComboBoxItemCollection collection) { 
			if(collection == null) return;
			BeginUpdate();
			try {
				Clear();
				for(int i = 0; i < collection.Count; i ++) 
					Add(CloneItem(collection[i]));
				Sorted = collection.Sorted;
			}
			finally {
				EndUpdate();
			}
		}
		public virtual string GetItemDescription(object item) { 
			// Null and DBNull both show as empty text. Without format info, the item's default
			// string form is used.
			if(item == null || item == System.DBNull.Value) return string.Empty;
			return formatInfo == null ? string.Format("{0}", item) : formatInfo.GetDisplayText(item);
		}
		[System.ComponentModel.DescriptionAttribute("Gets or sets an item at the specified position.")]
        public object this[int index] {
			get { 
				return List[index];
			}
			set {
				// ComboBoxItem wrappers are unwrapped to their Value. A value rejected by
				// CanAddItem is silently ignored.
				object val = ExtractItem(value);
				if(!CanAddItem(val)) return;
				List[index] = val;
			}
		}
		protected virtual object CloneItem(object item) { return item; }
		protected virtual object ExtractItem(object item) { if(item is ComboBoxItem) return ((ComboBoxItem)item).Value; return item;	}
		public virtual void BeginUpdate() { 
			lockUpdate ++;
		}
		public virtual void EndUpdate() { 
			// Only the outermost EndUpdate sorts and notifies. Inner calls just decrement the
			// counter.
			if(--lockUpdate == 0) {
				DoSort();
				RaiseCollectionChanged(UpdateArgs);
			}
		}
		/// <summary>
		/// Releases one level of locking without the sort and event that EndUpdate performs.
		/// </summary>
		internal void CancelUpdate() {
			lockUpdate--;
		}
		public virtual int Add(object item) { 
			item = ExtractItem(item);
			// Returns -1 for rejected items. When sorted and not locked, the list is re-sorted and
			// the item's new position is returned instead of the append position.
			if(!CanAddItem(item)) return -1;
			int res = List.Add(item);
			if(Sorted && !IsLockUpdate) {
				DoSort();
				res = IndexOf(item);
			}
			return res;
		}
		public virtual void AddRange(System.Collections.ICollection collection) {
			BeginUpdate();
			try {
				EnsureCapacity(collection.Count);
				foreach(object item in collection) { 
					Add(item);
				}
			}
			finally {
				EndUpdate();
			}
		}
		public virtual void AddRange(object[] items) {
			BeginUpdate();
			try {
				EnsureCapacity(items.Length);
				foreach(object item in items) { 
					Add(item);
				}
			}
			finally {
				EndUpdate();
			}
		}
		/// <summary>
		/// Grows capacity once for a bulk add. For example, with 10 items and 5 more, a capacity
		/// below 15 becomes 16.
		/// </summary>
		private void EnsureCapacity(int delta) {
			int requiredCapacity = this.InnerList.Count + delta;
			if(this.InnerList.Capacity < requiredCapacity)  {
				this.InnerList.Capacity = requiredCapacity+1;
			}
		}
		public virtual void Remove(object item) {
			if(Contains(item)) {
				List.Remove(item);
			}
		}
		public virtual void Insert(int index, object item) {
			item = ExtractItem(item);
			if(!CanAddItem(item)) return;
			List.Insert(index, item);
		}
		public virtual int IndexOf(object item) {
			if(item == null) return -1;
			int res;
			// A cache miss falls back to a linear search and caches a found position. With
			// duplicates, the first occurrence is cached.
			if(!indexes.TryGetValue(item, out res)) {
				res = InnerList.IndexOf(item);
				if(res > -1) indexes[item] = res;
			}
			return res;
		}
		public virtual bool Contains(object item) { return IndexOf(item) != -1; }
		protected virtual bool CanAddItem(object item) { return true; }
		protected override void OnSetComplete(int index, object oldValue, object newValue) {
			if(Sorted) {
				DoSort(); 
			}
			else {
				// Unsorted replacement keeps other positions valid, so only the old and new
				// entries are updated.
				if(oldValue != null) indexes.Remove(oldValue);
				if(newValue != null) indexes[newValue] = index;
			}
			OnRefresh(newValue);
		}
		protected void OnRefresh(object value) {
			if(!IsLockUpdate) RaiseCollectionChanged(RefreshArgs.WithElement(value));
		}
		protected override void OnInsertComplete(int index, object item) {
			if(Sorted) {
				DoSort();
			}
			else {
				// Inserting before the end shifts later items, so the whole cache is dropped. An
				// append only records the new last index, so after the third item, Count minus one
				// is 2.
				if(index != Count - 1) indexes.Clear();
				else {
					if(item != null)  indexes[item] = Count - 1;
				}
			}
			if(!IsLockUpdate) RaiseCollectionChanged(AddArgs.WithElement(item));
		}
		protected override void OnRemoveComplete(int index, object item) { 
			if(Sorted) { 
				DoSort();
			}
			else {
				// After removal, Count has shrunk, so index equal to Count means the last item was
				// removed and no other positions moved.
				if(index != Count) indexes.Clear();
				else {
					if(item != null) indexes.Remove(item);
				}
			}
			if(!IsLockUpdate) RaiseCollectionChanged(RemoveArgs.WithElement(item));
		}
		protected override void OnClearComplete() { 
			indexes.Clear();
			if(!IsLockUpdate) RaiseCollectionChanged(UpdateArgs);
		}
		/// <summary>
		/// Any nonzero counter counts as locked.
		/// </summary>
		protected bool IsLockUpdate { get { return lockUpdate != 0; } }
		protected virtual void RaiseCollectionChanged(System.ComponentModel.CollectionChangeEventArgs e) {
			if(this.CollectionChanged != null) CollectionChanged(this, e);
		}
		public event System.ComponentModel.CollectionChangeEventHandler CollectionChanged;
	}
	#endregion ComboBoxItemCollection
}
