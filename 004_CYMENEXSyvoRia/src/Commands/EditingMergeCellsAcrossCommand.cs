/*
 * Merges a range row by row (MergeCellsMode.ByRows), so each row becomes its own merged region
 * instead of one block. It also redefines the value-loss check so that it tests each row
 * separately.
 */
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
 
 
 
 
 
namespace CYMENEX.SyvoRia.Commands {
	#region EditingMergeCellsAcrossCommand
	public class EditingMergeCellsAcrossCommand : EditingMergeCellsCommandBase {
		public EditingMergeCellsAcrossCommand(ISpreadsheetControl control) : base(control) { }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingMergeCellsAcross; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingMergeCellsAcrossDescription; } }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.EditingMergeCellsAcross; } }
		public override string ImageName { get { return "EditingMergeCellsAcross"; } }
		protected override string SvgImageName => "MergeAcross"; 
		/// <summary>
		/// Checks each row as its own sub-range, because each row keeps its own value; for a range
		/// three rows high it tests rows 0, 1 and 2 and returns true at the first row the base
		/// check flags. A range of height 0 returns false.
		/// </summary>
		protected override bool WillOverrideCellValues(CellRange range) {
			for (int rowIndex = 0; rowIndex < range.Height; rowIndex++)
				if (base.WillOverrideCellValues(range.GetSubRowRange(rowIndex, rowIndex)))
					return true;
			return false;
		}
		protected override void ModifyCore(CellRangeBase range) {
			ActiveSheet.MergeCells(range, true, MergeCellsMode.ByRows, ErrorHandler);
		}
	}
	#endregion
}
