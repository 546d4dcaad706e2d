/*
 * Exposes a bound worksheet range as a data-binding list. `RangeDataSource` is the public wrapper:
 * most calls check that it has not been marked disposed and are then forwarded to an
 * `IRangeDataSource`. It starts with an `ActiveRangeDataSource` over the range and re-raises that
 * source's change events as its own. `Invalidate` swaps in an `EmptyRangeDataSource` and raises
 * Reset. `SetDisposed` detaches the source when the given range matches and makes later checked
 * calls throw. `ActiveRangeDataSource` turns list operations into row inserts, removals and sorts
 * on the range, and caches row objects until a structural change resets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.API.Native;
using CYMENEX.SyvoRia.API.Native.Implementation;
using CYMENEX.SyvoRia.Localization;
namespace CYMENEX.SyvoRia.Model {
	#region RangeDataSource
	public class RangeDataSource : IList<RangeDataRow>, ITypedList, IBindingList, ICancelAddNew, IDisposable {
		/// <summary>
		/// Subscribing here makes every change the inner source announces reach this wrapper's
		/// listeners.
		/// </summary>
		public RangeDataSource(BoundedRangeSender boundedRange, DataSourceEditingOptions editingOptions){
			this.dataSource=CreateActActiveRangeDataSource(boundedRange, editingOptions);
		}
		#region ITypedList Members
		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) {
			// `CheckValid` throws `ObjectDisposedException` once `SetDisposed` has detached the
			// source.
			CheckValid();
			return this.dataSource.GetItemProperties(listAccessors);
		}
		public string GetListName(PropertyDescriptor[] listAccessors) {
			CheckValid();
			return this.dataSource.GetListName(listAccessors);
		}
		#endregion
		#region IBindingList Members
		public bool AllowEdit { get { return this.dataSource.AllowEdit; } }
		public bool AllowNew { get { return this.dataSource.AllowNew; } }
		public bool AllowRemove { get { return this.dataSource.AllowRemove; } }
		public bool IsSorted { get { CheckValid(); return dataSource.IsSorted; } }
		public ListSortDirection SortDirection { get { CheckValid(); return dataSource.SortDirection; } }
		public PropertyDescriptor SortProperty { get { CheckValid(); return dataSource.SortProperty; } }
		public bool SupportsSorting { get { return this.dataSource.SupportsSorting; } }
		public bool SupportsChangeNotification { get { return this.dataSource.SupportsChangeNotification; } }
		public bool SupportsSearching { get { return false; } }
		/// <summary>
		/// Indexing is not supported, so adding and removing an index do nothing.
		/// </summary>
		public void AddIndex(PropertyDescriptor property) {
		}
		public object AddNew() {
			CheckValid();
			return this.dataSource.AddNew();
		}
		public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
			CheckValid();
			this.dataSource.ApplySort(property, direction);
		}
		public int Find(PropertyDescriptor property, object key) {
			// Searching is reported as unsupported, so binders are not expected to call this.
			throw new NotSupportedException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_SearchingInDataSourceRangeNotSupported));
		}
		public void RemoveIndex(PropertyDescriptor property) {
		}
		public void RemoveSort() {
			CheckValid();
			this.dataSource.RemoveSort();
		}
		/// <summary>
		/// Backing delegate for the explicit event, invoked by `RaiseListChanged`.
		/// </summary>
		ListChangedEventHandler onListChanged;
		public event ListChangedEventHandler ListChanged { add { this.onListChanged += value; } remove { this.onListChanged -= value; } }
		void RaiseListChanged(ListChangedEventArgs args) {
			if(this.onListChanged!=null)
				this.onListChanged(this, args);
		}
		/// <summary>
		/// Re-raises the inner source's events with this wrapper as the sender.
		/// </summary>
		void OnListChanged(object sender, ListChangedEventArgs args) {
			RaiseListChanged(args);
		}
		/// <summary>
		/// The inner source drops its row cache first, so listeners reading rows during the event
		/// see current data.
		/// </summary>
		internal void OnDataChanged(ListChangedEventArgs args){
			this.dataSource.OnDataChanged(args);
			RaiseListChanged(args);
		}
		#endregion
		/// <summary>
		/// Holds an `ActiveRangeDataSource` at first. After `Invalidate` it holds an
		/// `EmptyRangeDataSource`, and after `SetDisposed` it is null.
		/// </summary>
		IRangeDataSource dataSource;
		#region IList Members
		public RangeDataRow this[int index] { get { CheckValid(); return this.dataSource[index]; } set { throw new NotSupportedException(); } }
		public int IndexOf(RangeDataRow item) { 
			CheckValid();
			// Null is filtered here because `ActiveRangeDataSource.IndexOf` reads the item's Index
			// directly.
			if(item == null)
				return -1;
			return this.dataSource.IndexOf(item);
		}
		public void Insert(int index, RangeDataRow item) {
			CheckValid();
			this.dataSource.Insert(index, item);
		}
		public void RemoveAt(int index) {
			CheckValid();
			this.dataSource.RemoveAt(index);
		}
		#endregion
		#region ICollection Members
		public int Count { get { CheckValid(); return this.dataSource.Count; } }
		public bool IsReadOnly { get { return this.dataSource.IsReadOnly; } }
		/// <summary>
		/// A null item asks the active source to append a new blank row; a non-null item is refused
		/// by it.
		/// </summary>
		public void Add(RangeDataRow item) {
			CheckValid();
			this.dataSource.Add(item);
		}
		public void Clear() {
			throw new NotSupportedException();
		}
		public bool Contains(RangeDataRow item) { 
			return IndexOf(item) != -1;
		}
		public void CopyTo(RangeDataRow[] array, int arrayIndex) {
			CheckDestinationArray(array, arrayIndex);
			IEnumerator<RangeDataRow> iterator = GetEnumerator();
			while (iterator.MoveNext())
				array[arrayIndex++] = iterator.Current;
		}
		void CheckDestinationArray(Array array, int arrayIndex) {
			if (array == null)
				throw new ArgumentNullException("array");
			if (array.Rank != 1)
				throw new ArgumentException("A multidimensional array is not supported");
			if (array.GetLowerBound(0) != 0)
				throw new ArgumentException("An array with a non-zero lower bond is not supported");
			if (arrayIndex < 0 || arrayIndex > array.Length)
				throw new ArgumentOutOfRangeException("arrayIndex");
			// Example: with Count 5, array length 6 and arrayIndex 2, only 4 slots remain, so this
			// throws.
			if(array.Length - arrayIndex < this.Count)
			  throw new ArgumentOutOfRangeException("arrayIndex");
		}
		public bool Remove(RangeDataRow item) {
			// Returns false for null or unknown rows. `RemoveAt` still throws when the source
			// forbids removal.
			int index = IndexOf(item);
			if (index == -1)
				return false;
			RemoveAt(index);
			return true;
		}
		#endregion
		#region IEnumerable<RangeDataRow> Members
		public IEnumerator<RangeDataRow> GetEnumerator() {
			CheckValid();
			return this.dataSource.GetEnumerator();
		}
		#endregion
		#region IEnumerable Members
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		#endregion
		#region IList Members
		/// <summary>
		/// The list is fixed-size only when neither adding nor removing rows is allowed.
		/// </summary>
		public bool IsFixedSize { get { return !AllowNew && !AllowRemove; } }
		public int Add(object value) {
			// Any value that is not a `RangeDataRow` becomes null, which the active source treats
			// as "append a new row". The returned index assumes the row went to the end, as
			// `AddNew` inserts at Count.
			Add(value as RangeDataRow);
			return Count - 1;
		}
		public bool Contains(object value) {
			return IndexOf(value) != -1;
		}
		public int IndexOf(object value) {
			return IndexOf(value as RangeDataRow);
		}
		public void Insert(int index, object value) {
			Insert(index, value as RangeDataRow);
		}
		public void Remove(object value) {
			Remove(value as RangeDataRow);
		}
		object IList.this[int index] { get { return this[index]; } set { throw new NotSupportedException(); } }
		#endregion
		#region ICollection Members
		public bool IsSynchronized { get { return false; } }
		/// <summary>
		/// The wrapper itself is the sync object; the collection is not synchronized.
		/// </summary>
		public object SyncRoot { get { return this; } }
		public void CopyTo(Array array, int index) {
			CheckDestinationArray(array, index);
			// A `RangeDataRow[]` is filled directly; other arrays must be object arrays.
			RangeDataRow[] pseudoTypedArray = array as RangeDataRow[];
			if (pseudoTypedArray != null) {
				IEnumerator<RangeDataRow> iterator = GetEnumerator();
				while (iterator.MoveNext())
					pseudoTypedArray[index++] = iterator.Current;
				return;
			}
			object[] objectArray = array as object[];
			if (objectArray == null)
				throw new ArgumentException("Invalid array type");
			// Array covariance lets a string[] pass as object[]. Storing a row into it then throws
			// `ArrayTypeMismatchException`, which is reported as `ArgumentException`.
			try {
				IEnumerator<RangeDataRow> iterator = GetEnumerator();
				while (iterator.MoveNext())
					objectArray[index++] = iterator.Current;
				return;
			}
			catch (ArrayTypeMismatchException) {
				throw new ArgumentException("Invalid array type");
			}
			}
		#endregion
		#region ICancelAddNew Members
		public void CancelNew(int itemIndex) {
			CheckValid();
			this.dataSource.CancelNew(itemIndex);
		}
		public void EndNew(int itemIndex) {
			CheckValid();
			this.dataSource.EndNew(itemIndex);
		}
		#endregion
		#region IDisposable Members
		/// <summary>
		/// Marks nothing itself; it only tells the workbook's internal API that this source is
		/// done, for the active source's sheet. The disposed state comes from `SetDisposed`.
		/// </summary>
		public void Dispose() {
			if(this.disposed)
			  return;
			ActiveRangeDataSource source = this.dataSource as ActiveRangeDataSource;
			if(source!=null) {
				Worksheet localSheet=source.BoundedRange.Worksheet;
				localSheet.Workbook.InternalAPI.OnRangeDataSourceDisposed(localSheet, this);
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// The subscription is removed again in `SetDisposed` and `Invalidate` when the source is
		/// replaced.
		/// </summary>
		ActiveRangeDataSource CreateActActiveRangeDataSource(BoundedRangeSender boundedRange, DataSourceEditingOptions editingOptions) {
			ActiveRangeDataSource result=new ActiveRangeDataSource(boundedRange, editingOptions);
			result.ListChanged+=OnListChanged;
			return result;
		}
		bool disposed=false;
		void CheckValid(){
			if(this.disposed)
			  throw new ObjectDisposedException("RangeDataSource");
	}
		#endregion
		#region Signals
		public void SetSortingProperties(PropertyDescriptor property, ListSortDirection direction){
			this.dataSource.SetSortingProperties(property, direction);
		}
		public void ChangeBoundedRange(BoundedRangeSender newBoundedRange) {
			this.dataSource.ChangeBoundedRange(newBoundedRange);
		}
		/// <summary>
		/// Acts only when the given range is the one the active source is bound to. It
		/// unsubscribes, drops the source and flags the wrapper as disposed.
		/// </summary>
		public void SetDisposed(IBoundedRange boundedRange) {
			ActiveRangeDataSource source = this.dataSource as ActiveRangeDataSource;
			if(source!=null&&source.CheckDispose(boundedRange)){
				source.ListChanged-=OnListChanged;
				this.dataSource=null;
				this.disposed=true;
			}
		}
		/// <summary>
		/// Runs once: after the swap the source is no longer active, so a second call does nothing.
		/// Reset tells binders to reload, and they now see zero rows.
		/// </summary>
		public void Invalidate() {
			ActiveRangeDataSource source = this.dataSource as ActiveRangeDataSource;
			if(source!=null){
				source.ListChanged-=OnListChanged;
				this.dataSource=new EmptyRangeDataSource();
				RaiseListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
			}
		}
		#endregion
	}
	#endregion
	#region ActiveRangeDataSource
	/// <summary>
	/// Backs the list with a live bound range. Counts and rows come from the range on demand, edits
	/// go through `TryInsertRow` and `TryRemoveRowAt`, and sort state is recorded locally. Every
	/// structural change passes through `OnListChanged`, which clears the row cache before
	/// notifying.
	/// </summary>
	public class ActiveRangeDataSource : IRangeDataSource, ITypedList, IEnumerable<RangeDataRow>, ICancelAddNew {
		#region Fields
		BoundedRangeSender boundedRange;
		readonly DataSourceEditingOptions editingOptions;
		/// <summary>
		/// Index of a row added by `AddNew` or `Insert` but not yet committed or cancelled; -1
		/// means none is pending.
		/// </summary>
		int addNewRowIndex = -1;
		/// <summary>
		/// Lazily filled, sized to Count when first used, and discarded on any structural change.
		/// </summary>
		RangeDataRow[] cachedRows;
		/// <summary>
		/// Turned off after the range refuses an insert, which disables `AllowNew` regardless of
		/// the editing options.
		/// </summary>
		bool allowNewValue = true;
		bool isSorted;
		ListSortDirection sortDirection;
		PropertyDescriptor sortProperty;
		#endregion
		public ActiveRangeDataSource(BoundedRangeSender boundedRange, DataSourceEditingOptions editingOptions){
			this.boundedRange=boundedRange;
			this.editingOptions=editingOptions;
			ResetSorting();
		}
		internal BoundedRangeSender BoundedRange { get { return boundedRange; } }
		#region ITypedList Members
		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) {
			return this.boundedRange.PropertyDescriptorCollection;
		}
		public string GetListName(PropertyDescriptor[] listAccessors) {
			// The list name is the constant "Table1" whatever accessors are passed.
			return "Table1";
		}
		#endregion
		#region IRangeDataSource Members
		public bool AllowEdit { get { return (this.editingOptions&DataSourceEditingOptions.AllowEdit)!=0; } }
		public bool AllowNew { get { return GetAllowNew();  } }
		public bool AllowRemove { get { return (this.editingOptions&DataSourceEditingOptions.AllowRemove)!=0;; } }
		bool GetAllowNew() {
			// New rows need both the `AllowNew` option and no earlier refused insert.
			return ((this.editingOptions & DataSourceEditingOptions.AllowNew) != 0 && this.allowNewValue);
		}
		public bool IsSorted {
			get {
				// The sort getters throw instead of returning defaults when the `AllowSort` option
				// is absent.
				if (!SupportsSorting)
					throw new NotSupportedException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_SortingInDataSourceRangeNotSupported));
				return isSorted;
			}
		}
		public ListSortDirection SortDirection
		{
			get
			{
				if (!SupportsSorting)
					throw new NotSupportedException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_SortingInDataSourceRangeNotSupported));
				return sortDirection;
			}
		}
		public PropertyDescriptor SortProperty {
			get {
				if (!SupportsSorting)
					throw new NotSupportedException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_SortingInDataSourceRangeNotSupported));
				return sortProperty;
			} 
		}
		public bool SupportsSorting { get { return (this.editingOptions & DataSourceEditingOptions.AllowSort) != 0; } }
		public bool SupportsChangeNotification { get { return true; } }
		public object AddNew() {
			if(!AllowNew)
				throw new NotSupportedException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_UnableToInsertRowsIntoBindingRangeAPI));
			// Appends at the current end; returns null if the range refuses the insert.
			return InsertRowCore(Count);
		}
		public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
			if (!this.SupportsSorting)
				throw new NotSupportedException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_SortingInDataSourceRangeNotSupported));
			// Sorts the range cells, records the state, then raises Reset so cached rows are
			// dropped and binders reload.
			this.boundedRange.Sort(property, direction == ListSortDirection.Ascending);
			SetSortingProperties(property, direction);
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}
		public void RemoveSort() {
			// Only checks support; the range order and the recorded sort state are left as they
			// are.
			if(!this.SupportsSorting)
			throw new NotSupportedException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_SortingInDataSourceRangeNotSupported));
		}
		#endregion
		#region ListChanged
		ListChangedEventHandler onListChanged;
		public event ListChangedEventHandler ListChanged { add { this.onListChanged += value; } remove { this.onListChanged -= value; } }
		public void RaiseListChanged(ListChangedEventArgs args) {
			if(this.onListChanged!=null)
				this.onListChanged(this, args);
		}
		void OnListChanged(ListChangedEventArgs args) {
			// The cache is cleared before notifying, so handlers that read rows rebuild them from
			// the range.
			ResetCachedRows();
			RaiseListChanged(args);
		}
		#endregion
		#region IList<RangeDataRow> Members
		public RangeDataRow this[int index] { get { return GetRow(index); } }
		public int IndexOf(RangeDataRow item) { 
			// Trusts the row's own Index without checking that it belongs to this range.
			return item.Index;
		}
		public void Insert(int index, RangeDataRow item) {
			if (!AllowNew)
				throw new NotSupportedException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_UnableToInsertRowsIntoBindingRangeAPI));
			// Only a null item is accepted; it means "create a blank row at index".
			if (item == null)
				InsertRowCore(index);
			else
				throw new NotSupportedException();
		}
		public void RemoveAt(int index) {
			if (!AllowRemove)
				throw new NotSupportedException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_UnableToRemoveRowsFromBindingRangeAPI));
			RemoveAtCore(index);
		}
		#endregion
		#region ICollection<RangeDataRow> Members
		/// <summary>
		/// Read from the range on every call, so it reflects edits made outside this list.
		/// </summary>
		public int Count { get { return (int)boundedRange.GetRowCount(); } }
		public bool IsReadOnly { get { return false; } }
		public void Add(RangeDataRow item) {
			if (!AllowNew)
				throw new NotSupportedException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_UnableToInsertRowsIntoBindingRangeAPI));
			if (item == null)
				AddNew();
			else
				throw new NotSupportedException();
		}
		#endregion
		#region IEnumerable<RangeDataRow> Members
		public IEnumerator<RangeDataRow> GetEnumerator() {
			// Count is re-read on each step, so rows inserted or removed mid-enumeration change
			// the loop bound.
			for (int i = 0; i < Count; i++)
				yield return GetRow(i);
		}
		#endregion
		#region IEnumerable Members
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		#endregion
		#region ICancelAddNew Members
		public void CancelNew(int itemIndex) {
			// Only the pending row can be cancelled. After `AddNew` with Count 4 the pending index
			// is 4, so `CancelNew(4)` removes row 4 and `CancelNew(3)` is ignored.
			if (this.addNewRowIndex >= 0 && this.addNewRowIndex == itemIndex) {
				this.addNewRowIndex = -1;
				RemoveAtCore(itemIndex);
			}
		}
		public void EndNew(int itemIndex) {
			if (this.addNewRowIndex >= 0 && this.addNewRowIndex == itemIndex) {
				this.addNewRowIndex = -1;
				// Raised directly rather than through `OnListChanged`, so committing keeps the
				// cached rows.
				RaiseListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, itemIndex));
			}
		}
		#endregion
		#region Methods
		RangeDataRow InsertRowCore(int index) {
			try {
				if (!boundedRange.TryInsertRow(index)) {
					// A refused insert disables adding from now on and raises Reset so binders
					// re-read `AllowNew`.
					SetAllowNewValue(false);
					return null;
				}
				addNewRowIndex = index;
				// Any insert clears the recorded sort, because the new row's position breaks the
				// sorted order.
				ResetSorting();
				// The ItemAdded event is raised here; EndNew raises ItemChanged for the same index
				// once the new row is committed.
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
				return GetRow(index);
			}
			finally {
			}
		}
		void RemoveAtCore(int index) {
			try {
				// A refused removal is silent: no exception and no event.
				if (!boundedRange.TryRemoveRowAt(index))
				{
					return;
				}
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
			}
			finally {
			}
		}
		void SetAllowNewValue(bool value) {
			this.allowNewValue = value;
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}
		void ResetSorting(){
			this.isSorted=false;
			this.sortDirection=ListSortDirection.Ascending;
			this.sortProperty=null;
		}
		RangeDataRow GetRow(int index) {
			// The array is sized to the row count at first access. For Count 3, `GetRow(1)`
			// prepares row 1 once and later calls reuse it until the cache is reset.
			if (cachedRows == null)
				cachedRows = new RangeDataRow[this.Count];
			RangeDataRow result = cachedRows[index];
			if (result == null) {
				result = boundedRange.PrepareRowByIndex(index);
				cachedRows[index] = result;
			}
			return result;
		}
		void ResetCachedRows() {
			cachedRows = null;
		}
		#endregion
		#region Signals
		/// <summary>
		/// Records sort state without sorting; `ApplySort` does the actual sort before calling
		/// this.
		/// </summary>
		public void SetSortingProperties(PropertyDescriptor property, ListSortDirection direction){
			this.isSorted=true;
			this.sortDirection=direction;
			this.sortProperty=property;
		}
		public void ChangeBoundedRange(BoundedRangeSender newBoundedRange) {
			// Only swaps the range reference; cached rows and sort state stay until the next
			// reset.
			this.boundedRange = newBoundedRange;;
		}
		#region OnDataChanged
		public void OnDataChanged(ListChangedEventArgs args) {
			// Cached rows are kept for ItemChanged and dropped for every other change type.
			if(args.ListChangedType != ListChangedType.ItemChanged )
			  ResetCachedRows();
		}
		#endregion
		public bool CheckDispose(IBoundedRange boundedRange) {
			// Matches by reference, so only the exact bound range instance detaches the source.
			return this.boundedRange==boundedRange;
		}
		#endregion
	}
	#endregion
	#region EmptyRangeDataSource
	public class EmptyRangeDataSource : IRangeDataSource, ITypedList, IEnumerable<RangeDataRow>, ICancelAddNew {
		#region ITypedList Members
		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) {
			// Returns no property descriptors at all, not an empty collection.
			return null;
		}
		public string GetListName(PropertyDescriptor[] listAccessors) {
			return "";
		}
		#endregion
		#region IRangeDataSource Members
		public bool AllowEdit { get { return false; } }
		public bool AllowNew { get { return false; } }
		public bool AllowRemove { get { return false; } }
		public bool IsSorted { get { return false; } }
		public ListSortDirection SortDirection { get { return ListSortDirection.Ascending; } }
		public PropertyDescriptor SortProperty { get { return null;} }
		public bool SupportsSorting { get { return false; } }
		public bool SupportsChangeNotification { get { return false; } }
		public object AddNew() {
			return null;
		}
		public void ApplySort(PropertyDescriptor property, ListSortDirection direction) {
		}
		public void RemoveSort() {
		}
		#endregion
		#region IList<RangeDataRow> Members
		public RangeDataRow this[int index] { get { return null; } }
		public int IndexOf(RangeDataRow item) {
			return -1;
		}
		public void Insert(int index, RangeDataRow item) {
		}
		public void RemoveAt(int index) {
		}
		#endregion
		#region ICollection<RangeDataRow> Members
		public int Count { get { return 0; } }
		public bool IsReadOnly { get { return true; } }
		public void Add(RangeDataRow item) { }
		#endregion
		#region IEnumerable<RangeDataRow> Members
		public IEnumerator<RangeDataRow> GetEnumerator() {
			yield break;
		}
		#endregion
		#region IEnumerable Members
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		#endregion
		#region ICancelAddNew Members
		public void CancelNew(int itemIndex) {
		}
		public void EndNew(int itemIndex) {
		}
		#endregion
		#region Signals
		public void SetSortingProperties(PropertyDescriptor property, ListSortDirection direction){
		}
		public void ChangeBoundedRange(BoundedRangeSender newBoundedRange) {
		}
		#region OnDataChanged
		public void OnDataChanged(ListChangedEventArgs args) {
		}
		#endregion
		#endregion
	}
	#endregion
}
