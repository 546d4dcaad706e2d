/*
 * Keeps a list of dates with a holiday flag, sorted by date so that lookups can binary-search it.
 * The nested comparer orders entries by their full DateTime value and ignores the flag, so the
 * list holds at most one entry per DateTime value.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public struct CustomDate
    {
        private readonly bool isHoliday;
        private readonly DateTime date;
        public bool IsHoliday
        {
            get { return isHoliday; }
        }
        public DateTime Date
        {
            get { return date; }
        }
        public CustomDate(bool isHoliday, DateTime date)
        {
            this.isHoliday = isHoliday;
            this.date = date;
        }
    }
    public class CustomDateCollection
    {
        List<CustomDate> dates;
        CustomDateComparer comparer;
        public IEnumerable<CustomDate> Dates
        {
            get { return dates; }
        }
        public CustomDateCollection()
        {
            dates = new List<CustomDate>();
            comparer = new CustomDateComparer();
        }
        public void Clear()
        {
            dates.Clear();
        }
        /// <summary>
        /// Adding a date not yet stored inserts it at the complement of the BinarySearch result,
        /// which keeps the list sorted.
        /// </summary>
        public void SetDate(DateTime date, bool isHoliday)
        {
            var customDate = new CustomDate(isHoliday, date);
            int res = dates.BinarySearch(customDate, comparer);
            if (res < 0)
            {
                res = ~res;
                dates.Insert(res, customDate);
            }
            else
            {
                // An existing entry is replaced only when it is flagged as a holiday; an existing
                // non-holiday entry keeps its flag.
                if (dates[res].IsHoliday)
                    dates[res] = customDate;
            }
        }
        public void ResetDate(DateTime date)
        {
            // The flag in the probe is irrelevant, because the comparer looks only at Date.
            var customDate = new CustomDate(false, date);
            int res = dates.BinarySearch(customDate, comparer);
            if (res >= 0)
                dates.RemoveAt(res);
        }
        class CustomDateComparer : IComparer<CustomDate>
        {

            #region IComparer<CustomDate> Members

            public int Compare(CustomDate x, CustomDate y)
            {
                return x.Date.CompareTo(y.Date);
            }

            #endregion
        }
    }
}
