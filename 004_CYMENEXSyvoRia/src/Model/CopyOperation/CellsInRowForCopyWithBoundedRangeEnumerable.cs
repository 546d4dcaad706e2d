/*
 * Enumerates one row's cells for a copy like its base does, but narrows deletion of source cells:
 * a cell the base would delete is kept when any supplied bounded range contains it.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.CopyOperation {
    #region CellsInRowForCopyWithBoundedRangeEnumerable
    public class CellsInRowForCopyWithBoundedRangeEnumerable : CellsInRowForCopyEnumerable {
        readonly IList<IBoundedRange> boundedRanges;

        public CellsInRowForCopyWithBoundedRangeEnumerable(IList<IBoundedRange> boundedRange, CellRange source,
            CellRange target, Row _sourceRow, Row _targetRow, int _sourceRowIndex, int _targetRowIndex, bool reversedOrder)
            : base(source, target, _sourceRow, _targetRow, _sourceRowIndex, _targetRowIndex, reversedOrder) {
            this.boundedRanges = boundedRange;
        }

        protected override bool ShouldDeleteSourceObject(ICell sourceCell) {
            if (!base.ShouldDeleteSourceObject(sourceCell))
                return false;
            // This loop runs only when the base already chose deletion. An empty list leaves that
            // choice unchanged, and the first range that contains the cell ends the scan.
            foreach (var boundedRange in boundedRanges)
                if (boundedRange.Range.ContainsCell(sourceCell))
                    return false;
            return true;
        }
    }
    #endregion
}
