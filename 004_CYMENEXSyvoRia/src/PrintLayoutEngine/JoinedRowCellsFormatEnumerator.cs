/*
 * Merges two row-format enumerators, each expected to yield rows in ascending row index, into one
 * sequence of JoinedRowCellsFormat values. A row found on both sides pairs both formats. A row
 * found on one side only is paired with RowCellsFormat.Empty on the other side. RowIndex follows
 * the row of the value just yielded.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using System.Collections;
    using CYMENEX.Utils;

    public class JoinedRowCellsFormatEnumerator : IRowCellsFormatEnumerator {
        readonly IRowCellsFormatEnumerator primaryEnumerator;
        readonly IRowCellsFormatEnumerator secondaryEnumerator;
        JoinedRowCellsFormat current;
        int rowIndex;

        /// <summary>
        /// A skip flag holds one side back for the next call, either because its current row is
        /// still pending or because it has already returned false. MoveNext then reuses that side's
        /// stored result instead of advancing it.
        /// </summary>
        bool skipMovePrimary, skipMoveSecondary;
        bool lastMovePrimaryResult, lastMoveSecondaryResult;

        public JoinedRowCellsFormatEnumerator(IRowCellsFormatEnumerator primaryEnumerator, IRowCellsFormatEnumerator secondaryEnumerator) {
            Guard.ArgumentNotNull(primaryEnumerator, "primaryEnumerator");
            Guard.ArgumentNotNull(secondaryEnumerator, "secondaryEnumerator");
            this.primaryEnumerator = primaryEnumerator;
            this.secondaryEnumerator = secondaryEnumerator;
            Reset();
        }

        #region IEnumerator<IRowCellsFormat> Members
        public IRowCellsFormat Current { get { return current; } }
        #endregion

        #region IRowCellsFormatEnumerator Members
        public int RowIndex { get { return rowIndex; } }
        #endregion

        #region IEnumerator Members
        object IEnumerator.Current { get { return Current; } }

        public void Dispose() { }
        public bool MoveNext() {
            lastMovePrimaryResult = skipMovePrimary ? lastMovePrimaryResult : primaryEnumerator.MoveNext();
            lastMoveSecondaryResult = skipMoveSecondary ? lastMoveSecondaryResult : secondaryEnumerator.MoveNext();
            // With both sides done, Current becomes null and RowIndex becomes -1.
            if (!lastMovePrimaryResult && !lastMoveSecondaryResult) {
                Reset();
                return false;
            }

            skipMovePrimary = skipMoveSecondary = false;
            if (!lastMovePrimaryResult) {
                current = new JoinedRowCellsFormat(RowCellsFormat.Empty, secondaryEnumerator.Current);
                rowIndex = secondaryEnumerator.RowIndex;
                skipMovePrimary = true;

                return true;
            }

            if (!lastMoveSecondaryResult) {
                current = new JoinedRowCellsFormat(primaryEnumerator.Current, RowCellsFormat.Empty);
                rowIndex = primaryEnumerator.RowIndex;
                skipMoveSecondary = true;

                return true;
            }

            // Example: primary rows 2 and 5 with secondary rows 3 and 5 yield row 2 (primary only,
            // secondary held at 3), then row 3 (secondary only, primary held at 5), then row 5
            // joined from both, then false.
            int diff = primaryEnumerator.RowIndex - secondaryEnumerator.RowIndex;
            if (diff == 0) {
                current = new JoinedRowCellsFormat(primaryEnumerator.Current, secondaryEnumerator.Current);
                rowIndex = primaryEnumerator.RowIndex;
            } else if (diff < 0) {
                current = new JoinedRowCellsFormat(primaryEnumerator.Current, RowCellsFormat.Empty);
                rowIndex = primaryEnumerator.RowIndex;
                skipMoveSecondary = true;
            } else {
                current = new JoinedRowCellsFormat(RowCellsFormat.Empty, secondaryEnumerator.Current);
                rowIndex = secondaryEnumerator.RowIndex;
                skipMovePrimary = true;
            }
            return true;
        }
        public void Reset() {
            current = null;
            rowIndex = -1;
        }
        #endregion
    }
}
