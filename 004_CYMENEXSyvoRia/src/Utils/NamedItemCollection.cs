/*
 * Keeps a name-to-index dictionary next to the inherited list so items of type T can be found by
 * name. Inserts and removes renumber the entries of the items that moved. Each stored item's
 * NameChanged event is subscribed, so a rename re-keys its entry. Names must be unique under the
 * dictionary's comparer, since Dictionary.Add throws on a duplicate key. KeyChangedEventArgs
 * simply carries a new and an old key.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Utils {
    public class KeyChangedEventArgs<K> : EventArgs {
        readonly K key;
        readonly K oldKey;
        public KeyChangedEventArgs(K key, K oldKey) {
            Guard.ArgumentNotNull(key, "key");
            Guard.ArgumentNotNull(oldKey, "oldKey");
            this.key = key;
            this.oldKey = oldKey;
        }
        public K Key { get { return key; } }
        public K OldKey { get { return oldKey; } }
    }

    public abstract class NamedItemCollection<T> : CYMENEX.Office.SimpleCollection<T> where T : ISpreadsheetNamedObject {
        /// <summary>
        /// Name to position in the list; must stay in step with the inherited list after every
        /// insert, remove, rename and clear.
        /// </summary>
        Dictionary<string, int> innerDictionary;
        /// <summary>
        /// Used only by AddIfNotAlreadyAddedThreadSafe; no other member here takes it.
        /// </summary>
        readonly object locker = new object();
        protected NamedItemCollection()
            : base() {
            innerDictionary = new Dictionary<string, int>();
        }
        protected NamedItemCollection(IEqualityComparer<string> comparer)
            : base() {
            SetNameComparer(comparer);
        }
        /// <summary>
        /// Replaces the dictionary, so any entries already in it are dropped; call before items are
        /// added.
        /// </summary>
        protected void SetNameComparer(IEqualityComparer<string> comparer) => innerDictionary = new Dictionary<string, int>(comparer);
        public T this[string name] {
            get {
                int index = -1;
                if (innerDictionary.TryGetValue(name, out index))
                    return this[index];
                // An unknown name yields default(T) instead of an exception.
                return default(T);
            }
        }
        void RegisterItem(T item) => item.NameChanged += item_NameChanged;
        void UnRegisterItem(T item) => item.NameChanged -= item_NameChanged;
        void item_NameChanged(object sender, NameChangedEventArgs e) {
            // The old name must be present or the dictionary indexer throws; the index is carried
            // over to the new name unchanged.
            int index = innerDictionary[e.OldName];
            innerDictionary.Remove(e.OldName);
            innerDictionary.Add(e.Name, index);
        }
        protected override void OnItemInserted(int index, T item) {
            base.OnItemInserted(index, item);
            // Items after the insertion point have moved up by one, so their entries are rewritten
            // before the new item's name is added.
            UpdateIndicesAfterCollectionModified(index + 1);
            innerDictionary.Add(item.Name, index);
            RegisterItem(item);
        }

        private void UpdateIndicesAfterCollectionModified(int index) {
            for (int i = index; i < Count; i++)
                innerDictionary[this[i].Name] = i;
        }

        protected override void OnItemRemoved(int index, T item) {
            base.OnItemRemoved(index, item);
            // The items from index on moved down by one, so their entries are rewritten to their
            // new positions.
            UpdateIndicesAfterCollectionModified(index);
            innerDictionary.Remove(item.Name);
            UnRegisterItem(item);
        }
        public override void Clear() {
            // Handlers are detached before base.Clear, while the items can still be enumerated.
            foreach (T item in this)
                UnRegisterItem(item);
            base.Clear();
            innerDictionary.Clear();
        }
        public int AddIfNotAlreadyAdded(T item) {
            int index = -1;
            // A match is by name only, so an item whose name equals a stored one's gets that
            // item's index and is not added.
            if (innerDictionary.TryGetValue(item.Name, out index))
                return index;
            return Add(item);
        }
        /// <summary>
        /// Reads the name once so the lookup uses it even if the item is renamed meanwhile. The
        /// lookup and the Add are both done inside the lock.
        /// </summary>
        internal int AddIfNotAlreadyAddedThreadSafe(T item) {
            int index = -1;
            string name = item.Name;
            lock (locker) {
                if (!innerDictionary.TryGetValue(name, out index))
                    index = Add(item);
            }
            return index;
        }
        public override void Sort(int index, int count, IComparer<T> comparer) {
            // Always throws, whatever the arguments.
            throw new ArgumentException("Sort operation for the unique item collection is not implemented yet");
        }
        public bool Contains(string name) {
            return innerDictionary.ContainsKey(name);
        }
        public override int IndexOf(T item) {
            // Looks up by the item's current name, so this finds whichever stored item has that
            // name, not necessarily this instance.
            return IndexOf(item.Name);
        }
        public int IndexOf(string name) {
            int index = -1;
            if (innerDictionary.TryGetValue(name, out index))
                return index;
            return -1;
        }
        public bool TryGetItemByName(string name, out T result) {
            int index = -1;
            if (innerDictionary.TryGetValue(name, out index)) {
                result = this[index];
                return true;
            }
            result = default(T);
            return false;
        }
    }
}
