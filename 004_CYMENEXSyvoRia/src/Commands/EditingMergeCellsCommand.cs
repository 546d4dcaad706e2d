/*
 * Merges the whole range given to ModifyCore into a single merged region through the sheet's
 * MergeCells, passing along the command's error handler; the remaining behaviour comes from
 * EditingMergeCellsCommandBase.
 */
using CYMENEX.ComponentModel;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
 
 
 
namespace CYMENEX.SyvoRia.Commands {
	#region EditingMergeCellsCommand
	public class EditingMergeCellsCommand : EditingMergeCellsCommandBase {
		public EditingMergeCellsCommand(ISpreadsheetControl control) : base(control) { }
		#region Properties
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingMergeCells; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingMergeCellsDescription; } }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.EditingMergeCells; } }
		public override string ImageName { get { return "EditingMergeCells"; } }
		protected override string SvgImageName => "MergeCells"; 
		#endregion
		/// <summary>
		/// This call takes no mode argument, unlike the across command's ByRows call.
		/// </summary>
		protected override void ModifyCore(CellRangeBase range) {
			ActiveSheet.MergeCells(range, ErrorHandler);
		}
	}
	#endregion
}
