/*
 * Orders reminders by AlertTime so that earlier alerts sort first, through both the generic and
 * the non-generic comparer interfaces.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CYMENEX.Data.Filtering;
using CYMENEX.Xpo;

namespace CYMENEX.XtraScheduler
{
    public class ReminderBaseComparer : IComparer<ReminderBase>,
        IComparer
    {
        #region IComparer Members

        int IComparer.Compare(object x, object y)
        {
            ReminderBase rX = (ReminderBase)x;
            ReminderBase rY = (ReminderBase)y;
            return CompareCore(rX, rY);
        }

        #endregion

        #region IComparer<ReminderBase> Members

        public int Compare(ReminderBase rX, ReminderBase rY)
        {
            return CompareCore(rX, rY);
        }

        #endregion

        /// <summary>
        /// Compares raw ticks, so reminders with equal alert times compare as 0 and their relative
        /// order is not defined by this comparer.
        /// </summary>
        protected internal int CompareCore(ReminderBase rX, ReminderBase rY)
        {
            return rX.AlertTime.Ticks.CompareTo(rY.AlertTime.Ticks);
        }
    }

    public class ReminderComparer : ReminderBaseComparer,
        IComparer<Reminder>
    {
        #region IComparer<Reminder> Members

        /// <summary>
        /// Lets the same comparer sort Reminder lists directly.
        /// </summary>
        public int Compare(Reminder x, Reminder y)
        {
            return CompareCore(x, y);
        }

        #endregion
    }
}
