/*
 * Removes merged regions within the given range through the sheet's UnMergeCells. It also
 * overrides Modify so that the range goes straight to ModifyCore.
 */
using CYMENEX.ComponentModel;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
 
 
 
namespace CYMENEX.SyvoRia.Commands {
	#region EditingUnmergeCellsCommand
	public class EditingUnmergeCellsCommand : EditingMergeCellsCommandBase {
		public EditingUnmergeCellsCommand(ISpreadsheetControl control) : base(control) { }
		#region Properties
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingUnmergeCells; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingUnmergeCellsDescription; } }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.EditingUnmergeCells; } }
		public override string ImageName { get { return "EditingUnmergeCells"; } }
		protected override string SvgImageName => "UnmergeCells"; 
		#endregion
		/// <summary>
		/// Does not call base.Modify, so any work the base class does around ModifyCore is skipped
		/// for unmerging; the range is passed on unchanged.
		/// </summary>
		protected internal override void Modify(CellRangeBase range) {
			ModifyCore(range);
		}
		protected override void ModifyCore(CellRangeBase range) {
			ActiveSheet.UnMergeCells(range, ErrorHandler);
		}
	}
	#endregion
}
