/*
 * One key and its single value in a leaf; equality compares both key and value with their own
 * Equals.
 */
using System;

namespace CYMENEX.SyvoRia.Utils.BPlusTree
{
	#region Entry
	public class Entry<TK, TV> : IEquatable<Entry<TK, TV>>, IEntry<TK, TV>
	{
		public TK Key { get; set; }
		public TV Value { get; set; }

		public bool Equals(Entry<TK, TV> other) {
			return Key.Equals(other.Key) && Value.Equals(other.Value);
		}
	}
	#endregion
}
