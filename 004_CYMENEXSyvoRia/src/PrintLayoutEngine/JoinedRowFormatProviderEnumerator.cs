/*
 * Merges two per-column provider enumerators, each expected to yield ascending column indexes,
 * into one column-ordered sequence. At a column that only one side covers, that side's provider is
 * yielded as it is. At a column both sides cover, GetMergedProvider yields a copy of the primary's
 * provider carrying the secondary's cell format index and HasCell flag. The skip flags and stored
 * move results hold back the side whose column comes later, so it is not advanced while pending.
 * They also keep a side that has already ended from being called again.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using System.Collections.Generic;

    #region JoinedRowFormatProviderEnumerator
    public class JoinedRowFormatProviderEnumerator : IRowFormatProviderEnumerator {
        private readonly IRowFormatProviderEnumerator primaryEnumerator;
        private readonly IRowFormatProviderEnumerator secondaryEnumerator;
        private FormatProvider current;
        private int columnIndex;

        private bool skipMovePrimary, skipMoveSecondary;
        private bool lastMovePrimaryResult, lastMoveSecondaryResult;

        public JoinedRowFormatProviderEnumerator(IRowFormatProviderEnumerator primaryEnumerator, IRowFormatProviderEnumerator secondaryEnumerator) {
            this.primaryEnumerator = primaryEnumerator;
            this.secondaryEnumerator = secondaryEnumerator;
            columnIndex = -1;
            current = null;
        }

        #region IRowFormatProviderEnumerator Members
        public int ColumnIndex
        {
            get { return columnIndex; }
        }

        #endregion

        #region IEnumerator Members
        public FormatProvider Current
        {
            get { return current; }
        }
        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }

        public void Dispose() {
        }
        public bool MoveNext() {
            lastMovePrimaryResult = skipMovePrimary ? lastMovePrimaryResult : primaryEnumerator.MoveNext();
            lastMoveSecondaryResult = skipMoveSecondary ? lastMoveSecondaryResult : secondaryEnumerator.MoveNext();
            if (!lastMovePrimaryResult && !lastMoveSecondaryResult)
                return false;

            skipMovePrimary = skipMoveSecondary = false;
            if (!lastMovePrimaryResult) {
                current = secondaryEnumerator.Current;
                columnIndex = secondaryEnumerator.ColumnIndex;
                skipMovePrimary = true;

                return true;
            }

            if (!lastMoveSecondaryResult) {
                current = primaryEnumerator.Current;
                columnIndex = primaryEnumerator.ColumnIndex;
                skipMoveSecondary = true;

                return true;
            }

            // Example: primary columns 1 and 4 with secondary column 4 yield column 1 from the
            // primary while the secondary is held, then column 4 merged from both.
            int diff = primaryEnumerator.ColumnIndex - secondaryEnumerator.ColumnIndex;
            if (diff == 0) {
                current = GetMergedProvider(primaryEnumerator.Current, secondaryEnumerator.Current);
                columnIndex = primaryEnumerator.ColumnIndex;
            } else if (diff < 0) {
                current = primaryEnumerator.Current;
                columnIndex = primaryEnumerator.ColumnIndex;
                skipMoveSecondary = true;
            } else {
                current = secondaryEnumerator.Current;
                columnIndex = secondaryEnumerator.ColumnIndex;
                skipMovePrimary = true;
            }
            return true;
        }

        private FormatProvider GetMergedProvider(FormatProvider primary, FormatProvider secondary) {
            // Works on the clone, so the primary's provider object is left unchanged and only the
            // copy gets the secondary's cell format index and HasCell flag.
            FormatProvider result = primary.Clone();
            result.UpdateCellFormatIndex(secondary.CellFormatIndex, secondary.HasCell);
            return result;
        }
        public void Reset() {
            columnIndex = -1;
            current = null;
        }
        #endregion
    }
    #endregion
}
