/*
 * Works out where the caret goes when a selection is extended one line up. It builds on the plain
 * line-up calculator and reads and writes the document model's selected-cell structure. When more
 * than one cell is selected, it makes the caret leave the current cell more readily.
 */
#region Using Directives

using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Tables.Native;

#endregion

namespace CYMENEX.IxriVik.Commands.Internal
{
	#region ExtendNextCaretPositionLineUpCalculator
	public class ExtendNextCaretPositionLineUpCalculator : NextCaretPositionLineUpCalculator
	{
		public ExtendNextCaretPositionLineUpCalculator(IRichEditControl control, TableCellViewInfo cellViewInfo)
			: base(control, cellViewInfo)
		{
		}
		protected CYMENEX.IxriVik.Model.Selection Selection { get { return Control.InnerDocumentServer.DocumentModel.Selection; } }
		protected CYMENEX.IxriVik.Tables.Native.ISelectedTableStructureBase SelectedCells { get { return Selection.SelectedCells; } set { Selection.SelectedCells = value; } }
		/// <summary>
		/// When no better target exists, the caret falls back to the start of the active piece
		/// table's first paragraph.
		/// </summary>
		protected internal override DocumentModelPosition GetDefaultPosition()
		{
			return DocumentModelPosition.FromParagraphStart(ActivePieceTable, ActivePieceTable.Paragraphs.First.Index);
		}
		protected internal override bool ShouldJumpToNextCellInCurrentTable(bool shouldJumpToCellInNestedTable, TableCellViewInfo nextCell, bool isLastOrFirstLayoutRowInCell)
		{
			bool result = base.ShouldJumpToNextCellInCurrentTable(shouldJumpToCellInNestedTable, nextCell, isLastOrFirstLayoutRowInCell);
			// When the selection holds only a starting cell, the base decision stands as it is.
			if (Selection.SelectedCells is StartSelectedCellInTable)
				return result;
			SelectedCellsCollection selectedCells = (SelectedCellsCollection)Selection.SelectedCells;
			bool selectedOnlyOneCell = selectedCells.SelectedOnlyOneCell;
			if (result)
				return true;
			// Otherwise the base decision is widened: with several cells selected and a next cell
			// present, the caret jumps even where the base said no.
			return !selectedOnlyOneCell && nextCell != null;
		}
	}
	#endregion
}
