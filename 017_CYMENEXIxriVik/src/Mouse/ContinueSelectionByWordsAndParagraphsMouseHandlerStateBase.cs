/*
 * Extends range selection so a drag that reaches table cells hands control to another state. Each
 * mouse move compares the cell under the pointer with StartCell and switches to a
 * subclass-supplied row state, a cell state, or falls back to base range logic.
 */
using System;
using System.Drawing;
using CYMENEX.Portable.Input;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;

namespace CYMENEX.IxriVik.Mouse {
	#region ContinueSelectionByWordsAndParagraphsMouseHandlerStateBase
	public abstract class ContinueSelectionByWordsAndParagraphsMouseHandlerStateBase : ContinueSelectionByRangesMouseHandlerState {
		/// <summary>
		/// Subclasses pick which row-selection state to use, seeded with the nesting level of the
		/// table under the pointer.
		/// </summary>
		protected internal abstract ContinueSelectionByTableRowsMouseHandlerStateBase GetNewMouseHandlerState(RichEditMouseHandler mouseHandler, BoxAccessor initialBoxAccessor, RichEditHitTestResultCore initialHitTestResult, int nestingLevel);
		protected ContinueSelectionByWordsAndParagraphsMouseHandlerStateBase(RichEditMouseHandler mouseHandler, BoxAccessor initialBoxAccessor, RichEditHitTestResultCore initialHitTestResult)
			: base(mouseHandler, initialBoxAccessor, initialHitTestResult) {
		}
		protected internal override void ContinueSelection(PortableMouseEventArgs e) {
		   Point mousePosition = new Point(e.X, e.Y);
		   TableCell hitTestCell = GetCurrentCell(mousePosition);
		   // Row mode starts when the drag began outside any table and now hits a cell, or when
		   // both cells exist but their tables differ in NestedLevel, e.g. start at level 1,
		   // pointer at level 2.
		   if ((hitTestCell != null && StartCell == null) || (StartCell != null && hitTestCell != null && StartCell.Table.NestedLevel != hitTestCell.Table.NestedLevel)) {
			   RichEditHitTestResultCore hitTestResult = GetHitTestResult(mousePosition);
			   // With no table row hit, control falls through to the cell comparison below.
			   if (hitTestResult.TableRow != null) {
				   int nestingLevel = hitTestResult.TableRow.Row.Table.NestedLevel;
				   MouseHandler.SwitchStateCore(GetNewMouseHandlerState(MouseHandler, InitialBoxAccessor, InitialHitTestResult, nestingLevel), mousePosition);
				   return;
			   }
		   }
		   // Cells are compared by reference, so staying in the start cell keeps the base range
		   // selection.
		   if (hitTestCell != null && StartCell != null && !Object.ReferenceEquals(hitTestCell, StartCell)) {
			   MouseHandler.SwitchStateCore(new ContinueSelectionByTableCellsMouseHandlerState(MouseHandler, InitialBoxAccessor, InitialHitTestResult), mousePosition);
		   }
		   else
			   base.ContinueSelection(e);
		}
	}
	#endregion
}
