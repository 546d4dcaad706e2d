/*
 * R-tree of referenced rectangles whose values are dependents sets, with a reverse index from each
 * dependent cell to the entries listing it. Insert and AddEntryForDependent fill the index. Remove
 * then reaches a cell's entries directly instead of searching the tree, and deletes any entry
 * whose set becomes empty.
 */
using System;
using System.Collections.Generic;
#pragma warning disable 1591

using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model
{
	public class VolatileReferencesTree : RTree2D<ChainPrecedentHashSet>
	{
		private readonly Dictionary<ICell, HashSet<Entry<ChainPrecedentHashSet>>> entriesOfDependents;

		public VolatileReferencesTree() : base()
		{
			entriesOfDependents = new Dictionary<ICell, HashSet<Entry<ChainPrecedentHashSet>>>();
		}

		#region Methods

		public void Insert(ICell cell, ChainPrecedentHashSet dependentsList, Rectangle rectangle)
		{
			Entry<ChainPrecedentHashSet> newEntry = new Entry<ChainPrecedentHashSet>(
				rectangle.ColumnIndex, rectangle.RowIndex, rectangle.Width, rectangle.Height, dependentsList);
			InsertInternal(newEntry, Root, IsReinsertNeeded);
			AddEntryForDependent(cell, newEntry);
		}

		/// <summary>
		/// Returns one for each entry the cell was removed from, e.g. 3 for a cell in three
		/// entries; throws if the index names an entry whose set lacks the cell.
		/// </summary>
		public int Remove(ICell cell)
		{
			int removedReferences = 0;
			if (entriesOfDependents.ContainsKey(cell))
			{
				foreach (Entry<ChainPrecedentHashSet> entry in entriesOfDependents[cell])
				{
					ChainPrecedentHashSet dependents = entry.Value;
					if (dependents.Remove(cell))
					{
						if (dependents.Count == 0)
							Delete(entry);
						removedReferences++;
					}
					else
						throw new InvalidOperationException($"Error in ReferencesCollection: " +
							$"in VolatileReferencesCollection cell {cell.Key} is refered to be presented in entry {entry}, but it isn't.");
				}

				entriesOfDependents.Remove(cell);
			}
			return removedReferences;
		}

		/// <summary>
		/// The per-cell HashSet records an entry once even if it is added twice.
		/// </summary>
		public void AddEntryForDependent(ICell cell, Entry<ChainPrecedentHashSet> entry)
		{
			if (entriesOfDependents.ContainsKey(cell))
				entriesOfDependents[cell].Add(entry);
			else
				entriesOfDependents.Add(cell, new HashSet<Entry<ChainPrecedentHashSet>>() { entry });
		}

		/// <summary>
		/// Searches with a 1 by 1 rectangle at the key, so entries covering that cell match, and
		/// flattens their sets into cells; the range overload instead adds whole sets for entries
		/// touching the range.
		/// </summary>
		public virtual void GetDependents(CellKey cellKey, ICollection<ICell> dependents)
		{
			foreach (ChainPrecedentHashSet entryDependents in SearchAllEnumerable(new Rectangle(cellKey.ColumnIndex, cellKey.RowIndex, 1, 1),
				IntersectionCheckResult.MatchContains))
				foreach (ICell cell in entryDependents)
					dependents.Add(cell);
		}

		public virtual void GetDependents(CellRange range, ICollection<IChainPrecedent> dependents)
		{
			foreach (ChainPrecedentHashSet entryDependents in SearchAllEnumerable(new Rectangle(range),
				IntersectionCheckResult.Contacts))
				dependents.Add(entryDependents);
		}
		#endregion
	}
}
