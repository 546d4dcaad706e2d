/*
 * Pairs the inherited list with a dictionary from item to index, so Contains, IndexOf and
 * duplicate checks are hash lookups under the given equality comparer. Inserting records the
 * item's index if the item is new. Removing drops the item and moves every higher index down by
 * one. Derived classes can edit the dictionary directly through ChangeItem, AddToDictionary and
 * RemoveFromDictionary.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Utils {
    public abstract class UniqueItemCollection<T> : CYMENEX.Office.SimpleCollection<T> {
        readonly Dictionary<T, int> innerDictionary;
        readonly object locker = new object();
        protected UniqueItemCollection()
            : base() {
            innerDictionary = new Dictionary<T, int>();
        }
        protected UniqueItemCollection(IEqualityComparer<T> comparer)
            : base() {
            innerDictionary = new Dictionary<T, int>(comparer);
        }
        protected override void OnItemInserted(int index, T item) {
            base.OnItemInserted(index, item);
            if (!innerDictionary.ContainsKey(item))
                innerDictionary.Add(item, index);
        }

        protected override void OnItemRemoved(int index, T item) {
            base.OnItemRemoved(index, item);
            innerDictionary.Remove(item);
            // The loop walks a copy of the keys, so the dictionary it updates is not the one being
            // enumerated. Example: with items at 0, 1 and 2, removing index 1 turns the entry 2
            // into 1.
            List<T> keys = new List<T>(innerDictionary.Keys);
            foreach (T key in keys)
                if (innerDictionary[key] > index)
                    innerDictionary[key] = innerDictionary[key] - 1;
        }
        protected void ChangeItem(int index, T item, Action action) {
            // Removing first and re-adding after the action lets the dictionary hash the item as
            // it stands after the change.
            innerDictionary.Remove(item);
            action.Invoke();
            innerDictionary.Add(item, index);
        }
        protected void AddToDictionary(int index, T item) {
            // Dictionary.Add throws if the item is already a key.
            innerDictionary.Add(item, index);
        }
        protected void RemoveFromDictionary(T item) {
            innerDictionary.Remove(item);
        }
        public override void Clear() {
            base.Clear();
            innerDictionary.Clear();
        }
        public int AddIfNotAlreadyAdded(T item) {
            int index = -1;
            if (innerDictionary.TryGetValue(item, out index))
                return index;
            return Add(item);
        }
        /// <summary>
        /// The lookup and the Add are both done inside the lock.
        /// </summary>
        internal int AddIfNotAlreadyAddedThreadSafe(T item) {
            int index = -1;
            lock (locker) {
                if (!innerDictionary.TryGetValue(item, out index))
                    index = Add(item);
            }
            return index;
        }
        public override void Sort(int index, int count, IComparer<T> comparer) {
            // Always throws, whatever the arguments.
            throw new ArgumentException("Sort operation for the unique item collection is not implemented yet");
        }
        public override bool Contains(T item) {
            return innerDictionary.ContainsKey(item);
        }
        public override int IndexOf(T item) {
            int index = -1;
            if (innerDictionary.TryGetValue(item, out index))
                return index;
            return -1;
        }
    }
}
