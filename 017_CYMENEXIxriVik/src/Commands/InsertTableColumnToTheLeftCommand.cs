/*
 * Inserts a table column to the left of the selection. A core command made by
 * CreateInsertTableColumnCommand does the actual insertion, and FindPatternCell supplies the cell
 * that the base class works from.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands.Internal;
namespace CYMENEX.IxriVik.Commands {
	#region InsertTableColumnToTheLeftCommand
	public class InsertTableColumnToTheLeftCommand : InsertTableColumnCommandBase {
		#region Construtors
		public InsertTableColumnToTheLeftCommand(IRichEditControl control)
			: base(control) {
		}
		#endregion
		#region Properties
		[Description("Gets the ID of the InsertTableColumnToTheLeftCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertTableColumnToTheLeft; } }
		#endregion
		protected override InsertTableColumnCoreCommandBase CreateInsertTableColumnCommand(IRichEditControl control) {
			return new InsertTableColumnToTheLeftCoreCommand(control);
		}
		/// <summary>
		/// Takes the cell that holds the paragraph at the normalized start of the first selection
		/// item, so the start of the selection sets the pattern.
		/// </summary>
		protected internal override TableCell FindPatternCell() {
			Selection selection = this.DocumentModel.Selection;
			return ActivePieceTable.FindParagraph(selection.First.NormalizedStart).GetCell();
		}
		public override string KeyTip { get { return "L"; } }
	}
	#endregion
}
