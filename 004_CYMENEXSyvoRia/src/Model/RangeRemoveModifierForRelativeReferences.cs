/*
 * Applies a row or column removal to relative-reference entries. An entry touching the extended
 * region is deleted when one of its absolute corners lies in the removed region; otherwise it is
 * shifted and resized. Deletions and node condensing wait until the search finishes, and
 * RemovedReferencesCount reports how many references the deletions dropped.
 */
using System.Collections.Generic;

using CYMENEX.SyvoRia.Utils.Trees;
#pragma warning disable 1591

namespace CYMENEX.SyvoRia.Model
{
	public class RangeRemoveModifierForRelativeReferences : ModifierForRelativeReferencesBase
	{
		private readonly RegionBounds removedRegion;
		private bool crossing;
		private int removedReferencesCount;

		public RangeRemoveModifierForRelativeReferences(Axis axis, int shift,
			RegionBounds removedRegion, bool saveCellsForRenew)
			: base(axis, shift, removedRegion, saveCellsForRenew)
		{
			this.removedRegion = removedRegion;
			this.removedReferencesCount = 0;
		}

		public bool Crossing { get { return crossing; } set { crossing = value; } }

		public int RemovedReferencesCount { get { return removedReferencesCount; } }

		public void OnRangeRemove(DefinedNameRelativeReferencesTree tree)
		{
			HashSet<Entry<RelativeReferenceValue>> entriesToDelete =
				new HashSet<Entry<RelativeReferenceValue>>();
			// A set, so a node that is parent of several resized entries is condensed once.
			HashSet<Node> parentNodes = new HashSet<Node>();
			foreach (Entry<RelativeReferenceValue> entry in
				tree.SearchAllEntriesEnumerable(new Rectangle(ExtendedRegion), IntersectionCheckResult.Contacts))
			{
				SaveCellsForRenews(entry.Value.DependentsList);
				if (ProcessEntryDelete(entry))
					entriesToDelete.Add(entry);
				else if (ProcessEntryCondense(entry))
				{
					entry.Value.Corners.ResizeNode(entry);
					parentNodes.Add(entry.Parent);
				}
			}
			foreach (Entry<RelativeReferenceValue> entry in entriesToDelete)
			{
				// A mergeable dependents list counts all its members; any other list counts as
				// one.
				if (entry.Value.DependentsList.AllowsMerging)
					removedReferencesCount += entry.Value.DependentsList.Count;
				else
					removedReferencesCount++;
				tree.Delete(entry);
			}

			foreach (Node node in parentNodes)
				tree.CondenseNode(node);
		}

		private bool ProcessEntryCondense(Entry<RelativeReferenceValue> entry)
		{
			return entry.Value.Corners.OnRangeRemove(ExtendedRegion, Axis, Shift);
		}

		/// <summary>
		/// Uses removedRegion, not the extended region: an absolute corner at row 10 when rows 8 to
		/// 12 are removed marks the entry for deletion.
		/// </summary>
		private bool ProcessEntryDelete(Entry<RelativeReferenceValue> entry)
		{
			return !entry.Value.Corners.IsFullyRelative &&
				    entry.Value.Corners.IsAnyAbsoluteInside(removedRegion);
		}
	}
}
