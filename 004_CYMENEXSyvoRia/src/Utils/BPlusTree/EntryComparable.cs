/*
 * Wraps a search key and its comparer so a binary search can compare that key against each entry's
 * key, with the sign of comparer.Compare(key, entryKey).
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Utils.BPlusTree
{
	class EntryComparable<TK, TV> : IComparable<IEntry<TK, TV>>
	{
		private readonly TK key;
		private readonly IComparer<TK> comparer;

		public EntryComparable(TK key, IComparer<TK> comparer)
		{
			this.key = key;
			this.comparer = comparer;
		}

		public int CompareTo(IEntry<TK, TV> other)
		{
			return comparer.Compare(key, other.Key);
		}
	}
}
