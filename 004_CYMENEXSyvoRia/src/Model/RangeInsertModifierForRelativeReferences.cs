/*
 * Applies a row or column insertion to relative-reference entries in an R-tree. Entries touching
 * the extended region get their absolute corners shifted, and their tree rectangles are then
 * brought back in line with the corners.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils.Trees;
#pragma warning disable 1591

namespace CYMENEX.SyvoRia.Model
{
	public class RangeInsertModifierForRelativeReferences : ModifierForRelativeReferencesBase
	{
		public RangeInsertModifierForRelativeReferences(Axis axis, int shift,
			RegionBounds insertedRegion, bool saveCellsForRenew)
			: base(axis, shift, insertedRegion, saveCellsForRenew)
		{ }

		/// <summary>
		/// Matching entries are collected first; then each is resized and its parent is condensed right
		/// away.
		/// </summary>
		public void OnRangeInsert(DefinedNameRelativeReferencesTree tree)
		{
			// Buffering the search results means its enumeration is not running while ResizeNode
			// and CondenseNode change the tree.
			var entries = new List<Entry<RelativeReferenceValue>>();
			foreach (Entry<RelativeReferenceValue> found in 
				tree.SearchAllEntriesEnumerable(new Rectangle(ExtendedRegion), IntersectionCheckResult.Contacts))
				entries.Add(found);
			foreach (Entry<RelativeReferenceValue> entry in entries)
			{
				if (ProcessEntry(entry))
				{
					entry.Value.Corners.ResizeNode(entry);
					tree.CondenseNode(entry.Parent);
				}
			}
		}

		private bool ProcessEntry(Entry<RelativeReferenceValue> entry)
		{
			// Dependents are saved for every touched entry, even one whose corners don't move.
			SaveCellsForRenews(entry.Value.DependentsList);
			return entry.Value.Corners.OnRangeInsert(ExtendedRegion, Axis, Shift);
		}
	}
}
