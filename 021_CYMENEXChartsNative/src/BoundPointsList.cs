/*
 * A list of data points in which removing the first item is cheap. RemoveAt(0) nulls that slot and
 * advances an offset instead of shifting the backing list, and the indexer adds the offset to
 * every index. The dead prefix is removed by ClearOffset before operations that work with raw
 * backing positions. It is also removed when an add would reach the backing list's capacity. The
 * count field holds the logical item count separately from the backing list's Count.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    /// <summary>
    /// BoundPointsList is a simple version of List.
    /// BoundPointsList also implements caching for the RemoveAt operation
    /// </summary>
    public class BoundPointsList : IList<IDataPoint>, IReadOnlyList<IDataPoint>
    {
        public sealed class BoundPointsEnumerator : IEnumerator<IDataPoint>
        {
            BoundPointsList points;
            /// <summary>
            /// -1 places the enumerator before the first item; MoveNext advances it up to Count -
            /// 1.
            /// </summary>
            int index = -1;

            public BoundPointsEnumerator(BoundPointsList points) {
                this.points = points;
            }

            #region IEnumerator<T> Members
            object System.Collections.IEnumerator.Current {
                get { return points[index]; }
            }
            IDataPoint IEnumerator<IDataPoint>.Current {
                get { return points[index]; }
            }
            public void Dispose() {
                points = null;
            }
            bool System.Collections.IEnumerator.MoveNext() {
                // Count is read on every call, so adds or removals made during enumeration do not
                // stop it.
                if(index < points.Count - 1) {
                    index++;
                    return true;
                }
                return false;
            }
            void System.Collections.IEnumerator.Reset() {
                index = -1;
            }
            #endregion
        }

        List<IDataPoint> points = new List<IDataPoint>();
        int count = 0;
        /// <summary>
        /// Number of leading backing slots that are logically removed and set to null.
        /// </summary>
        int offset = 0;

        public IDataPoint this[int index] {
            get { return points[index + offset]; }
            set { points[index + offset] = value; }
        }
        public int Count {
            get { return count; }
        }
        bool ICollection<IDataPoint>.IsReadOnly {
            get { return ((ICollection<IDataPoint>)points).IsReadOnly; }
        }
        bool ICollection<IDataPoint>.Contains(IDataPoint item) {
            return points.Contains(item);
        }
        void ICollection<IDataPoint>.CopyTo(IDataPoint[] array, int arrayIndex) {
            ClearOffset();
            points.CopyTo(array, arrayIndex);
        }
        #region IEnumerable
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return new BoundPointsEnumerator(this);
        }
        IEnumerator<IDataPoint> IEnumerable<IDataPoint>.GetEnumerator() {
            return new BoundPointsEnumerator(this);
        }
        #endregion
        int IList<IDataPoint>.IndexOf(IDataPoint item) {
            int index = points.IndexOf(item, offset);
            // The search starts at offset so dead slots are skipped, and the backing index is
            // converted to a logical index.
            return index < 0 ? -1 : index - offset;
        }
        bool ICollection<IDataPoint>.Remove(IDataPoint item) {
            ClearOffset();
            bool removed = points.Remove(item);
            if(removed)
                count--;
            return removed;
        }

        void ClearOffset() {
            points.RemoveRange(0, offset);
            offset = 0;
        }

        void CheckCapacity(int newItemsCount) {
            // Example: backing Count 7, capacity 8, offset 3. Adding one item gives 8 >= 8, so the
            // three null slots are dropped first, leaving room without the list reallocating.
            if(points.Count + newItemsCount >= points.Capacity)
                ClearOffset();
        }

        public void Add(IDataPoint item) {
            CheckCapacity(1);
            points.Add(item);
            count++;
        }
        public void AddRange(IList<IDataPoint> values) {
            CheckCapacity(values.Count);
            points.AddRange(values);
            count += values.Count;
        }
        public void Insert(int index, IDataPoint item) {
            CheckCapacity(1);
            points.Insert(index + offset, item);
            count++;
        }
        public void RemoveAt(int index) {
            if(index == 0) {
                // Nulling the slot releases the reference, and advancing offset avoids shifting
                // every remaining item.
                points[index + offset] = null;
                offset++;
            } else {
                // After ClearOffset the backing index equals the logical index, so index is used
                // directly.
                ClearOffset();
                points.RemoveAt(index);
            }
            count--;
        }
        public void Clear() {
            points.Clear();
            count = 0;
            offset = 0;
        }
        public void SetPoints(List<IDataPoint> pointsList) {
            // The given list becomes the backing storage without copying, so later changes made
            // through this object also change pointsList.
            points = pointsList;
            count = pointsList.Count;
            offset = 0;
        }
    }
}
