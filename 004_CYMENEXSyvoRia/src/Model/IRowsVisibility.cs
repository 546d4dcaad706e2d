/*
 * Per-row visibility contract for a sheet: hidden counts, index and range enumeration by
 * visibility, updates when rows are hidden, inserted or removed, and searches for visible
 * boundaries.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model
{
    public interface IRowsVisibility
    {
        int Count { get; }
        int HiddenRowsCount { get; }

        /// <summary>
        /// Returns a bool flag for the row at the given index.
        /// </summary>
        bool this[int index] { get; }
        bool HasHiddenRows { get; }

        IEnumerable<int> GetRowIndexEnumerable(bool isVisible, bool reversed);
        IEnumerable<int> GetRowIndexEnumerable(int startIndex, int endIndex, bool isVisible);
        IEnumerable<IIndexRange> GetRowsIndexesRangeEnumerable(int startIndex, int endIndex, bool isVisible);

        /// <summary>
        /// The hide flag gives the new state for one row or an inclusive-named start/end span.
        /// </summary>
        void OnRowVisibilityChange(int index, bool hide);
        void OnRowsVisibilityChange(int startIndex, int endIndex, bool hide);
        void SetAllRowsHidden();

        /// <summary>
        /// Insert and remove shift stored per-row state so it stays aligned with structural row
        /// edits.
        /// </summary>
        void InsertRows(int startRowIndex, int count);
        void RemoveRows(int startRowIndex, int count);
        /// <summary>
        /// Copies count entries from another sheet starting at firstOtherIndex into this one
        /// starting at firstIndex.
        /// </summary>
        void CopyFrom(Worksheet otherSheet, int firstOtherIndex, int firstIndex, int count);
        void CopyFrom(IRowsVisibility other);

        int GetFirstVisibleRowIndex();
        int GetLastVisibleRowIndex();
        int GetFirstVisibleRowIndex(int startIndex, int endIndex);
        int GetLastVisibleRowIndex(int startIndex, int endIndex);
        int GetNextRowIndexOfSameVisibility(int index);
        int GetHiddenRowsCount(int startIndex, int endIndex);

        int GetLastRowIndex(bool zeroHeight);
        object GetHistoryTarget();
    }
}
