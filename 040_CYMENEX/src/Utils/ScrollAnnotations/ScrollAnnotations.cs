/*
 * Compresses a sequence of integer positions into runs of consecutive values and maps those runs
 * onto a pixel range for drawing markers. Build must run first, and it invalidates any cached
 * mapping. Calculate scales each run from the logical range into the visual range and merges runs
 * that overlap on screen. It skips the work when the range and minimum-length arguments hash the
 * same as last time. GetVisuals then projects the resulting origin and length pairs through a
 * caller-supplied function.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Utils.ScrollAnnotations
{
    internal sealed class ScrollAnnotations: IScrollAnnotations
    {
        /// <summary>
        /// A run of Length consecutive values beginning at Origin, used for both logical runs and
        /// pixel spans.
        /// </summary>
        struct Entry: IEquatable <Entry>
        {
            public readonly Int32 Origin;

            internal Int32 Length;

            public Entry(int origin, int length)
            {
                Origin = origin;
                Length = length;
            }
          
            public Boolean Equals(Entry entry) => Origin == entry.Origin && Length == entry.Length;

            public override Boolean Equals(Object obj) => obj is Entry ? Equals((Entry)obj) : false;

            public override Int32 GetHashCode() => HashCodeHelper.Calculate(Origin, Length);
        }

        const Int32 DEFAULT_CAPACITY = 128;

        Entry[] dataEntries = new Entry[DEFAULT_CAPACITY];

        Int32 dataEntriesCount;

        /// <summary>
        /// Null marks visualEntries as stale; Build resets it so the next Calculate always
        /// recomputes.
        /// </summary>
        Int32? visualEntriesHash = null;

        private Entry[] visualEntries = new Entry[DEFAULT_CAPACITY];

        private Int32 visualEntriesCount;

        Boolean IScrollAnnotations.IsEmpty => dataEntriesCount == 0;

        void IScrollAnnotations.Build(IEnumerable<Int32> values)
        {
            dataEntriesCount = 0;

            // For example, values 3, 4, 5, 9 produce the runs (3,3) and (9,1).
            var last = Int32.MinValue;

            foreach (var value in values) {
                if (dataEntriesCount + 1 > dataEntries.Length) {
                    EnsureCapacity(dataEntriesCount + 1, ref dataEntries, dataEntriesCount);
                }

                // Only a value exactly one above the previous extends the current run; duplicates
                // or descending values start a new run.
                if (last == value - 1) {
                    dataEntries[dataEntriesCount - 1].Length++;
                }
                else {
                    dataEntries[dataEntriesCount++] = new Entry(value, 1);
                }

                last = value;
            }

            visualEntriesHash = null;
        }

        void IScrollAnnotations.Calculate(Int32 logicalStart, Int32 logicalLength, Int32 visualStart, Int32 visualLength, Int32 minLength, Boolean allowOnePixelLength)
        {
            var hash = HashCodeHelper.Calculate(logicalStart, logicalLength, visualStart, visualLength, minLength);

            if (visualEntriesHash.HasValue && hash == visualEntriesHash.Value) {
                return;
            }

            visualEntriesCount = 0;
            visualEntriesHash = hash;

            if (logicalLength == 0 || visualLength == 0) {
                return;
            }

            // With fewer than two pixels per run, the minimum marker length drops to one pixel.
            if (allowOnePixelLength && (Single)visualLength / dataEntriesCount < 2) {
                minLength = 1;
            }

            Int32 start;
            Int32 lastStart = Int32.MinValue;

            // Int64 keeps the products below from overflowing. With logicalStart 0, logicalLength
            // 99 and visualLength 200, origin 50 maps to 50*200/100 = 100 pixels past visualStart.
            Int64 length = logicalLength + 1;

            for (Int32 dataEntryNum = 0; dataEntryNum < dataEntriesCount; dataEntryNum++) {
                if (visualEntriesCount + 1 > visualEntries.Length) {
                    EnsureCapacity(visualEntriesCount + 1, ref visualEntries, visualEntriesCount);
                }

                start = visualStart + (Int32)((dataEntries[dataEntryNum].Origin - (Int64)logicalStart) * visualLength / length);

                // The new span starts inside or at the end of the previous one, so it is merged
                // instead of appended.
                if (start <= lastStart) {
                    var entryLength = Math.Max(minLength, (Int32)(dataEntries[dataEntryNum].Length * (Int64)visualLength / length));

                    // The overlap is subtracted so the merged span ends where the new one ends.
                    // For example, previous (10,4) gives lastStart 14; a new start of 12 with
                    // length 4 gives 4+4-2 = 6, i.e. (10,6).
                    visualEntries[visualEntriesCount - 1].Length = visualEntries[visualEntriesCount - 1].Length + entryLength - (lastStart - start);
                    lastStart = start + entryLength;
                }
                else {
                    var entryLength = Math.Max(minLength, (Int32)(dataEntries[dataEntryNum].Length * (Int64)visualLength / length));

                    visualEntries[visualEntriesCount++] = new Entry(start, entryLength);

                    lastStart = start + entryLength;
                }
            }
        }

        private void EnsureCapacity(Int32 value, ref Entry[] entries, Int32 count)
        {
            // Doubles the array, or grows straight to the required size if doubling is not enough.
            var newLength = entries.Length << 1;

            if (newLength < value) {
                newLength = value;
            }

            var newEntries = new Entry[newLength];

            if (count > 0) {
                Array.Copy(entries, 0, newEntries, 0, count);
            }

            entries = newEntries;
        }

        /// <summary>
        /// Enumeration is lazy, so it reads whatever the last Calculate left when iterated.
        /// </summary>
        IEnumerable<T> IScrollAnnotations.GetVisuals<T>(Func<Int32, Int32, T> visit)
        {
            for (int count = 0; count < visualEntriesCount; count++) {
                yield return visit(visualEntries[count].Origin, visualEntries[count].Length);
            }
        }
    }
}
