/*
 * Expands a RowCellsFormat into one step per column. MoveNext walks each range from its left to
 * its right column before going on to the next range, and Current is that range's provider for
 * every column it covers. Example: ranges 0..1 and 4..4 yield columns 0, 1 and 4, with the first
 * provider returned twice. RangeFormatColumnComparable compares a range with a single column
 * index.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    using System;
    using CYMENEX.Utils;

    public class RowFormatProviderEnumerator : IRowFormatProviderEnumerator {
        private readonly RowCellsFormat rowFormat;
        private int currentIndex = -1;
        private int columnIndex = -1;

        public RowFormatProviderEnumerator(RowCellsFormat rowFormat) {
            Guard.ArgumentNotNull(rowFormat, "rowFormat");
            this.rowFormat = rowFormat;
            currentIndex = -1;
            columnIndex = -1;
        }

        public int ColumnIndex { get { return columnIndex; } }
        public FormatProvider Current { get { return CurrentRangeFormat.Provider; } }
        private RangeFormat CurrentRangeFormat { get { return rowFormat[currentIndex]; } }
        #region IEnumerator Members
        object System.Collections.IEnumerator.Current { get { return Current; } }

        public void Dispose() { }

        public bool MoveNext() {
            if (currentIndex == -1) {
                // An empty format ends the enumeration on the first call.
                if (rowFormat.Count == 0)
                    return false;
                currentIndex = 0;
                columnIndex = CurrentRangeFormat.TopLeft.Column;
                return true;
            } else {
                if (ColumnIndex + 1 <= CurrentRangeFormat.BottomRight.Column) {
                    columnIndex++;
                    return true;
                } else {
                    if (currentIndex + 1 < rowFormat.Count) {
                        currentIndex++;
                        columnIndex = CurrentRangeFormat.TopLeft.Column;
                        return true;
                    } else
                        return false;
                }
            }
        }
        public void Reset() {
            currentIndex = -1;
            columnIndex = -1;
        }
        #endregion
    }

    internal class RangeFormatColumnComparable : IComparable<RangeFormat> {
        readonly int index;

        public RangeFormatColumnComparable(int index) {
            this.index = index;
        }

        /// <summary>
        /// Example: for a range 3..5, column 6 gives -1, column 2 gives 1, and column 4 gives 0,
        /// meaning the range contains the column.
        /// </summary>
        public int CompareTo(RangeFormat other) {
            if (other.BottomRight.Column < index)
                return -1;
            if (other.TopLeft.Column > index)
                return 1;
            return 0;
        }
    }
}
