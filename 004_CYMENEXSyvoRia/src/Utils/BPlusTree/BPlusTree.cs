/*
 * A B+ tree that maps each key to one or more values. Lookups descend from the root through
 * FindLeaf, and range queries then walk the doubly linked Left/Right chain of leaves. Inserting a
 * key that is already present turns its Entry into an EntryList, so a leaf holds one entry per key
 * and Search returns a list in both cases. Insert caches the last leaf and position it touched,
 * which skips the descent for nearby keys. A node splits when it reaches 2×degree entries, and
 * splits can cascade up to a new root.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;


namespace CYMENEX.SyvoRia.Utils.BPlusTree
{
	public class NodesList<TK, TV> : List<Node<TK, TV>>
	{
		public NodesList() : base() { }
		public NodesList(int capacity) : base(capacity) { }
	}
	public class EntriesList<TK, TV> : List<IEntry<TK, TV>>
	{
		public EntriesList() : base() { }
		public EntriesList(int capacity) : base(capacity) { }
		public EntriesList(IEntriesEnumerable<TK, TV> enumerable) : base(enumerable) { }
	}
	/// <summary>
	/// Реализация B+tree.
	/// </summary>
	public class BPlusTree<TK, TV>
	{
		private readonly IComparer<TK> comparer;
		private readonly int degree;

		private Node<TK, TV> root;
		/// <summary>
		/// Insert cache: the leaf, the position within it and the key of the previous insert; while
		/// lastInserted is null (before the first insert) the cache is not consulted.
		/// </summary>
		private Node<TK, TV> lastInserted;
		private int lastInsertedIndex;
		private TK lastInsertedKey;

		public BPlusTree() : this(64) { }
		/// <summary>
		/// Min 2
		/// </summary>
		public BPlusTree(int degree) : this(degree, Comparer<TK>.Default) { }
		public BPlusTree(int degree, IComparer<TK> comparer)
		{
			if (degree < 2)
			{
				throw new ArgumentException("BTree degree must be at least 2", "degree");
			}
			this.comparer = comparer;
			Root = new Node<TK, TV>(degree);
			this.degree = degree;
			lastInsertedKey = default(TK);
			lastInserted = null;
			lastInsertedIndex = -1;
		}

		public Node<TK, TV> Root {
			get { return root; }
			private set { root = value; }
		}

		#region Properties
		#region IsEmpty
		public bool IsEmpty {
			get { return Root.Entries.Count == 0; }
		}
		#endregion
		#endregion // Properties

		#region Methods
		#region FindLeaf
		private Node<TK, TV> FindLeaf(TK key)
		{
			Node<TK, TV> curNode = Root;
			while (!curNode.IsLeaf)
			{
				// A match on a separator descends to the right child, because a leaf split copies
				// the median in as the first entry of the right leaf; otherwise the insertion
				// point picks the child. Example: with separators [10, 20], key 20 goes to child 2
				// and key 15 to child 1.
				int i = BinarySearch(curNode.Entries, key);
				if (i >= 0)
					curNode = curNode.Children[i + 1];
				else
					curNode = curNode.Children[~i];
			}
			return curNode;
		}
		#endregion

		#region Search
		public List<TV> Search(TK key)
		{
			IEntry<TK, TV> entry = SearchEntry(key);
			if (entry == null)
				return new List<TV>();
			// A key inserted more than once holds an EntryList, and its own list is returned
			// directly, so a caller that changes the returned list changes the tree.
			EntryList<TK, TV> list = entry as EntryList<TK, TV>;
			if (list != null)
				return list.Value;
			List<TV> result = new List<TV>();
			result.Add((entry as Entry<TK, TV>).Value);
			return result;
		}
		#endregion

		#region SearchEntry
		public IEntry<TK, TV> SearchEntry(TK key)
		{
			Node<TK, TV> leaf = FindLeaf(key);
			int i = BinarySearch(leaf.Entries, key);

			if (i < 0)
				return null;
			else
				return leaf.Entries[i];
		}
		#endregion

		#region SearchGreater
		/// <summary>
		/// Finds all values with a bigger key
		/// </summary>
		public List<TV> SearchGreater(TK key)
		{
			return new List<TV>(GetGreater(key));
		}
		/// <summary>
		/// Finds all values with a bigger key
		/// </summary>
		public IEnumerable<TV> GetGreater(TK key)
		{
			Node<TK, TV> leaf = FindLeaf(key);
			int index = BinarySearch(leaf.Entries, key);
			// Scanning starts after an exact match, or at the insertion point otherwise. Example:
			// in leaf keys [2, 4, 6], key 4 is found at 1 and the scan starts at 2 (key 6); key 5
			// gives insertion point 2, the same start.
			if (index < 0)
				index = ~index;
			else
				index++;
			for (int i = index; i < leaf.Entries.Count; i++)
			{
				EntryList<TK, TV> entryList = leaf.Entries[i] as EntryList<TK, TV>;
				if (entryList != null)
				{
					for (int k = 0; k < entryList.Value.Count; k++)
						yield return entryList.Value[k];
				}
				else
					yield return (leaf.Entries[i] as Entry<TK, TV>).Value;
			}
			while (leaf.Right != null)
			{
				leaf = leaf.Right;
				foreach (IEntry<TK, TV> entry in leaf.Entries)
				{
					EntryList<TK, TV> entryList = entry as EntryList<TK, TV>;
					if (entryList != null)
					{
						for (int k = 0; k < entryList.Value.Count; k++)
							yield return entryList.Value[k];
					}
					else
						yield return (entry as Entry<TK, TV>).Value;
				}
			}
		}
		public EntriesList<TK, TV> SearchGreaterEntries(TK key)
		{
			Node<TK, TV> leaf = FindLeaf(key);
			EntriesList<TK, TV> result = new EntriesList<TK, TV>();
			int index = BinarySearch(leaf.Entries, key);
			// When the key is absent, the entry at the insertion point is added here and the loop
			// continues after it; when the key is present, the loop skips the matching entry.
			if (index < 0)
			{
				index = ~index;
				if (index < leaf.Entries.Count)
					result.Add(leaf.Entries[index]);
			}
			for (int i = index + 1; i < leaf.Entries.Count; i++)
				result.Add(leaf.Entries[i]);
			while (leaf.Right != null)
			{
				leaf = leaf.Right;
				result.AddRange(leaf.Entries);
			}

			return result;
		}
		#endregion

		#region SearchLess
		/// <summary>
		/// Finds all values with a lesser key
		/// </summary>
		public List<TV> SearchLess(TK key)
		{
			return new List<TV>(GetLess(key));
		}
		/// <summary>
		/// Finds all values with a lesser key
		/// </summary>
		public IEnumerable<TV> GetLess(TK key)
		{
			Node<TK, TV> leaf = FindLeaf(key);
			int index = BinarySearch(leaf.Entries, key);
			if (index < 0)
				index = ~index;
			// Walks the first leaf downward from just below the key, then takes whole leaves to
			// the left, each in ascending order, so the output does not follow one key order.
			for (int i = index - 1; i >= 0; i--)
			{
				EntryList<TK, TV> entryList = leaf.Entries[i] as EntryList<TK, TV>;
				if (entryList != null)
				{
					for (int k = 0; k < entryList.Value.Count; k++)
						yield return entryList.Value[k];
				}
				else
					yield return (leaf.Entries[i] as Entry<TK, TV>).Value;
			}
			while (leaf.Left != null)
			{
				leaf = leaf.Left;
				foreach (IEntry<TK, TV> entry in leaf.Entries)
				{
					EntryList<TK, TV> entryList = entry as EntryList<TK, TV>;
					if (entryList != null)
					{
						for (int k = 0; k < entryList.Value.Count; k++)
							yield return entryList.Value[k];
					}
					else
						yield return (entry as Entry<TK, TV>).Value;
				}
			}
		}
		public EntriesList<TK, TV> SearchLessEntries(TK key)
		{
			Node<TK, TV> leaf = FindLeaf(key);
			EntriesList<TK, TV> result = new EntriesList<TK, TV>();
			int index = BinarySearch(leaf.Entries, key);
			if (index < 0)
				index = ~index;
			for (int i = index - 1; i >= 0; i--)
				result.Add(leaf.Entries[i]);
			while (leaf.Left != null)
			{
				leaf = leaf.Left;
				result.AddRange(leaf.Entries);
			}

			return result;
		}
		#endregion

		#region SearchUnequal
		/// <summary>
		/// Find all values with not equal keys
		/// </summary>
		public List<TV> SearchUnequal(TK key)
		{
			// Values with smaller keys come first, then those with larger keys; values stored
			// under the key itself are left out.
			List<TV> result = SearchLess(key);
			result.AddRange(SearchGreater(key));
			return result;
		}
		/// <summary>
		/// Find all values with not equal keys
		/// </summary>
		public EntriesList<TK, TV> SearchUnequalEntries(TK key)
		{
			EntriesList<TK, TV> result = SearchLessEntries(key);
			result.AddRange(SearchGreaterEntries(key));
			return result;
		}
		#endregion

		#region FindMin
		/// <summary>
		/// Finds entry with the minimal value of key
		/// </summary>
		public IEntry<TK, TV> FindMin()
		{
			// Follows the leftmost children down to the first leaf; on an empty tree the root's
			// entry list is empty and the indexer throws.
			Node<TK, TV> node = Root;
			while (!node.IsLeaf)
			{
				node = node.Children[0];
			}
			return node.Entries[0];
		}
		#endregion
		#region FindMax
		/// <summary>
		/// Finds entry with the max value of key
		/// </summary>
		public IEntry<TK, TV> FindMax()
		{
			Node<TK, TV> node = Root;
			while (!node.IsLeaf)
			{
				node = node.Children[node.Children.Count - 1];
			}
			return node.Entries[node.Entries.Count - 1];
		}
		#endregion

		#region Insert
		/// <summary>
		/// Add a key-value
		/// </summary>
		public void Insert(TK key, TV value)
		{
			Node<TK, TV> leaf = null;
			int index = -1;
			bool foundCached = false;
			// Tries to place the key from the previous insert's position instead of descending
			// from the root; a later matching if overrides an earlier one, and any unmatched case
			// falls back to FindLeaf.
			if (lastInserted != null)
			{
				int cmp = comparer.Compare(key, lastInsertedKey);
				if (cmp == 0)
				{
					foundCached = true;
					leaf = lastInserted;
					index = lastInsertedIndex;
				}
				// The key is larger than the cached key, so it may equal or come before the next
				// entry in this leaf, or, at the end of the leaf, go last here or equal the right
				// neighbour's first key. Example: with cached key 4 at index 1 of [2, 4, 6],
				// inserting 5 gives ~2 and inserting 6 gives 2.
				if (cmp > 0)
				{
					if (lastInsertedIndex < lastInserted.Entries.Count - 1 &&
						comparer.Compare(lastInserted.Entries[lastInsertedIndex + 1].Key, key) == 0)
					{
						foundCached = true;
						leaf = lastInserted;
						index = lastInsertedIndex + 1;
					}
					if (
						(lastInsertedIndex < lastInserted.Entries.Count - 1 && comparer.Compare(lastInserted.Entries[lastInsertedIndex + 1].Key, key) > 0) ||
						(lastInsertedIndex == lastInserted.Entries.Count - 1 && (lastInserted.Right == null || comparer.Compare(lastInserted.Right.Entries[0].Key, key) > 0))
						)
					{
						foundCached = true;
						leaf = lastInserted;
						index = ~(lastInsertedIndex + 1);
					}
					if (lastInserted.Right != null && comparer.Compare(lastInserted.Right.Entries[0].Key, key) == 0)
					{	
						foundCached = true;
						leaf = lastInserted.Right;
						index = 0;
					}
				}
				// The key is smaller, so it goes just before the cached entry when the previous
				// key is smaller. At index 0 it goes to the start of a leaf that has no left
				// neighbour, or onto or after the left neighbour's last key.
				if (cmp < 0)
				{
					if ((lastInsertedIndex > 0 && comparer.Compare(lastInserted.Entries[lastInsertedIndex - 1].Key, key) < 0) ||
						(lastInsertedIndex == 0 && lastInserted.Left == null))
					{
						foundCached = true;
						leaf = lastInserted;
						index = ~lastInsertedIndex;
					}
					if (lastInsertedIndex == 0 && lastInserted.Left != null && comparer.Compare(lastInserted.Left.Entries[lastInserted.Left.Entries.Count - 1].Key, key) == 0)
					{
						foundCached = true;
						leaf = lastInserted.Left;
						index = lastInserted.Left.Entries.Count - 1;
					}
					if(lastInsertedIndex == 0 && lastInserted.Left != null && comparer.Compare(lastInserted.Left.Entries[lastInserted.Left.Entries.Count - 1].Key, key) < 0)
					{
						foundCached = true;
						leaf = lastInserted.Left;
						index = ~lastInserted.Left.Entries.Count;
					}
				}
			}
			if (!foundCached)
			{
				leaf = FindLeaf(key);
				index = BinarySearch(leaf.Entries, key);
			}
			// The cache records where the key sits after this insert: the match index or the
			// insertion point.
			lastInserted = leaf;
			if (index < 0)
				lastInsertedIndex = ~index;
			else
				lastInsertedIndex = index;
			lastInsertedKey = key;

			// Duplicate key: a single Entry is replaced by an EntryList holding the old and new
			// values, and an existing EntryList only gains the value; the leaf's entry count is
			// unchanged, so it never splits.
			if (index >= 0)
			{
				Entry<TK, TV> simpleEntry = leaf.Entries[index] as Entry<TK, TV>;
				if (simpleEntry != null)
				{
					EntryList<TK, TV> newEntry = new EntryList<TK, TV>();
					newEntry.Key = key;
					newEntry.Value.Add(simpleEntry.Value);
					newEntry.Value.Add(value);
					leaf.Entries[index] = newEntry;
				}
				else
					(leaf.Entries[index] as EntryList<TK, TV>).Value.Add(value);
				return;
			}
			index = ~index;

			leaf.Entries.Insert(index, new Entry<TK, TV>()
			{
				Key = key,
				Value = value
			});

			// A split keeps the first degree entries in this leaf and moves the rest right, so a
			// cached position at or past degree moves as well. Example: with degree 2, an entry
			// inserted at index 3 of the now four-entry leaf ends up at index 1 of the right leaf.
			if (leaf.NeedSplit)
			{
				Split(leaf);
				if (index >= degree)
				{
					lastInserted = leaf.Right;
					lastInsertedIndex = index - degree;
				}
			}
		}
		#endregion

		#region Split
		private void Split(Node<TK, TV> node)
		{
			Node<TK, TV> newNode = new Node<TK, TV>(degree);
			// The node holds exactly 2×degree entries here, so the median is the first entry of
			// the upper half.
			IEntry<TK, TV> medianEntry = node.Entries[degree];
			newNode.Parent = node.Parent;
			newNode.Left = node;
			newNode.Right = node.Right;
			if (node.Right != null)
				node.Right.Left = newNode;
			node.Right = newNode;

			// A leaf keeps the median as the first entry of the new right leaf so its value stays
			// reachable; an internal node only moves it up. In both cases the left node keeps
			// entries 0..degree−1.
			if (node.IsLeaf)
				newNode.Entries.Add(medianEntry);
			newNode.Entries.AddRange(node.Entries.GetRange(degree + 1, degree - 1));
			node.Entries.RemoveRange(degree, degree);

			if (!node.IsLeaf)
			{
				// An internal node with 2×degree entries has 2×degree+1 children: the left keeps
				// children 0..degree, and the new node takes the last degree children, which are
				// reparented.
				newNode.Children.AddRange(node.Children.GetRange(degree + 1, degree));
				foreach (Node<TK, TV> child in newNode.Children)
				{
					child.Parent = newNode;
				}
				node.Children.RemoveRange(degree + 1, degree);
			}

			//! Если делим корень
			if (node.Parent == null)
			{
				//! Создать новый корень и поместить туда медиан
				Root = new Node<TK, TV>(degree);
				Root.Entries.Add(medianEntry);
				Root.Children.Add(node);
				Root.Children.Add(newNode);
				node.Parent = Root;
				newNode.Parent = Root;
			}
			else
			{
				//! Поместить медиан в node.Parent
				int index = ~BinarySearch(node.Parent.Entries, medianEntry.Key);
				node.Parent.Entries.Insert(index, medianEntry);
				node.Parent.Children.Insert(index + 1, newNode);
				//! Проверить необходимость сплита для node.Parent
				if (node.Parent.NeedSplit)
					Split(node.Parent);
			}
		}
		#endregion

		/// <summary>
		/// Returns the index of the entry with the key, or the bitwise complement of the insertion
		/// point, as the callers' use of ~ shows.
		/// </summary>
		private int BinarySearch(EntriesList<TK, TV> entries, TK key)
		{
			return Algorithms.BinarySearch<IEntry<TK, TV>, EntryComparable<TK, TV>>(entries,
				new EntryComparable<TK, TV>(key, comparer));
		}
		#endregion // Methods
	}
}
