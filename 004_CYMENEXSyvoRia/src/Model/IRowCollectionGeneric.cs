/*
 * Typed row-collection contract that extends IRowCollectionBase with indexed access, membership
 * tests and ranged enumeration over rows constrained to IRowBase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model
{
    #region IRowCollectionGeneric<T>
    public interface IRowCollectionGeneric<T> : IRowCollectionBase, IEnumerable<T> where T : IRowBase
    {
        T this[int index] { get; }
        T First { get; }
        T Last { get; }
        bool IsEmpty { get; }
        bool Contains(int index);
        bool Contains(T item);
        void ForEach(Action<T> action);

        /// <summary>
        /// GetRow and TryGetRow share a signature, so callers must pick between them by name.
        /// </summary>
        T GetRow(int index);
        T TryGetRow(int index);
        IEnumerable<T> GetExistingRows();
        /// <summary>
        /// Range overloads take a top and bottom row index, and reverseOrder selects the iteration
        /// direction.
        /// </summary>
        IEnumerable<T> GetExistingRows(int topRow, int bottomRow, bool reverseOrder);
        IEnumerator<T> GetExistingRowsEnumerator(int topRow, int bottomRow);
        /// <summary>
        /// The Predicate overloads let callers filter which rows the enumerator yields.
        /// </summary>
        IEnumerator<T> GetExistingRowsEnumerator(int topRow, int bottomRow, bool reverseOrder, Predicate<T> filter);

        /// <summary>
        /// Visible variants repeat the existing-row shapes, restricted to rows reported as visible.
        /// </summary>
        IEnumerable<T> GetExistingVisibleRows(int topRow, int bottomRow, bool reverseOrder);
        IEnumerator<T> GetExistingVisibleRowsEnumerator(int topRow, int bottomRow, bool reverseOrder);

        IEnumerator<T> GetExistingRowsEnumerator(int topRow, int bottomRow, bool reverseOrder);
        IEnumerator<T> GetExistingVisibleRowsEnumerator(int topRow, int bottomRow, bool reverseOrder, Predicate<T> filter);

        void RemoveRange(int from, int count);
    }
    #endregion
}
