/*
 * Wraps a ShiftableCollection so that edits can go through the document's undo history. In normal
 * history mode, SetItem, ClearItem, ShiftDown and ShiftUp build a history item, add it to
 * documentModel.History and then execute it. The item's redo and undo call back into the Core and
 * FromHistory methods, which touch the inner collection directly. Outside normal history mode the
 * same calls apply at once. Reads, enumerators and range copies go straight to the inner
 * collection, and subclasses can hook AfterSetItem, BeforeClearItem and item serialization.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using CYMENEX.Office.History;
using CYMENEX.Drawing.Internal;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Utils {
	using CYMENEX.Utils.Collection;
	using CYMENEX.SyvoRia.Model;
	#region UndoableShiftableCollection
	public class UndoableShiftableCollection<T> : IShiftableCollection<T>, IShiftableCollectionHistoryRouter<T> where T : IIndexedObject {
		#region Fields
		readonly DocumentModel documentModel;
		readonly ShiftableCollection<T> innerCollection;
		#endregion
		public UndoableShiftableCollection(DocumentModel documentModel) {
			this.documentModel = documentModel;
			this.innerCollection = new ShiftableCollection<T>();
		}
		public UndoableShiftableCollection(DocumentModel documentModel, int defaultLeafSize) {
			this.documentModel = documentModel;
			this.innerCollection = new ShiftableCollection<T>(defaultLeafSize);
		}
		public T First { get { return innerCollection.First; } }
		public T Last { get { return innerCollection.Last; } }
		public bool IsEmpty { get { return innerCollection.IsEmpty; } }
		public ShiftableCollectionLeafs<T> Leafs { get { return innerCollection.Leafs; } }
		protected ShiftableCollection<T> InnerCollection { get { return innerCollection; } } 
		/// <summary>
		/// The indexer writes straight into the inner collection, with no history item and no
		/// AfterSetItem call.
		/// </summary>
		public virtual T this[int index] { 
			get { return innerCollection[index]; }
			set { innerCollection[index] = value; }
		}
		/// <summary>
		/// Picks who carries out a shift: this object, which records history, in normal history
		/// mode; otherwise the inner collection, which implements the same router interface and
		/// shifts directly.
		/// </summary>
		IShiftableCollectionHistoryRouter<T> GetHistoryRouter() {
			if (documentModel.IsNormalHistory)
				return this as IShiftableCollectionHistoryRouter<T>;
			else
				return innerCollection;
		}
		/// <summary>
		/// Outside normal history mode the store still runs the AfterSetItem hook, through
		/// SetItemFromHistory.
		/// </summary>
		public void SetItem(int index, T item) {
			if (documentModel.IsNormalHistory)
				(this as IShiftableCollectionHistoryRouter<T>).SetItem(index, item);
			else
				this.SetItemFromHistory(index, item);
		}
		/// <summary>
		/// Path used by the set redo and the remove undo; the hook runs after the item is in place.
		/// </summary>
		public virtual void SetItemFromHistory(int index, T item) {
			innerCollection.SetItem(index, item);
			this.AfterSetItem(index, item);
		}
		public virtual void AfterSetItem(int index, T item) {
		}
		/// <summary>
		/// Stores without calling AfterSetItem; the shift-up undo uses it to put saved items back.
		/// </summary>
		public void SetItemCore(int index, T item) {
			innerCollection.SetItem(index, item);
		}
		/// <summary>
		/// Outside normal history mode the current item is read first, so BeforeClearItem receives
		/// it.
		/// </summary>
		public void ClearItem(int index) {
			if (documentModel.IsNormalHistory)
				(this as IShiftableCollectionHistoryRouter<T>).ClearItem(index);
			else
				ClearItemCore(index, GetItem(index));
		}
		/// <summary>
		/// The hook runs while the item is still in the collection.
		/// </summary>
		public void ClearItemCore(int index, T item) {
			BeforeClearItem(index, item);
			innerCollection.ClearItem(index);
		}
		public virtual void BeforeClearItem(int index, T item) {
		}
		/// <summary>
		/// Clears without BeforeClearItem and without history.
		/// </summary>
		public void ClearItemFromCollection(int index) {
			this.innerCollection.ClearItem(index);
		}
		public HistoryItem CreateAndAddSetItemHistoryItem(int index, T item) {
			ShiftableCollectionSetItemHistoryItem<T> historyItem = new ShiftableCollectionSetItemHistoryItem<T>(documentModel, item, index, this);
			documentModel.History.Add(historyItem);
			return historyItem;
		}
		/// <summary>
		/// Captures the item now at the index so that undo can put it back; the remove item's
		/// constructor guards that item against null.
		/// </summary>
		public HistoryItem CreateAndAddRemoveHistoryItem(int index) {
			ShiftableCollectionRemoveHistoryItem<T> historyItem = new ShiftableCollectionRemoveHistoryItem<T>(documentModel, GetItem(index), index, this);
			documentModel.History.Add(historyItem);
			return historyItem;
		}
		#region IShiftableCollectionHistoryRouter<T>
		/// <summary>
		/// In each of these router methods the history item is added before it runs.
		/// </summary>
		void IShiftableCollectionHistoryRouter<T>.SetItem(int index, T item) {
			HistoryItem historyItem = CreateAndAddSetItemHistoryItem(index, item);
			historyItem.Execute();
		}
		void IShiftableCollectionHistoryRouter<T>.ClearItem(int index) {
			HistoryItem historyItem = CreateAndAddRemoveHistoryItem(index);
			historyItem.Execute();
		}
		void IShiftableCollectionHistoryRouter<T>.ShiftDown(int startIndex, int count) {
			ShiftableCollectionShiftDownHistoryItem<T> item = new ShiftableCollectionShiftDownHistoryItem<T>(documentModel, startIndex, count, this);
			documentModel.History.Add(item);
			item.Execute();
		}
		/// <summary>
		/// The shift-up history item saves the items in the shifted range when it runs, not when it
		/// is created.
		/// </summary>
		void IShiftableCollectionHistoryRouter<T>.ShiftUp(int startIndex, int count) {
			ShiftableCollectionShiftUpHistoryItem<T> item = new ShiftableCollectionShiftUpHistoryItem<T>(documentModel, startIndex, count, this);
			documentModel.History.Add(item);
			item.Execute();
		}
		#endregion
		public void Clear() {
			innerCollection.Clear();
		}
		public T GetItem(int modelItemIndex) {
			return innerCollection.GetItem(modelItemIndex);
		}
		/// <summary>
		/// Creates through the inner collection, so a new item gets no history item.
		/// </summary>
		public T GetItemOrCreateWithoutHistory(int modelItemIndex, Func<int, T> createItem) {
			return innerCollection.GetItemOrCreate(modelItemIndex, createItem);
		}
		public bool Contains(T item) {
			return innerCollection.Contains(item);
		}
		public bool Contains(int index) {
			return innerCollection.Contains(index);
		}
		public void CopyTo(T[] array, int arrayIndex) {
			innerCollection.CopyTo(array, arrayIndex);
		}
		/// <summary>
		/// Built over this wrapper, so items created during enumeration go through SetItem and, in
		/// normal history mode, into the history.
		/// </summary>
		public IEnumerator<T> GetAllItemsEnumerator(int startIndex, int endIndex, Func<int, T> createItem) {
			return new ShiftableCollectionAllItemsCreateEnumerator<T>(this, createItem, startIndex, endIndex);
		}
		public IEnumerable<T> GetExistingItems(int startIndex, int endIndex) {
			return innerCollection.GetExistingItems(startIndex, endIndex);
		}
		public IEnumerable<T> GetExistingItems(int startIndex, int endIndex, bool reverse, Predicate<T> filter) {
			return innerCollection.GetExistingItems(startIndex, endIndex, reverse, filter);
		}
		public IEnumerator<T> GetExistingItemsEnumerator() {
			return innerCollection.GetExistingItemsEnumerator();
		}
		public IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex) {
			return innerCollection.GetExistingItemsEnumerator(startIndex, endIndex);
		}
		public IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex, bool reverse) {
			return innerCollection.GetExistingItemsEnumerator(startIndex, endIndex, reverse);
		}
		public IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex, bool reverse, Predicate<T> filter) {
			return innerCollection.GetExistingItemsEnumerator(startIndex, endIndex, reverse, filter);
		}
		public IEnumerator<T> GetEnumerator() {
			return innerCollection.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		public IEnumerable<T> GetAllItems(int startIndex, int endIndex, bool reverse) {
			return innerCollection.GetAllItems(startIndex, endIndex, reverse);
		}
		public IEnumerator<T> GetAllItemsEnumerator(int startIndex, int endIndex, bool reverse) {
			return innerCollection.GetAllItemsEnumerator(startIndex, endIndex, reverse);
		}
		public int IndexOf(T item) {
			return innerCollection.IndexOf(item);
		}
		public void ShiftDown(int modelItemIndex, int count) {
			this.GetHistoryRouter().ShiftDown(modelItemIndex, count);
		}
		public void ShiftDownCore(int modelItemIndex, int count) {
			innerCollection.ShiftDown(modelItemIndex, count);
		}
		public void ShiftUp(int index, int count) {
			this.GetHistoryRouter().ShiftUp(index, count);
		}
		public void ShiftUpCore(int index, int count) {
			innerCollection.ShiftUp(index, count);
		}
		public void ForEach(Action<T> action) {
			innerCollection.ForEach(action);
		}
		public int LookUpLeafBinarySearch(int startIndex) {
			return innerCollection.LookUpLeafBinarySearch(startIndex);
		}
		/// <summary>
		/// Range clears and copies go straight to the inner collection, with no history and no
		/// hooks.
		/// </summary>
		public void ClearRange(int startIndex, int count) {
			innerCollection.ClearRange(startIndex, count);
		}
		public void CopyRangeFrom(ShiftableCollectionLeaf<T> otherLeaf, int index, int count) {
			innerCollection.CopyRangeFrom(otherLeaf, index, count);
		}
		public void CopyRangeFrom(IShiftableCollection<T> collection, int index, int count) {
			innerCollection.CopyRangeFrom(collection, index, count);
		}
		/// <summary>
		/// Writes the item as the writer's object id. The base DeserializeItem yields default, so
		/// subclasses that read history override it.
		/// </summary>
		protected internal virtual void SerializeItem(IHistoryWriter writer, T item) {
			writer.Write(writer.GetObjectId(item));
		}
		protected internal virtual T DeserializeItem(IHistoryReader reader) {
			return default(T);
		}
	}
	#endregion
	#region ShiftableCollectionSetItemHistoryItem 
	/// <summary>
	/// History record for storing an item: redo stores it with the AfterSetItem hook, and undo
	/// clears the index through ClearItemCore with the same item.
	/// </summary>
	public class ShiftableCollectionSetItemHistoryItem<T> : HistoryItem where T : IIndexedObject {
		readonly UndoableShiftableCollection<T> collection;
		readonly T item;
		readonly int index;
		public ShiftableCollectionSetItemHistoryItem(CYMENEX.Office.IDocumentModel documentModel, T item, int index, UndoableShiftableCollection<T> collection)
			: base(documentModel.MainPart) {
			this.collection = collection;
			this.item = item;
			this.index = index;
		}
		protected override void RedoCore() {
			collection.SetItemFromHistory(index, item);
		}
		protected override void UndoCore() {
			collection.ClearItemCore(index, item);
		}
		public override object GetTargetObject() {
			return collection;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(item);
		}
		/// <summary>
		/// Undone means the item was cleared from the collection, so only then is the object itself
		/// written with the record.
		/// </summary>
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			if (undone)
				writer.WriteObject(item);
		}
		/// <summary>
		/// Writes base data, then the item through SerializeItem, then the index.
		/// </summary>
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			collection.SerializeItem(writer, item);
			writer.Write(index);
		}
	}
	#endregion
	#region ShiftableCollectionRemoveHistoryItem
	/// <summary>
	/// Mirror of the set record: redo clears the item and undo stores it back. The object is
	/// written only while the record is not undone, which is when the item is out of the
	/// collection.
	/// </summary>
	public class ShiftableCollectionRemoveHistoryItem<T> : HistoryItem where T : IIndexedObject {
		readonly UndoableShiftableCollection<T> collection;
		readonly T item;
		readonly int index;
		public ShiftableCollectionRemoveHistoryItem(CYMENEX.Office.IDocumentModel documentModel, T item, int index, UndoableShiftableCollection<T> collection)
			: base(documentModel.MainPart) {
			Guard.ArgumentNotNull(item, "item");
			this.collection = collection;
			this.item = item;
			this.index = index;
		}
		protected override void RedoCore() {
			collection.ClearItemCore(index, item);
		}
		protected override void UndoCore() {
			collection.SetItemFromHistory(index, item);
		}
		public override object GetTargetObject() {
			return collection;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(item);
		}
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			if (!undone)
				writer.WriteObject(item);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			collection.SerializeItem(writer, item);
			writer.Write(index);
		}
	}
	#endregion
	#region ShiftableCollectionShiftDownHistoryItem
	/// <summary>
	/// Redo shifts down by count from the index, and undo shifts up by the same count; only the
	/// index and count are written.
	/// </summary>
	public class ShiftableCollectionShiftDownHistoryItem<T> : HistoryItem where T : IIndexedObject {
		readonly UndoableShiftableCollection<T> collection;
		readonly int itemIndex;
		readonly int count;
		public ShiftableCollectionShiftDownHistoryItem(CYMENEX.Office.IDocumentModel documentModel, int itemIndex, int count, UndoableShiftableCollection<T> collection)
			: base(documentModel.MainPart) {
			this.collection = collection;
			this.count = count;
			this.itemIndex = itemIndex;
		}
		protected override void RedoCore() {
			collection.ShiftDownCore(itemIndex, count);
		}
		protected override void UndoCore() {
			collection.ShiftUpCore(itemIndex, count);
		}
		public override object GetTargetObject() {
			return collection;
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(itemIndex);
			writer.Write(count);
		}
	}
	#endregion
	#region ShiftableCollectionShiftUpHistoryItem
	public class ShiftableCollectionShiftUpHistoryItem<T> : HistoryItem where T : IIndexedObject {
		readonly UndoableShiftableCollection<T> collection;
		readonly int itemIndex;
		readonly int count;
		/// <summary>
		/// Items that sat in the shifted range when redo last ran, kept so that undo can restore
		/// them.
		/// </summary>
		readonly List<T> removedItems;
		public ShiftableCollectionShiftUpHistoryItem(CYMENEX.Office.IDocumentModel documentModel, int itemIndex, int count, UndoableShiftableCollection<T> collection)
			: base(documentModel.MainPart) {
			this.collection = collection;
			this.count = count;
			this.itemIndex = itemIndex;
			this.removedItems = new List<T>();
		}
		/// <summary>
		/// Snapshots the existing items from itemIndex to itemIndex + count - 1 before shifting,
		/// after clearing any earlier snapshot so that a repeated redo does not duplicate them.
		/// </summary>
		protected override void RedoCore() {
			removedItems.Clear();
			foreach (T item in collection.GetExistingItems(itemIndex, itemIndex + count - 1))
				removedItems.Add(item);
			collection.ShiftUpCore(itemIndex, count);
		}
		/// <summary>
		/// Shifts down first to reopen the range, then stores each saved item at the position its
		/// Index holds, then drops the snapshot.
		/// </summary>
		protected override void UndoCore() {
			collection.ShiftDownCore(itemIndex, count);
			foreach (T item in removedItems)
				collection.SetItemCore(item.Index, item);
			removedItems.Clear();
		}
		public override object GetTargetObject() {
			return collection;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			foreach(T item in removedItems)
				writer.RegisterObject(item);
		}
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			if (!undone) {
				foreach (T item in removedItems)
					writer.WriteObject(item);
			}
		}
		/// <summary>
		/// Writes base data, the index, the count and the number of saved items, then each saved
		/// item through SerializeItem.
		/// </summary>
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(itemIndex);
			writer.Write(count);
			writer.Write(removedItems.Count);
			foreach (T item in removedItems)
				collection.SerializeItem(writer, item);
		}
		/// <summary>
		/// Rebuilds the saved item list from a count followed by that many items, each read through
		/// DeserializeItem.
		/// </summary>
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			this.removedItems.Clear();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				removedItems.Add((T)collection.DeserializeItem(reader));
		}
	}
	#endregion
}
