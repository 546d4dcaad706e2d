/*
 * Keeps a list of keyed items in step with a key-to-item dictionary so that lookups by key avoid a
 * linear scan. The tree subclass also keeps the items in a lazily built R-tree for searches by
 * cell range. Items are hooked when inserted and unhooked when removed, through RegisterItem and
 * UnRegisterItem. Their KeyChanged and RangeChanged handlers move an item inside the dictionary or
 * the tree when its key or range changes. While the hash is disabled, key lookups scan InnerList
 * with the comparer. The tree is filled only once something reads Tree; until then tree upkeep is
 * skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Office;
using CYMENEX.Office.Internal;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Model.History {
	#region UndoableHashItemCollection
	/// <summary>
	/// Public Add and Insert skip an item whose key is already hashed. The Internal variants call
	/// Dictionary.Add directly, so they throw on a duplicate key.
	/// </summary>
	public abstract class UndoableHashItemCollection<K, T> : UndoableClonableCollection<T> where T : ISpreadsheetKeyHashableObject<K> {
		/// <summary>
		/// While false, itemsHash stays empty and every key lookup scans InnerList instead.
		/// </summary>
		bool hashEnabled;
		readonly IEqualityComparer<K> comparer;
		readonly Dictionary<K, T> itemsHash;
		protected UndoableHashItemCollection(IDocumentModelPart documentModelPart) : this(documentModelPart, EqualityComparer<K>.Default) { }
		protected UndoableHashItemCollection(IDocumentModelPart documentModelPart, IEqualityComparer<K> comparer)
			: base(documentModelPart) {
			this.itemsHash = new Dictionary<K, T>(comparer);
			this.hashEnabled = true;
			this.comparer = comparer;
		}
		public bool HashEnabled { get { return hashEnabled; } private set { hashEnabled = value; } }
		public Dictionary<K, T> ItemsHash { get { return itemsHash; } }
		public T this[K key] { get { return itemsHash[key]; } }
		/// <summary>
		/// Empties the dictionary, so EnableHash is needed to rebuild it before key lookups use the
		/// hash again.
		/// </summary>
		public void DisableHash() {
			hashEnabled = false;
			ItemsHash.Clear();
		}
		/// <summary>
		/// Expects the empty dictionary that DisableHash leaves behind. A key that is already
		/// present, or two items sharing one key, makes Dictionary.Add throw.
		/// </summary>
		public void EnableHash() {
			for (int i = 0; i < InnerList.Count; i++)
				ItemsHash.Add(InnerList[i].Key, InnerList[i]);
			hashEnabled = true;
		}
		protected virtual void RegisterItem(T item) {
			item.KeyChanged += item_KeyChanged;
		}
		protected virtual void UnRegisterItem(T item) {
			item.KeyChanged -= item_KeyChanged;
		}
		/// <summary>
		/// The entry is removed under the old key before it is added under the new one. This way an
		/// event whose old and new keys compare equal does not make Add throw.
		/// </summary>
		protected virtual void item_KeyChanged(object sender, KeyChangedEventArgs<K> e) {
			if (hashEnabled) { 
				T item = this[e.OldKey];
				Debug.Assert(comparer.Equals(item.Key, e.Key));
				ItemsHash.Remove(e.OldKey);
				ItemsHash.Add(e.Key, item);
			}
		}
		/// <summary>
		/// Returns -1 instead of adding when the key is already present. For example, a second item
		/// with key 5 is dropped and the collection is left unchanged. With the hash disabled, no
		/// duplicate check is made.
		/// </summary>
		public override int Add(T item) {
			if (hashEnabled && itemsHash.ContainsKey(item.Key))
				return -1;
			else
				return base.Add(item);
		}
		/// <summary>
		/// Does nothing on a duplicate key, matching Add but with no return value to signal it.
		/// </summary>
		public override void Insert(int index, T item) {
			if (hashEnabled && itemsHash.ContainsKey(item.Key))
				return;
			base.Insert(index, item);
		}
		public override int AddInternal(T item) {
			if (hashEnabled)
				ItemsHash.Add(item.Key, item);
			return base.AddInternal(item);
		}
		protected override void InsertInternal(int index, T item) {
			if (hashEnabled)
				ItemsHash.Add(item.Key, item);
			base.InsertInternal(index, item);
		}
		/// <summary>
		/// Registers the item here itself, whereas the Add and Insert paths register it in
		/// OnItemInserted.
		/// </summary>
		public override int AddWithoutHistoryAndNotifications(T item) {
			if (hashEnabled) {
				if (itemsHash.ContainsKey(item.Key))
					return -1;
				ItemsHash.Add(item.Key, item);
			}
			RegisterItem(item);
			return base.AddWithoutHistoryAndNotifications(item);
		}
		/// <summary>
		/// Unhooks every item before clearing, so a later key or range change on a removed item no
		/// longer reaches this collection.
		/// </summary>
		public override void ClearCore() {
			foreach (T item in this)
				UnRegisterItem(item);
			ItemsHash.Clear();
			base.ClearCore();
		}
		public bool Contains(K key) {
			if (hashEnabled)
				return ItemsHash.ContainsKey(key);
			else
				return InnerList.Find(a => comparer.Equals(a.Key, key)) != null;
		}
		public bool TryGetItem(K key, out T result) {
			if (hashEnabled)
				return ItemsHash.TryGetValue(key, out result);
			else {
				result = InnerList.Find(a => comparer.Equals(a.Key, key));
				return result != null;
			}
		}
		/// <summary>
		/// Every item is hashed and registered before the base adds the range. A duplicate key
		/// makes Dictionary.Add throw partway, after the earlier items were already hashed.
		/// </summary>
		public override void AddRangeCore(IEnumerable<T> collection) {
			Guard.ArgumentNotNull(collection, "collection");
			foreach (T item in collection) {
				if (hashEnabled)
					this.ItemsHash.Add(item.Key, item);
				RegisterItem(item);
			}
			base.AddRangeCore(collection);
		}
		/// <summary>
		/// The item is read before the base removes it, because its key is needed to drop the
		/// dictionary entry.
		/// </summary>
		public override void RemoveAtCore(int index) {
			if (hashEnabled) {
				T item = this[index];
				ItemsHash.Remove(item.Key);
			}
			base.RemoveAtCore(index);
		}
		/// <summary>
		/// Finds the index either through the dictionary and IndexOf, or by scanning with the
		/// comparer, then removes through RemoveAt. Returns false only when no item with the key is
		/// found.
		/// </summary>
		public virtual bool Remove(K key) {
			T item = default(T);
			int index = -1;
			if (hashEnabled) {
				if (!ItemsHash.TryGetValue(key, out item))
					return false;
				index = IndexOf(item);
			}
			else {
				index = InnerList.FindIndex(a => comparer.Equals(a.Key, key));
				if (index < 0)
					return false;
			}
			if (index >= 0)
				RemoveAt(index);
			return true;
		}
		protected override void OnItemInserted(int index, T item) {
			RegisterItem(item);
			base.OnItemInserted(index, item);
		}
		protected override void OnItemRemoved(int index, T item) {
			UnRegisterItem(item);
			base.OnItemRemoved(index, item);
		}
	}
	#endregion
	#region UndoableHashItemTreeCollection<K, T> (abstract class)
	/// <summary>
	/// Items must also expose a cell range, which the R-tree indexes.
	/// </summary>
	public abstract class UndoableHashItemTreeCollection<K, T> : UndoableHashItemCollection<K, T> where T : class, ISpreadsheetKeyHashableObject<K>, ISpreadsheetRangeObject {
		RangeObjectCachedRTree<T> tree;
		protected UndoableHashItemTreeCollection(IDocumentModelPart documentModel, IEqualityComparer<K> comparer) : base(documentModel, comparer) { }
		protected UndoableHashItemTreeCollection(IDocumentModelPart documentModelPart) : this(documentModelPart, EqualityComparer<K>.Default) { }
		#region properties
		/// <summary>
		/// The first access builds the tree from every item in InnerList. InnerTree returns the
		/// field without building it, so the upkeep paths use it to skip work while no tree exists.
		/// </summary>
		protected internal RangeObjectCachedRTree<T> Tree { 
			get {
				if (tree == null)
					tree = CreateTree();
				return tree; 
			} 
		}
		protected internal RangeObjectCachedRTree<T> InnerTree { get { return tree; } }
		#endregion
		RangeObjectCachedRTree<T> CreateTree() {
			RangeObjectCachedRTree<T> result = new RangeObjectCachedRTree<T>();
			for (int count = InnerList.Count, index = 0; index < count; index++)
				InsertToTree(result, InnerList[index]);
			return result;
		}
		#region Registration
		/// <summary>
		/// Subscribes to range changes and adds the item to the tree if the tree already exists,
		/// then lets the base hook key changes.
		/// </summary>
		protected override void RegisterItem(T item) {
			item.RangeChanged += OnItemRangeChanged;
			InsertToTree(item);
			base.RegisterItem(item);
		}
		protected override void UnRegisterItem(T item) {
			item.RangeChanged -= OnItemRangeChanged;
			RemoveFromTree(item);
			base.UnRegisterItem(item);
		}
		#endregion
		/// <summary>
		/// The tree entry is removed by the old range, since the item's current range no longer
		/// locates it. An unchanged range leaves the tree as it is.
		/// </summary>
		protected internal virtual void OnItemRangeChanged(object sender, CellRangeChangedEventArgs e) {
			T item = sender as T;
			if (item == null)
				return;
			CellRange oldRange = e.OldRange;
			if (item.Range.Equals(oldRange))
				return;
			RemoveFromTree(item, oldRange);
			InsertToTree(item);
		}
		#region Tree Utils
		void InsertToTree(T item) {
			if (InnerTree != null)
				InsertToTree(InnerTree, item);
		}
		void InsertToTree(RangeObjectCachedRTree<T> tree, T item) {
			tree.Insert(item);
		}
		void RemoveFromTree(T item) {
			if (InnerTree == null)
				return;
			InnerTree.Remove(item);
		}
		void RemoveFromTree(T item, CellRange range) {
			if (InnerTree == null)
				return;
			InnerTree.Remove(item, range);
		}
		#endregion
		#region Range Search Methods
		/// <summary>
		/// True if any part of a possibly multi-part range finds at least one item in the tree.
		/// orIntersects is passed through to each tree search.
		/// </summary>
		public bool ContainsItemsInRange(CellRangeBase range, bool orIntersects) {
			return range.Exists(innerRange => Tree.SearchItemOrNull(innerRange, orIntersects) != null);
		}
		public List<T> GetItems(CellRange range, bool orIntersects) {
			return Tree.Search(range, orIntersects);
		}
		public List<T> GetItems(CellPosition topLeft, CellPosition bottomRight, bool orIntersects) {
			return Tree.Search(topLeft, bottomRight, orIntersects);
		}
		public T TryGetItem(CellPosition position) {
			return Tree.Search(position.Column, position.Row);
		}
		/// <summary>
		/// Filters the given list linearly by intersection with range rather than querying the
		/// tree. An empty list yields an empty result.
		/// </summary>
		public List<T> GetItemsIncludesOrIntersects(CellRangeBase range, IList<T> items) {
			var list = new List<T>();
			var count = items.Count;
			if (count == 0)
				return list;
			for (int i = 0; i < count; i++) {
				var item = items[i];
				var itemRange = item.Range;
				if (range.Intersects(itemRange))
					list.Add(item);
			}
			return list;
		}
		#endregion
		/// <summary>
		/// The base unregisters each item, which already removes it from the tree; the tree is then
		/// cleared as well.
		/// </summary>
		public override void ClearCore() {
			base.ClearCore();
			if (InnerTree != null)
				InnerTree.Clear();
		}
		/// <summary>
		/// Only compares counts, and only once the tree has been built.
		/// </summary>
		protected internal virtual void CheckIntegrity(CheckIntegrityFlags flags) {
			if (InnerTree != null && InnerTree.Count != InnerList.Count)
				IntegrityChecks.Fail("RTree items count must be equal to collection count");
		}
	}
	#endregion
}
