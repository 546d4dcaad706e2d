/*
 * Collection of one-time reminders, unique by persistent id by default, with a check that two
 * collections hold the same set of lead times.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Data.Filtering;
using CYMENEX.Xpo;
using CYMENEX.XtraScheduler.Native;
using System.Xml.Serialization;
using CYMENEX.Utils;
namespace CYMENEX.XtraScheduler
{
    #region ReminderCollection (for OneTime appointment only)
    public class ReminderCollection : SchedulerCollectionBase<Reminder>
    {
        /// <summary>
        /// Treats two collections as identical when they hold the same multiset of TimeBeforeStart
        /// values, whatever the order or other properties. For example, {15 min, 5 min} and {5 min,
        /// 15 min} match. The checks use copies without uniqueness, so duplicates are kept and the
        /// inputs stay unsorted.
        /// </summary>
        internal static bool AreReminderCollectionsIdentical(ReminderCollection reminders1, ReminderCollection reminders2)
        {
            int count = reminders1.Count;
            if (reminders2.Count != count)
                return false;

            ReminderCollection copy1 = new ReminderCollection(DXCollectionUniquenessProviderType.None);
            copy1.AddRange(reminders1);
            ReminderCollection copy2 = new ReminderCollection(DXCollectionUniquenessProviderType.None);
            copy2.AddRange(reminders2);

            TimeBeforeStartReminderComparer comparer = new TimeBeforeStartReminderComparer();
            copy1.Sort(comparer);
            copy2.Sort(comparer);
            for (int i = 0; i < count; i++)
            {
                if (copy1[i].TimeBeforeStart != copy2[i].TimeBeforeStart)
                    return false;
            }
            return true;
        }

        class TimeBeforeStartReminderComparer : IComparer<Reminder>
        {
            #region IComparer<Reminder> Members

            /// <summary>
            /// Plain ascending order of TimeBeforeStart.
            /// </summary>
            public int Compare(Reminder x, Reminder y)
            {
                if (x.TimeBeforeStart < y.TimeBeforeStart)
                    return -1;
                if (x.TimeBeforeStart == y.TimeBeforeStart)
                    return 0;
                return 1;
            }

            #endregion
        }

        /// <summary>
        /// The public constructor uses PersistentUniqueIdProvider to keep items unique.
        /// </summary>
        public ReminderCollection()
            : base(DXCollectionUniquenessProviderType.PersistentUniqueIdProvider)
        {
        }
        protected internal ReminderCollection(DXCollectionUniquenessProviderType uniquenessProviderType)
            : base(uniquenessProviderType)
        {
        }
        /// <summary>
        /// No index cache is kept, so this collection never reads a stale cached position.
        /// </summary>
        protected override bool IsIndexCacheEnabled { get { return false; } }

        internal IList<Reminder> ObtainInnerList()
        {
            return this.InnerList;
        }
    }
    #endregion
}
