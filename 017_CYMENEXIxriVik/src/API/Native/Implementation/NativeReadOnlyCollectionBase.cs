/*
 * Base for read-only API collections that wrap model items. Derived classes supply Count, the
 * indexer and CreateNew. GetItem caches one wrapper per model item in a dictionary, so the same
 * model object yields the same wrapper until Invalidate clears the cache. Enumeration and CopyTo
 * go through the indexer and therefore through that cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeReadOnlyCollectionBase<TItem, TModelItem> (abstract class)
	public abstract class NativeReadOnlyCollectionBase<TItem, TModelItem> : ISimpleCollection<TItem> 
		where TItem : class
		where TModelItem : class {
		readonly NativeDocument document;
		/// <summary>
		/// Keyed by model item using its default equality. Entries are never removed one at a time,
		/// only all together by Invalidate.
		/// </summary>
		readonly Dictionary<TModelItem, TItem> itemTable;
		internal NativeReadOnlyCollectionBase(NativeDocument document) {
			this.document = document;
			this.itemTable = new Dictionary<TModelItem, TItem>();
		}
		protected internal DocumentModel DocumentModel { get { return this.document.DocumentModel; } }
		protected internal NativeDocument Document { get { return this.document; } }
		protected abstract internal TItem CreateNew(TModelItem item);
		protected internal TItem GetItem(TModelItem item) {
			// A null model item maps to null without creating a wrapper, which lets callers pass
			// an absent parent or link straight through.
			if (item == null)
				return null;
			TItem result;
			if (!this.itemTable.TryGetValue(item, out result)) {
				result = CreateNew(item);
				this.itemTable.Add(item, result);
			}
			return result;
		}
		internal void Invalidate() {
			// After clearing, later lookups build fresh wrappers, so wrappers handed out earlier
			// are no longer the ones returned.
			this.itemTable.Clear();
		}
		#region IEnumerable Members
		public IEnumerator GetEnumerator() {
			// Each step calls the indexer, so items are wrapped lazily as enumeration reaches
			// them, and Count is re-read on every iteration.
			for (int i = 0; i < Count; i++)
				yield return this[i];
		}
		#region IEnumerable<TItem> Members
		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() {
			for (int i = 0; i < Count; i++)
				yield return this[i];
		}
		#endregion
		#region ICollection Members
		void ICollection.CopyTo(Array array, int index) {
			// Count is read once. The target array must have room for count items starting at
			// index, or Array.Copy throws.
			List<TItem> list = new List<TItem>();
			int count = Count;
			for (int i = 0; i < count; i++)
				list.Add(this[i]);
			Array.Copy(list.ToArray(), 0, array, index, count);
		}
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		#endregion
		#endregion
		#region ISimpleCollection<TItem> Members
		#region ICollection<TItem> Members
		public abstract TItem this[int index] { get; }
		public abstract int Count { get; }
		#endregion
		#endregion
	}
	#endregion
}
