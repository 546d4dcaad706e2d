/*
 * Steps through the row groups stored in a RangeFormatCache one sheet row at a time, reporting the
 * current group and its row index. Each group is read at its starting cache index, and the next
 * group's index is found by adding the group's Count. The walk ends when TryGetRowFormat returns
 * null.
 */
using System;
using System.Collections;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Layout {
    public class CachedRowCellsFormatsEnumerator : IRowCellsFormatEnumerator {
        readonly RangeFormatCache cache;
        int cacheIndex;
        RowCellsFormat current;
        int rowIndex;

        public CachedRowCellsFormatsEnumerator(RangeFormatCache cache) {
            Guard.ArgumentNotNull(cache, "cache");
            // At least one entry is required, since the first MoveNext reads slot 0 and uses its
            // Count without a null check.
            Guard.ArgumentPositive(cache.Count, "cache.Count");
            this.cache = cache;
            Reset();
        }

        public IRowCellsFormat Current {
            get { return current; }
        }

        public int RowIndex {
            get { return rowIndex; }
        }

        object IEnumerator.Current {
            get { return current; }
        }

        int CurrentTop {
            get { return current[0].TopLeft.Row; }
        }

        int CurrentBottom {
            get { return current[0].BottomRight.Row; }
        }

        public void Dispose() {}

        public bool MoveNext() {
            // On the first call, a group with Count 2 loaded from slot 0 makes the next read start
            // at slot 2.
            if (rowIndex == -1) {
                current = cache.TryGetRowFormat(0);
                rowIndex = CurrentTop;
                cacheIndex = current.Count;
                return true;
            }
            // Rows inside the group's span reuse the same group; the span comes from its first
            // format's top and bottom rows.
            if (rowIndex + 1 <= CurrentBottom) {
                rowIndex++;
                return true;
            }
            // A null result ends the walk, with rowIndex set back to -1 and current left null.
            current = cache.TryGetRowFormat(cacheIndex);
            if (current != null) {
                rowIndex = CurrentTop;
                cacheIndex += current.Count;
                return true;
            }
            rowIndex = -1;
            return false;
        }

        public void Reset() {
            cacheIndex = -1;
            current = null;
            rowIndex = -1;
        }
    }
}
