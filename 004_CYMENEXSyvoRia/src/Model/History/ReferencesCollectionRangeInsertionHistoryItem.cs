/*
 * Replays a range insertion on the calculation chain's references collection along one axis: redo
 * processes the insertion and undo processes the removal of the same range. Both first replace
 * RemovedStaticReferences with an empty list, and neither passes modified regions, unlike the
 * removal item.
 */
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;
using CYMENEX.SyvoRia.Utils.Trees;

namespace CYMENEX.SyvoRia.Model.History {
	public class ReferencesCollectionRangeInsertionHistoryItem : SpreadsheetHistoryItem {
		readonly Axis axis;
		readonly CellRange insertedRange;
		public ReferencesCollectionRangeInsertionHistoryItem(Worksheet worksheet, Axis axis, CellRange insertedRange) : base(worksheet) {
			this.axis = axis;
			this.insertedRange = insertedRange.Clone();
		}
		protected override void RedoCore() {
			Workbook.CalculationChain.ReferencesCollection.RemovedStaticReferences = new System.Collections.Generic.List<RemovedReferenceWrapper>();
			Workbook.CalculationChain.ReferencesCollection.ProcessRangeInsertion(insertedRange, axis, null, false);
		}
		protected override void UndoCore() {
			Workbook.CalculationChain.ReferencesCollection.RemovedStaticReferences = new System.Collections.Generic.List<RemovedReferenceWrapper>();
			Workbook.CalculationChain.ReferencesCollection.ProcessRangeRemoval(insertedRange, axis, null, false);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			// The axis is written as a single byte, while the removal item writes it as an int, so
			// each reader has to match its own item.
			writer.Write((byte)axis);
			writer.Write(insertedRange);
		}
		public override string ToString() {
			return string.Format("Range insertion RC HI, axis {0}, inserted range {1}", axis, insertedRange);
		}
	}
}
