/*
 * Stores counts computed for time intervals under a single time scale so callers can reuse them.
 * GetValue returns an exact hit, or else the value of the longest cached interval that shares the
 * start and ends earlier, with the uncovered remainder given through its out parameter. A change
 * of scale in either method empties the cache.
 */
using System.Collections.Generic;
using System.Linq;
namespace CYMENEX.XtraScheduler.Native
{
    public class IntervalCountSimpleIterationCache
    {
        private Dictionary<TimeInterval, long> cache = new Dictionary<TimeInterval, long>();
        TimeScale cacheTimeScale;
        public long? GetValue(TimeInterval interval, TimeScale scale, out TimeInterval needToCalculateInterval)
        {
            needToCalculateInterval = null;
            if (cacheTimeScale != scale)
            {
                this.cache = new Dictionary<TimeInterval, long>();
                this.cacheTimeScale = scale;
                return null;
            }
            // This is a linear scan using Equals; a miss yields the default pair, whose Key is
            // null.
            var containsKeyValue = cache.FirstOrDefault(item => item.Key.Equals(interval));
            if (containsKeyValue.Key != null)
                return containsKeyValue.Value;
            // Example: with [0,10]→1500 cached, asking for [0,15] returns 1500 and sets the out
            // interval to [10,15].
            var smallerKeyValue = cache.Where(item => item.Key.Start == interval.Start && item.Key.End < interval.End).OrderByDescending(item => item.Key.Duration).FirstOrDefault();
            if (smallerKeyValue.Key != null)
            {
                needToCalculateInterval = new TimeInterval(smallerKeyValue.Key.End, interval.End);
                return smallerKeyValue.Value;
            }
            return null;
        }
        public void SetValue(TimeInterval interval, TimeScale scale, long value)
        {
            // Past 2000 entries the whole cache is dropped at once rather than evicting single
            // entries.
            if (this.cacheTimeScale != scale || cache.Count > 2000)
            {
                this.cache = new Dictionary<TimeInterval, long>();
                this.cacheTimeScale = scale;
            }
            // Values under 1000 are never stored, though the reset above still happens first.
            if (value < 1000)
                return;
            var containsKeyValue = cache.FirstOrDefault(item => item.Key.Equals(interval));
            if (containsKeyValue.Key == null)
                this.cache.Add(interval, value);
            else
                this.cache[containsKeyValue.Key] = value;
        }
    }
}
