/*
 * Inserts a table column to the right of the selection, using a right-side core command and a
 * pattern cell found at the selection's end.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands.Internal;
namespace CYMENEX.IxriVik.Commands {
	#region InsertTableColumnToTheRightCommand
	public class InsertTableColumnToTheRightCommand : InsertTableColumnCommandBase {
		#region Construtors
		public InsertTableColumnToTheRightCommand(IRichEditControl control)
			: base(control) {
		}
		#endregion
		#region Properties
		[Description("Gets the ID of the InsertTableColumnToTheRightCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertTableColumnToTheRight; } }
		#endregion
		protected override InsertTableColumnCoreCommandBase CreateInsertTableColumnCommand(IRichEditControl control) {
			return new InsertTableColumnToTheRightCoreCommand(control);
		}
		/// <summary>
		/// Uses the normalized virtual end of the whole selection rather than the first item's
		/// start, so the cell holding the last selected position becomes the pattern.
		/// </summary>
		protected internal override TableCell FindPatternCell() {
			Selection selection = this.DocumentModel.Selection;
			return ActivePieceTable.FindParagraph(selection.NormalizedVirtualEnd).GetCell();
		}
		public override string KeyTip { get { return "R"; } }
	}
	#endregion
}
