/*
 * Selection contract for a sheet view that exposes the active cell, selected ranges and active
 * range, together with commands that set, expand or move the selection.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
    #region ISetSelectionProvider
    public interface ISetSelectionProvider {
        CellPosition ActiveCell { get; }
        IList<CellRange> SelectedRanges { get; }
        CellRange ActiveRange { get; }

        /// <summary>
        /// Takes base range types and can widen them to cover merged cells; the list form returns a
        /// bool, while the single-range form returns nothing.
        /// </summary>
        bool SetSelectedRanges(IList<CellRangeBase> ranges, bool expandToMergedCellSize);
        void SetSelection(CellRangeBase range, bool expandToMergedCellSize);
        /// <summary>
        /// Expand commands grow the current range, move commands reposition the active cell or
        /// selection, and data-edge variants stop at a data boundary.
        /// </summary>
        bool ExpandDown();
        bool ExpandDownToDataEdge();
        bool ExpandActiveRangeDown(CellPosition position);
        bool ExpandLeft();
        bool ExpandLeftToDataEdge();
        bool ExpandActiveRangeUp(CellPosition position);
        bool ExpandRightToDataEdge();
        /// <summary>
        /// Cycles the active range among the selected ranges; SelectPreviousActiveRange goes the
        /// other way.
        /// </summary>
        bool SelectNextActiveRange();
        bool ExpandUpToDataEdge();
        bool ExpandToLeftColumn();
        bool ExpandRight();
        bool ExpandToLastUsedCell();
        bool ExpandToTopLeftCell();
        bool ExpandUp();
        bool MoveActiveCellDown();
        bool MoveActiveCellLeft();
        bool MoveActiveCellRight();
        bool MoveActiveCellUp();
        bool MoveActiveCellToNextCorner();
        bool MoveDown();
        bool MoveDownToDataEdge();
        bool MoveLeft();
        bool MoveLeftToDataEdge();
        bool MoveRight();
        /// <summary>
        /// Overloads SetSelection with a single position and, unlike the range form, returns a
        /// bool.
        /// </summary>
        bool SetSelection(CellPosition activeCellPosition);
        bool MoveRightToDataEdge();
        bool MoveToLastUsedCell();
        bool MoveToLeftColumn();
        bool MoveToTopLeftCell();
        bool MoveUp();
        bool MoveUpToDataEdge();
        bool SelectActiveCell();
        bool SelectEntireColumns();
        bool SelectEntireRows();
        bool SelectAll();
        bool SelectPreviousActiveRange();
    }
    #endregion
}
