/*
 * Goes through every column covered by a row's range formats, in their stored order. It starts at
 * each range's TopLeft.Column and steps one column at a time to its BottomRight.Column, then moves
 * on to the next range. Current is the provider of the range being walked, so every column in that
 * range gives the same instance. Only column coordinates are used. Example: ranges over 2..3 and
 * 7..7 give columns 2, 3 and 7.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Layout {
    public class RowFormatProviderEnumerator : IRowFormatProviderEnumerator {
        readonly RowCellsFormat rowFormat;
        /// <summary>
        /// This is the position in rowFormat, and -1 means MoveNext has not yet been called.
        /// columnIndex is the column within that range.
        /// </summary>
        int currentIndex;
        int columnIndex = -1;

        public RowFormatProviderEnumerator(RowCellsFormat rowFormat) {
            Guard.ArgumentNotNull(rowFormat, "rowFormat");
            this.rowFormat = rowFormat;
            this.currentIndex = -1;
            this.columnIndex = -1;
        }
        #region IPositionalEnumerable<FormatProvider> Members

        public int ColumnIndex { get { return columnIndex; } }

        #endregion

        #region IEnumerator<FormatProvider> Members

        public FormatProvider Current { get { return CurrentRangeFormat.Provider; } }

        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current { get { return Current; } }

        #endregion

        #region IDisposable Members

        public void Dispose() {
        }

        #endregion

        RangeFormat CurrentRangeFormat { get { return rowFormat[currentIndex]; } }
        public bool MoveNext() {
            // The first call either fails on an empty row or moves to the first column of range 0.
            if (currentIndex == -1) {
                if (rowFormat.Count == 0)
                    return false;
                currentIndex = 0;
                columnIndex = CurrentRangeFormat.TopLeft.Column;
                return true;
            }
            // Stays inside the current range while the next column is still within its right edge.
            if (ColumnIndex + 1 <= CurrentRangeFormat.BottomRight.Column) {
                columnIndex++;
                return true;
            }
            // At the end, currentIndex stays on the last range, so later calls keep returning
            // false until Reset.
            if (currentIndex + 1 >= rowFormat.Count)
                return false;
            currentIndex++;
            columnIndex = CurrentRangeFormat.TopLeft.Column;
            return true;
        }
        public void Reset() {
            currentIndex = -1;
            columnIndex = -1;
        }
    }
}
