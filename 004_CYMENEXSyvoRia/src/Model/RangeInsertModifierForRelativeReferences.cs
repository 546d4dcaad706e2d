using CYMENEX.SyvoRia.Utils.Trees;
#pragma warning disable 1591

namespace CYMENEX.SyvoRia.Model
{
	/// <summary>
	/// Shifts absolute corners of defined-name references that lie in the extended region by Shift
	/// along Axis, then refits each entry's rectangle.
	/// </summary>
	public class RangeInsertModifierForRelativeReferences : ModifierForRelativeReferencesBase
	{
		public RangeInsertModifierForRelativeReferences(Axis axis, int shift,
			RegionBounds insertedRegion, bool saveCellsForRenew)
			: base(axis, shift, insertedRegion, saveCellsForRenew)
		{ }

		/// <summary>
		/// An entry is resized while the search is still running, and its parent is condensed right
		/// away, so the tree changes during enumeration.
		/// </summary>
		public void OnRangeInsert(DefinedNameRelativeReferencesTree tree)
		{
			foreach (Entry<RelativeReferenceValue> entry in 
				tree.SearchAllEntriesEnumerable(new Rectangle(ExtendedRegion), IntersectionCheckResult.Contacts))
			{
				if (ProcessEntry(entry))
				{
					entry.Value.Corners.ResizeNode(entry);
					tree.CondenseNode(entry.Parent);
				}
			}
		}

		/// <summary>
		/// Dependents are recorded before the corners move, so even an entry that ends up unchanged
		/// has its cells listed.
		/// </summary>
		private bool ProcessEntry(Entry<RelativeReferenceValue> entry)
		{
			SaveCellsForRenews(entry.Value.DependentsList);
			return entry.Value.Corners.OnRangeInsert(ExtendedRegion, Axis, Shift);
		}
	}
}
