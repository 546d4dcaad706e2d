/*
 * Holds time-of-day intervals and reports the span from the first item's start to the last item's
 * end, based on position only. It also checks whether any item overlaps a given interval.
 */
using System;
using CYMENEX.Utils;
using System.ComponentModel;
namespace CYMENEX.XtraScheduler {
    public class TimeOfDayIntervalCollection : DXCollection<TimeOfDayInterval> {
        public TimeOfDayIntervalCollection() {
            UniquenessProviderType = DXCollectionUniquenessProviderType.None;
        }
        [DescriptionAttribute("Gets the start of the first work time interval in a collection.")]
        public TimeSpan Start {
            get {
                // An empty collection reports zero for Start and End, so Duration is zero as well.
                if (Count <= 0)
                    return TimeSpan.Zero;
                return this[0].Start;
            }
        }
        [DescriptionAttribute("Gets the end of the last work time interval in a collection.")]
        public TimeSpan End {
            get {
                if (Count <= 0)
                    return TimeSpan.Zero;
                return this[Count - 1].End;
            }
        }
        [DescriptionAttribute("Gets the duration of the time interval starting at the earliest work time and finishing at the latest work time in a collection.")]
        public TimeSpan Duration { get { return End - Start; } }
        /// <summary>
        /// Returns true at the first item whose IntersectsWithExcludingBounds matches, and false
        /// for an empty collection.
        /// </summary>
        internal bool IntersectsWithExcludingBounds(TimeOfDayInterval interval) {
            int count = this.Count;
            for (int i = 0; i < count; i++) {
                if (this[i].IntersectsWithExcludingBounds(interval))
                    return true;
            }
            return false;
        }
    }
}
