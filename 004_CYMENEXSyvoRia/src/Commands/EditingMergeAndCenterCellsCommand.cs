/*
 * Toggles the merge state of the selection: if any selected range overlaps an existing merged
 * region, every range is unmerged; otherwise each range is merged and its content is forced to
 * horizontal center alignment. BeforeModifying decides which way to go once, and ModifyCore then
 * applies that decision to each range it is given.
 */
using System.Collections.Generic;
using CYMENEX.ComponentModel;
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
 
 
 
 
namespace CYMENEX.SyvoRia.Commands {
	#region EditingMergeAndCenterCellsCommand
	public class EditingMergeAndCenterCellsCommand : EditingMergeCellsCommandBase {
		/// <summary>
		/// True when the selection already touched a merged region; it is set only in
		/// BeforeModifying, so if ModifyCore runs without it being called first, the flag stays
		/// false and the command merges.
		/// </summary>
		bool unmerge;
		public EditingMergeAndCenterCellsCommand(ISpreadsheetControl control) : base(control) { }
 
		#region Properties
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingMergeAndCenterCells; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingMergeAndCenterCellsDescription; } }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.EditingMergeAndCenterCells; } }
		public override string ImageName { get { return "EditingMergeAndCenterCells"; } }
		protected override string SvgImageName => "Merge&Center"; 
		#endregion
 
		protected internal override void BeforeModifying() {
			// The decision is made once for the whole selection, so the ranges are either all
			// unmerged or all merged.
			this.unmerge = AreMergedCellsInSelection();
		}
 
		/// <summary>
		/// Returns true at the first selected range whose intersecting merged regions are non-null
		/// and non-empty; an empty selection returns false.
		/// </summary>
		bool AreMergedCellsInSelection() {
			foreach (CellRange range in Selection.SelectedRanges) {
				IList<CellRange> mergedCells = ActiveSheet.MergedCells.GetMergedCellRangesIntersectsRange(range);
				if (mergedCells != null && mergedCells.Count > 0)
					return true;
			}
			return false;
		}
 
		protected override void ModifyCore(CellRangeBase range) {
			if (unmerge) {
				CellUnmergeCommand cmd = new CellUnmergeCommand(ActiveSheet, range, ErrorHandler);
				cmd.Execute();
			} else {
				CellMergeCommand cmd = new CellMergeCommand(ActiveSheet, range, true, MergeCellsMode.Default, ErrorHandler);
				// Only the merge branch sets alignment, so unmerging leaves the existing alignment
				// as it is.
				cmd.ForceAlignment = XlHorizontalAlignment.Center;
				cmd.Execute();
			}
		}
	}
	#endregion
}
