/*
 * Replays a range removal on the calculation chain's references collection and keeps what the
 * removal took out so that undo can restore it. Redo resets RemovedStaticReferences to an empty
 * list and processes the removal; undo hands the saved removed references back to the collection
 * and processes an insertion of the same range with the saved modified regions. Both lists come
 * from the caller and are written field by field to the history stream.
 */
using System.Collections.Generic;

using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model.History {
	public class ReferencesCollectionRangeRemovalHistoryItem : SpreadsheetHistoryItem {
		readonly Axis axis;
		readonly CellRange removedRange;
		/// <summary>
		/// Both lists may be null; Write records a null list as a false flag, and ToString counts
		/// it as zero.
		/// </summary>
		readonly List<RemovedReferenceWrapper> removedReferences;
		readonly List<ModifiedRegionWrapper> modifiedRegions;
		public ReferencesCollectionRangeRemovalHistoryItem(Worksheet worksheet, CellRange removedRange,
			Axis axis, List<RemovedReferenceWrapper> removedReferences, List<ModifiedRegionWrapper> modifiedRegions) : base(worksheet) {
			this.removedRange = removedRange;
			this.axis = axis;
			this.removedReferences = removedReferences;
			this.modifiedRegions = modifiedRegions;
		}
		protected override void RedoCore() {
			Workbook.CalculationChain.ReferencesCollection.RemovedStaticReferences = new List<RemovedReferenceWrapper>();
			Workbook.CalculationChain.ReferencesCollection.ProcessRangeRemoval(removedRange, axis, null, false);
		}
		protected override void UndoCore() {
			// Restores saved references only when there are some: a null collection list gets a
			// copy of them, otherwise they are appended, so 2 existing plus 3 saved gives 5.
			if (removedReferences != null && removedReferences.Count > 0)
				if (Workbook.CalculationChain.ReferencesCollection.RemovedStaticReferences == null)
					Workbook.CalculationChain.ReferencesCollection.RemovedStaticReferences = new List<RemovedReferenceWrapper>(removedReferences);
				else
					Workbook.CalculationChain.ReferencesCollection.RemovedStaticReferences.AddRange(removedReferences);
			Workbook.CalculationChain.ReferencesCollection.ProcessRangeInsertion(removedRange, axis, modifiedRegions, false);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			// Layout is the axis as an int, then the range, then for each list a presence flag, a
			// count and per-entry fields.
			writer.Write((int)axis);
			writer.Write(removedRange);
			if (removedReferences == null)
				writer.Write(false);
			else {
				writer.Write(true);
				writer.Write(removedReferences.Count);
				for (int i = 0; i < removedReferences.Count; i++) {
					writer.Write(removedReferences[i].Region);
					writer.Write(removedReferences[i].CellKey.ToLong());
					writer.Write(removedReferences[i].Crossing);
					// Corner coordinates and relative flags are written, after a true flag, only
					// when there are exactly two corners; any other count writes false alone.
					if (removedReferences[i].Corners.Count == 2) {
						writer.Write(true);
						writer.Write(removedReferences[i].Corners.Corner1.Column);
						writer.Write(removedReferences[i].Corners.Corner1.Row);
						writer.Write(removedReferences[i].Corners.Corner1.ColumnIsRelative);
						writer.Write(removedReferences[i].Corners.Corner1.RowIsRelative);
						writer.Write(removedReferences[i].Corners.Corner2.Column);
						writer.Write(removedReferences[i].Corners.Corner2.Row);
						writer.Write(removedReferences[i].Corners.Corner2.ColumnIsRelative);
						writer.Write(removedReferences[i].Corners.Corner2.RowIsRelative);
					}
					else
						writer.Write(false);
				}
			}
			if (modifiedRegions == null)
				writer.Write(false);
			else {
				writer.Write(true);
				writer.Write(modifiedRegions.Count);
				for (int i = 0; i < modifiedRegions.Count; i++) {
					writer.Write(modifiedRegions[i].RegionBefore);
					writer.Write(modifiedRegions[i].RegionAfter);
					writer.Write(modifiedRegions[i].Crossing);
					writer.Write(modifiedRegions[i].EntryAfterHashcode);
				}
			}
		}
		public override string ToString() {
			int removedReferencesCount = removedReferences == null ? 0 : removedReferences.Count;
			int modifiedRegionsCount = modifiedRegions == null ? 0 : modifiedRegions.Count;
			return string.Format("Range removal RC HI, axis {0}, removed range {1}, {2} removed references, {3} modified regions", axis, removedRange, removedReferencesCount, modifiedRegionsCount);
		}
	}
}
