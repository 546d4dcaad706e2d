/*
 * Holds every value for one key once that key has been inserted more than once; Equals compares
 * the value lists by reference, as List<T> does.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Utils.BPlusTree
{
	#region EntryList
	public class EntryList<TK, TV> : IEquatable<EntryList<TK, TV>>, IEntry<TK, TV>
	{
		public EntryList() {
			Value = new List<TV>();
		}
		public TK Key { get; set; }
		public List<TV> Value { get; set; }

		public bool Equals(EntryList<TK, TV> other) {
			return Key.Equals(other.Key) && Value.Equals(other.Value);
		}
	}
	#endregion
}
