/*
 * Tracks, per referenced sheet, which cells depend on which cell ranges, using one R-tree per
 * sheet whose values are sets of dependent cells. Registering and unregistering only enqueue work
 * on a concurrent queue. The trees change only in ProcessReferencesQueue, so queries see a change
 * after that call. The crossing flag, fixed at construction, picks the tree and dependents-set
 * subtypes. Each new entry also hands its dependents set to the formula info of the existing cells
 * in its range.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model
{
	public class VolatileReferencesCollection
	{
		private readonly ReferencesCollection referencesCollection;
		/// <summary>
		/// Keyed by the sheet id of the referenced range, not of the dependent cell; a tree is
		/// created on the first registration for that sheet.
		/// </summary>
		private readonly Dictionary<int, VolatileReferencesTree> trees;
		private readonly bool crossing;
		/// <summary>
		/// Running total: plus one for each registration that adds or merges a cell, minus what
		/// tree removals report. Clear resets it, and CountReferences recounts from the trees
		/// instead.
		/// </summary>
		int referencesCount;
		private readonly ConcurrentQueue<CellWithRegionWrapper> referencesQueue;

		public VolatileReferencesCollection(ReferencesCollection referencesCollection, bool crossing)
		{
			this.referencesCollection = referencesCollection;
			this.crossing = crossing;
			this.referencesCount = 0;
			this.referencesQueue = new ConcurrentQueue<CellWithRegionWrapper>();
			this.trees = new Dictionary<int, VolatileReferencesTree>();
		}

		public int TreesCount { get { return trees.Count; } }

		public int EntriesCount { get { return CountEntries(); } }

		public int ReferencesCount { get { return referencesCount; } }

		public Dictionary<int, VolatileReferencesTree> Trees { get { return trees; } }

		protected DocumentModel Workbook { get { return referencesCollection.Workbook; } }

		/// <summary>
		/// For an array formula, each existing cell of its range is registered separately, all
		/// against the same sheet and rectangle.
		/// </summary>
		public void RegisterReference(ICell cell, CellRange range)
		{
			int sheetId = range.SheetId;
			Rectangle rectangle = new Rectangle(range);
			if (cell.HasFormula && cell.FormulaInfo.FormulaType == FormulaType.Array)
			{
				foreach (ICell innerCell in GetArrayFormulaCellsEnumerable(cell))
					RegisterReference(innerCell, sheetId, rectangle);
			}
			else
				RegisterReference(cell, sheetId, rectangle);
		}

		/// <summary>
		/// Only enqueues; nothing is visible until ProcessReferencesQueue runs.
		/// </summary>
		public void RegisterReference(ICell cell, int sheetId, Rectangle rectangle)
		{
			referencesQueue.Enqueue(new CellWithRegionWrapper(cell, sheetId, rectangle));
		}

		private void RegisterReferenceCore(ICell cell, int sheetId, Rectangle rectangle)
		{
			// Three cases: with no tree yet, it creates one and inserts; with no entry of exactly
			// this rectangle, it inserts; with an exact match, the cell is indexed and counted
			// only if MergeWith returns true.
			if (!trees.TryGetValue(sheetId, out VolatileReferencesTree tree))
			{
				tree = CreateTree(sheetId);
				RegisterNewEntry(tree, cell, sheetId, rectangle);
				referencesCount++;
			}
			else
			{
				Entry<ChainPrecedentHashSet> existingEntry = tree.SearchEntry(rectangle, IntersectionCheckResult.Match);
				if (existingEntry == null)
				{
					RegisterNewEntry(tree, cell, sheetId, rectangle);
					referencesCount++;
				}
				else if (existingEntry.Value.MergeWith(cell))
				{
					tree.AddEntryForDependent(cell, existingEntry);
					referencesCount++;
				}
			}
		}

		public void ProcessReferencesQueue()
		{
			// Drains in FIFO order, so a registration followed by a removal of the same cell ends
			// with the cell removed; a failed TryDequeue just retries while items remain.
			while (!referencesQueue.IsEmpty)
			{
				if (referencesQueue.TryDequeue(out CellWithRegionWrapper cellWithRegion))
				{
					if (cellWithRegion.Registration)
						RegisterReferenceCore(cellWithRegion.Cell, cellWithRegion.SheetId, cellWithRegion.Rectangle);
					else
						UnregisterReferencesCore(cellWithRegion.Cell);
				}
			}

			List<string> integrityProblems;
			integrityProblems = FullIntegrityCheck(CheckIntegrityFlags.AllowZeroSheetCount);
		}

		public void UnregisterReferences(ICell cell)
		{
			// Enqueues single-cell wrappers, which ProcessReferencesQueue routes by their
			// Registration flag; array formulas expand to their existing cells as in
			// RegisterReference.
			if (cell.HasFormula && cell.FormulaInfo.FormulaType == FormulaType.Array)
			{
				foreach (ICell innerCell in GetArrayFormulaCellsEnumerable(cell))
					referencesQueue.Enqueue(new CellWithRegionWrapper(innerCell));
			}
			else
				referencesQueue.Enqueue(new CellWithRegionWrapper(cell));
		}

		private void UnregisterReferencesCore(ICell cell)
		{
			// The referenced sheets can't be told from the cell, so every tree is asked to remove
			// it.
			foreach (VolatileReferencesTree tree in trees.Values)
				referencesCount -= tree.Remove(cell);
		}

		/// <summary>
		/// Adds to the caller's collection without clearing it; a sheet with no tree adds nothing.
		/// </summary>
		public void GetDependents(CellKey cellKey, ICollection<ICell> dependents)
		{
			int sheetId = cellKey.SheetId;
			if (trees.ContainsKey(sheetId))
				trees[sheetId].GetDependents(cellKey, dependents);
		}

		public void GetDependents(CellRange range, ICollection<IChainPrecedent> collection)
		{
			int sheetId = range.SheetId;
			if (trees.ContainsKey(sheetId))
				trees[sheetId].GetDependents(range, collection);
		}

		public void AddDependents(ICell cell)
		{
			// Each entry whose rectangle matches or contains the cell's single-cell rectangle
			// hands its dependents set to the cell's formula info.
			if (trees.TryGetValue(cell.SheetId, out VolatileReferencesTree tree))
			{
				Rectangle cellPosition = new Rectangle(cell.Key);
				foreach (ChainPrecedentHashSet dependents in tree.SearchAllEnumerable(cellPosition, IntersectionCheckResult.MatchContains))
					cell.FormulaInfo.AddDependents(dependents);
			}
		}

		public List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags)
		{
			List<string> result = new List<string>();
			foreach (int sheetId in trees.Keys)
			{
				result.AddRange(trees[sheetId].FullIntegrityCheck(checkFlags));
				// Besides the tree's own checks, reports each dependent that isn't an ICell.
				foreach (Entry<ChainPrecedentHashSet> entry in trees[sheetId].GetAllEntriesEnumerable())
				{
					foreach (IChainPrecedent dependent in entry.Value)
					{
						if (!(dependent is ICell))
							result.Add($"In References Collection, in Volatile References Collection " +
								$"in tree with SID {sheetId} entry with region {entry.GetRectangleAsString()} has in its list " +
								$"an item of type {dependent.GetType()} ({dependent.ToString()}.");
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Lazy, so the tree is searched as the caller iterates. Mergeable sets are flattened into
		/// their cells; any other dependent is itself returned as a cell.
		/// </summary>
		public IEnumerable<ICell> GetAffectedCellsEnumerable(CellRange range)
		{
			if (trees.ContainsKey(range.SheetId))
			{
				foreach (IChainPrecedent dependents in trees[range.SheetId].
						SearchAllEnumerable(new Rectangle(range), IntersectionCheckResult.Contacts))
					if (dependents.AllowsMerging)
						foreach (ICell cell in (ChainPrecedentHashSet)dependents)
							yield return cell;
					else
						yield return (ICell)dependents;
			}
		}

		protected VolatileReferencesTree CreateTree(int sheetId)
		{
			VolatileReferencesTree tree;
			if (crossing)
				tree = new VolatileReferencesWithCrossingTree();
			else
				tree = new VolatileReferencesTree();
			trees.Add(sheetId, tree);

			return tree;
		}

		public List<string> GetAllReferencesAsStringList()
		{
			List<string> result = new List<string>();
			if (trees.Count > 0)
			{
				string crossingString = crossing ? ", crossing" : "";
				foreach (int key in trees.Keys)
				{
					foreach (Entry<ChainPrecedentHashSet> entry in trees[key].GetAllEntriesEnumerable())
					{
						RegionBounds bounds = new RegionBounds(entry);
						foreach (ICell cell in entry.Value)
							result.Add($"{cell.Position} (SID {cell.SheetId}) dynamically refs " +
								$"{bounds.ToCellrangeString()} (SID {key}){crossingString}, ({bounds})");
					}
				}
			}

			return result;
		}

		public void RemoveEmptyTrees()
		{
			// Keys are copied first because removing from a Dictionary while enumerating its keys
			// throws.
			int[] keys = new int[trees.Count];
			trees.Keys.CopyTo(keys, 0);
			foreach (int key in keys)
				if (trees[key].Count == 0)
					trees.Remove(key);
		}

		/// <summary>
		/// Leaves the queue untouched, so pending items are applied at the next
		/// ProcessReferencesQueue.
		/// </summary>
		public void Clear()
		{
			trees.Clear();
			referencesCount = 0;
		}

		private int CountEntries()
		{
			int result = 0;
			foreach (VolatileReferencesTree tree in trees.Values)
				result += tree.Count;
			return result;
		}

		public override string ToString()
		{
			string result = "Volatile references collection";
			if (crossing)
				result += " with crossing";
			result += $", trees: {TreesCount}, entries: {EntriesCount}, references: {ReferencesCount}";
			return result;
		}

		/// <summary>
		/// Yields the cells of the array formula at the cell's position, or just the cell when none
		/// is found there.
		/// </summary>
		IEnumerable<ICell> GetArrayFormulaCellsEnumerable(ICell topLeftCell)
		{
			ArrayFormula formula = topLeftCell.Worksheet.ArrayFormulas.GetByCellPosition(topLeftCell.Position);
			if (formula != null)
			{
				foreach (ICell innerCell in formula.Range.GetExistingCellsEnumerable())
					yield return innerCell;
			}
			else
				yield return topLeftCell;
		}

		protected void RegisterNewEntry(VolatileReferencesTree tree, ICell cell, int sheetId, Rectangle rectangle)
		{
			ChainPrecedentHashSet dependentsList;
			if (!crossing)
				dependentsList = new ChainPrecedentHashSet(cell);
			else
				dependentsList = new ChainPrecedentHashSetWithCrossing(cell);
			// The same set object goes into the tree and to the formula info of each existing cell
			// in the range that has one, so both hold one shared set.
			tree.Insert(cell, dependentsList, rectangle);
			CellRange range = rectangle.ToCellRange(Workbook.GetSheetById(sheetId));
			foreach (ICell innerCell in range.GetExistingCellsEnumerable())
				if (innerCell.FormulaInfo != null)
					innerCell.FormulaInfo.AddDependents(dependentsList);
		}

		/// <summary>
		/// Recounts by summing the sizes of every set in every tree, apart from referencesCount.
		/// </summary>
		public int CountReferences()
		{
			int result = 0;
			foreach (VolatileReferencesTree tree in trees.Values)
			{
				foreach (ChainPrecedentHashSet dependents in tree)
				{
					result += dependents.Count;
				}
			}

			return result;
		}

		public List<string> CountReferencesPerTree()
		{
			List<string> result = new List<string>();
			foreach (int key in trees.Keys)
			{
				int references = 0;
				foreach (ChainPrecedentHashSet dependents in trees[key])
				{
					references += dependents.Count;
				}

				result.Add($"tree with sheet ID {key} has references {references}, has entries {trees[key].Count}");
			}
			return result;
		}

		public List<string> CountDoublingCells()
		{
			List<string> result = new List<string>();
			foreach (int key in trees.Keys)
			{
				foreach (Entry<ChainPrecedentHashSet> entry in trees[key].GetAllEntriesEnumerable())
				{
					// Counts occurrences within each entry and reports each cell seen more than
					// once.
					Dictionary<ICell, int> dictionary = new Dictionary<ICell, int>();

					foreach (ICell cell in entry.Value)
						if (dictionary.ContainsKey(cell))
							dictionary[cell]++;
						else
							dictionary.Add(cell, 1);

					foreach (ICell cell in dictionary.Keys)
						if (dictionary[cell] > 1)
							result.Add($"In tree with SID {key} entry with region {entry.GetRectangleAsString()} " +
								$"cell {cell} is presented {dictionary[cell]} times.");
				}
			}
			return result;
		}
	}
}
