/*
 * Merges two row enumerators, each assumed to give rows in ascending order, by RowIndex, in the
 * way a sorted merge works. When both sides are on the same row they form one joined pair.
 * Otherwise the smaller row comes out with RowCellsFormat.Empty on the other side, and the other
 * side is held back. The skip flags and the saved MoveNext results let a held-back side keep its
 * current item until the other side catches up. It is never advanced past a row it has not yet
 * yielded.
 */
using CYMENEX.Utils;
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Layout {
    public class JoinedRowCellsFormatEnumerator : IRowCellsFormatEnumerator {
        readonly IRowCellsFormatEnumerator primaryEnumerator;
        readonly IRowCellsFormatEnumerator secondaryEnumerator;
        JoinedRowCellsFormat current;
        int rowIndex;
        /// <summary>
        /// When set, the matching source is not advanced on the next MoveNext, and its last result
        /// is reused.
        /// </summary>
        bool skipMovePrimary;
        bool skipMoveSecondary;
        bool lastMovePrimaryResult;
        bool lastMoveSecondaryResult;

        public JoinedRowCellsFormatEnumerator(IRowCellsFormatEnumerator primaryEnumerator, IRowCellsFormatEnumerator secondaryEnumerator) {
            Guard.ArgumentNotNull(primaryEnumerator, "primaryEnumerator");
            Guard.ArgumentNotNull(secondaryEnumerator, "secondaryEnumerator");
            this.primaryEnumerator = primaryEnumerator;
            this.secondaryEnumerator = secondaryEnumerator;
            // Starts with current null and rowIndex -1 until MoveNext first succeeds.
            Reset();
        }

        #region IEnumerator<IRowCellsFormat> Members

        public IRowCellsFormat Current {
            get { return current; }
        }

        public int RowIndex {
            get { return rowIndex; }
        }

        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current {
            get { return Current; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose() {
        }

        #endregion
        /// <summary>
        /// Example with primary rows 1,3 and secondary rows 3,4. The calls give primary-only row 1,
        /// joined row 3, secondary-only row 4, and then false.
        /// </summary>
        public bool MoveNext() {
            // A held-back side reuses its saved result instead of advancing, so its Current is
            // still the row that has not been used.
            lastMovePrimaryResult = skipMovePrimary ? lastMovePrimaryResult : primaryEnumerator.MoveNext();
            lastMoveSecondaryResult = skipMoveSecondary ? lastMoveSecondaryResult : secondaryEnumerator.MoveNext();

            // Both sides are done. Reset clears only current and rowIndex, and leaves the sources
            // and skip flags untouched.
            if (!lastMovePrimaryResult && !lastMoveSecondaryResult) {
                Reset();
                return false;
            }
            // The flags are cleared before a new branch picks which side, if any, to hold for the
            // next call.
            skipMovePrimary = false;
            skipMoveSecondary = false;
            // Primary is finished, so the secondary row is passed through. Primary stays held and
            // keeps reporting false.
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
            // A negative delta means primary is on the earlier row. That row is yielded alone and
            // secondary waits.
            int rowIndexDelta = primaryEnumerator.RowIndex - secondaryEnumerator.RowIndex;

            if (rowIndexDelta == 0) {
                current = new JoinedRowCellsFormat(
                    primaryEnumerator.Current,
                    secondaryEnumerator.Current
                    );
                rowIndex = primaryEnumerator.RowIndex;
                return true;
            }
            if (rowIndexDelta < 0) {
                current = new JoinedRowCellsFormat(primaryEnumerator.Current, RowCellsFormat.Empty);
                rowIndex = primaryEnumerator.RowIndex;
                skipMoveSecondary = true;
                return true;
            }
            // A positive delta means secondary is behind. Its row is yielded alone and primary
            // waits.
            current = new JoinedRowCellsFormat(RowCellsFormat.Empty, secondaryEnumerator.Current);
            rowIndex = secondaryEnumerator.RowIndex;
            skipMovePrimary = true;
            return true;
        }
        /// <summary>
        /// Does not rewind either source. Only the exposed state goes back to its initial values.
        /// </summary>
        public void Reset() {
            current = null;
            rowIndex = -1;
        }
    }
}
