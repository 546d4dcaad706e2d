/*
 * Walks a RangeFormatCache one cell position at a time between two cache indices, exposing the
 * RangeFormat that covers the current cell together with its column and row. Init must be called
 * before MoveNext. The first MoveNext loads the row group at the first index. Later calls step
 * across columns, then to the next format in the group, then down rows, then on to the next group
 * in the cache, until the last index is passed.
 */
using System.Collections;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public class CachedRangeFormatsEnumerator : IEnumerator<RangeFormat> {
        RangeFormatCache cache;
        /// <summary>
        /// Inclusive upper bound; the walk ends once cacheIndex goes past it.
        /// </summary>
        int lastCacheIndex;
        /// <summary>
        /// After a group is loaded this points at the group's last cache slot, so a single
        /// increment reaches the next group's first slot.
        /// </summary>
        int cacheIndex;
        RowCellsFormat rowCellsFormat;
        /// <summary>
        /// -1 means no group is loaded yet, which sends MoveNext into its initial branch.
        /// </summary>
        int currentFormatIndex = -1;
        int currentColumnIndex;
        int currentRowIndex;

        /// <summary>
        /// Valid only after a MoveNext that returned true; before that the index is -1.
        /// </summary>
        public RangeFormat Current { get { return rowCellsFormat[currentFormatIndex]; } }
        object IEnumerator.Current { get { return Current; } }
        public int CurrentColumnIndex { get { return currentColumnIndex; } }
        public int CurrentRowIndex { get { return currentRowIndex; } }
        public RangeFormatCache Cache { get { return cache; } }
        public int CacheIndex { get { return cacheIndex; } }
        public int LastCacheIndex { get { return lastCacheIndex; } }
        CellPosition RowFormattingTopLeft { get { return Current.TopLeft; } }
        CellPosition RowFormattingBottomRight { get { return Current.BottomRight; } }

        public void Dispose(){
        }

        public void Init(RangeFormatCache cache, int firstCacheIndex, int lastCacheIndex) {
            this.cache = cache;
            this.cacheIndex = firstCacheIndex;
            this.lastCacheIndex = lastCacheIndex;
            this.currentFormatIndex = -1;
        }

        /// <summary>
        /// Checks run in a fixed order: end of the row inside the group, then end of the group's
        /// rows, then end of the current format's columns, else the next column. Columns lying
        /// between two consecutive formats are skipped, because the column jumps to the next
        /// format's left edge.
        /// </summary>
        public bool MoveNext() {
            if (CheckInit()) {
                if (CheckInvalidCache() || cacheIndex < 0 || CheckInvalidCacheIndex())
                    return false;
                CreateRowCellsFormatting();
                return true;
            }
            else if (CheckChangeRowIndex()) {
                // Only after the group's last row is finished does the walk leave for the next
                // cache slot, which may already be past lastCacheIndex.
                if (CheckChangeCacheIndex()) {
                    cacheIndex++;
                    if (CheckInvalidCacheIndex())
                        return false;
                    CreateRowCellsFormatting();
                    return true;
                }
                else {
                    ChangeRowIndex();
                    return true;
                }
            }
            else if (CheckChangeRowFormattingIndex()) {
                if (CheckInvalidRowFormattingIndex())
                    return false;
                ChangeRowFormatting();
                return true;
            }
            else {
                ChangeColumnIndex();
                return true;
            }
        }

        bool CheckInit() {
            return currentFormatIndex == -1;
        }

        bool CheckInvalidCache() {
            return cache == null;
        }

        bool CheckInvalidCacheIndex() {
            return cacheIndex > lastCacheIndex;
        }

        bool CheckChangeRowIndex() {
            // The row ends at the right column of the group's last format, not at the current
            // format's right column.
            return currentColumnIndex + 1 > rowCellsFormat.Last.BottomRight.Column;
        }

        bool CheckChangeCacheIndex() {
            return currentRowIndex + 1 > RowFormattingBottomRight.Row;
        }

        bool CheckChangeRowFormattingIndex() {
            return currentColumnIndex + 1 > RowFormattingBottomRight.Column;
        }

        bool CheckInvalidRowFormattingIndex() {
            return currentFormatIndex + 1 >= rowCellsFormat.Count;
        }

        void CreateRowCellsFormatting() {
            rowCellsFormat = cache.TryGetRowFormat(cacheIndex);
            // A group of 3 formats loaded at index 4 leaves cacheIndex at 6, so the next group is
            // read from 7.
            cacheIndex += rowCellsFormat.Count - 1;
            currentFormatIndex = 0;
            currentColumnIndex = RowFormattingTopLeft.Column;
            currentRowIndex = RowFormattingTopLeft.Row;
        }

        /// <summary>
        /// The next row restarts at the first format's left column.
        /// </summary>
        void ChangeRowIndex() {
            currentFormatIndex = 0;
            currentColumnIndex = RowFormattingTopLeft.Column;
            currentRowIndex++;
        }

        void ChangeRowFormatting() {
            currentFormatIndex++;
            currentColumnIndex = RowFormattingTopLeft.Column;

        }

        void ChangeColumnIndex() {
            currentColumnIndex++;
        }

        /// <summary>
        /// Clears only the loaded group, so the next MoveNext takes the initial branch and loads
        /// again from the current cacheIndex.
        /// </summary>
        public void Reset() {
            rowCellsFormat = null;
            currentFormatIndex = -1;
        }
    }
}
