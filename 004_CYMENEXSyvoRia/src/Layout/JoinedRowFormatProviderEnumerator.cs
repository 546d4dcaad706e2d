/*
 * Merges two FormatProvider enumerators by ColumnIndex, both assumed to be in ascending column
 * order, and gives one provider per column. Skip flags hold back the side that is ahead, so its
 * current item waits for the other side. Where both sides have the same column, GetMergedProvider
 * clones the primary and takes the cell format index and HasCell from the secondary. Unlike the
 * row joiner, it does not check its arguments for null, and it leaves current and columnIndex
 * unchanged after it returns false.
 */
using CYMENEX.Utils;
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Layout {
    public class JoinedRowFormatProviderEnumerator : IRowFormatProviderEnumerator {
        readonly IRowFormatProviderEnumerator primaryEnumerator;
        readonly IRowFormatProviderEnumerator secondaryEnumerator;
        FormatProvider current;
        int columnIndex;
        bool skipMovePrimary;
        /// <summary>
        /// When set, that source is not advanced next time and its previous MoveNext result is
        /// reused.
        /// </summary>
        bool skipMoveSecondary;
        bool lastMovePrimaryResult;
        bool lastMoveSecondaryResult;
        public JoinedRowFormatProviderEnumerator(IRowFormatProviderEnumerator primaryEnumerator, IRowFormatProviderEnumerator secondaryEnumerator) {
            this.primaryEnumerator = primaryEnumerator;
            this.secondaryEnumerator = secondaryEnumerator;
            this.columnIndex = -1;
            this.current = null;
        }

        #region IPositionalEnumerable<FormatProvider> Members

        public int ColumnIndex { get { return columnIndex; } }

        #endregion

        #region IEnumerator<FormatProvider> Members

        public FormatProvider Current { get { return current; } }

        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current { get { return Current; } }

        #endregion

        #region IDisposable Members
        public void Dispose() {
        }
        #endregion
        /// <summary>
        /// Example with primary columns 2,5 and secondary column 5. The calls give primary column
        /// 2, a merged provider for column 5, and then false.
        /// </summary>
        public bool MoveNext() {
            lastMovePrimaryResult = skipMovePrimary ? lastMovePrimaryResult : primaryEnumerator.MoveNext();
            lastMoveSecondaryResult = skipMoveSecondary ? lastMoveSecondaryResult : secondaryEnumerator.MoveNext();

            // Nothing is reset here, so Current and ColumnIndex still show the last yielded item.
            if (!lastMovePrimaryResult && !lastMoveSecondaryResult)
                return false;
            skipMovePrimary = false;
            skipMoveSecondary = false;
            // Primary is finished, so the secondary provider is returned unchanged, not merged.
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
            int columnIndexDelta = primaryEnumerator.ColumnIndex - secondaryEnumerator.ColumnIndex;

            if (columnIndexDelta == 0) {
                current = GetMergedProvider(primaryEnumerator.Current, secondaryEnumerator.Current);
                columnIndex = primaryEnumerator.ColumnIndex;
                return true;
            }
            // Primary is on the lower column, so it is yielded alone and secondary is held.
            if (columnIndexDelta < 0) {
                current = primaryEnumerator.Current;
                columnIndex = primaryEnumerator.ColumnIndex;
                skipMoveSecondary = true;
                return true;
            }
            current = secondaryEnumerator.Current;
            columnIndex = secondaryEnumerator.ColumnIndex;
            skipMovePrimary = true;
            return true;

        }
        /// <summary>
        /// Cloning leaves the primary source's provider unchanged. Conditional indexes, table index
        /// and the other flags come from primary. HasCell and the cell format index come from
        /// secondary.
        /// </summary>
        FormatProvider GetMergedProvider(FormatProvider primary, FormatProvider secondary) {
            FormatProvider result = primary.Clone();
            result.UpdateCellFormatIndex(secondary.CellFormatIndex, secondary.HasCell);
            return result;
        }
        public void Reset() {
            columnIndex = -1;
            current = null;
        }
    }
}
