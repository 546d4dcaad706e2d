/*
 * A dictionary capped at a maximum count that evicts entries in the order their keys were first
 * added. A key is queued only on its first add, so overwriting its value keeps its place in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace CYMENEX.Utils.Html.Internal {
	public class LimitedDictionary<TKey, TValue> {
		Dictionary<TKey, TValue> cache;
		Queue<TKey> keysQ;
		int maxCount;
		public event EventHandler<LimitedDictionaryEventArgs> ItemRemoved;
		public LimitedDictionary() : this(64) { }
		public LimitedDictionary(int maxCount) {
			// Counts below 1 are raised to 1, so the cache always holds at least one entry.
			this.maxCount = Math.Max(1, maxCount);
			cache = new Dictionary<TKey, TValue>();
			keysQ = new Queue<TKey>(this.maxCount);
		}
		public void Add(TKey key, TValue element) {
			if(!cache.ContainsKey(key)) {
				// For example, with maxCount 2, adding A, B and then C dequeues and removes A
				// before C is stored.
				if(cache.Count == maxCount) {
					TKey id = keysQ.Dequeue();
					// The removed pair is reported to subscribers only; without subscribers the
					// key is simply removed.
					if(ItemRemoved != null) {
						TValue value;
						if(cache.TryGetValue(id, out value)) {
							cache.Remove(id);
							ItemRemoved(this, new LimitedDictionaryEventArgs(id, value));
						}
					} else {
						cache.Remove(id);
					}
				}
				keysQ.Enqueue(key);
			}
			cache[key] = element;
		}
		public TValue Get(TKey key) {
			TValue result;
			cache.TryGetValue(key, out result);
			return result;
		}
		public bool TryGetValue(TKey key, out TValue value) {
			return cache.TryGetValue(key, out value);
		}
		public void Clear() {
			cache.Clear();
			keysQ.Clear();
		}
		public class LimitedDictionaryEventArgs : EventArgs {
			public TKey Key { get; }
			public TValue Value { get; }
			public LimitedDictionaryEventArgs(TKey key, TValue value) {
				Key = key;
				Value = value;
			}
		}
	}
}
