/*
 * Process-wide static settings: a validated default occurrence count that starts at 10, and a
 * boolean flag that starts false.
 */
#region Using Directives

using System.ComponentModel;
using CYMENEX.XtraScheduler.Native;

#endregion

namespace CYMENEX.XtraScheduler {
    #region SchedulerControlCompatibility
    public static class SchedulerControlCompatibility {
        /// <summary>
        /// Seeds the backing field; the DefaultValue(10) attribute below must stay equal to this
        /// constant.
        /// </summary>
        internal const int DefaultOccurrenceCountValue = 10;
        #region Properties
        [DefaultValue(10)]
        [NotifyParentProperty(true)]
        public static int DefaultOccurrenceCount {
            get { return defaultOccurrenceCount; }
            set {
                // Zero and negative values are passed to Exceptions.ThrowArgumentException before
                // any assignment.
                if (value <= 0)
                    Exceptions.ThrowArgumentException("DefaultOccurrenceCount", value);
                defaultOccurrenceCount = value;
            }
        }
        public static bool ConvertTimeZonesForAllDayRecurrence { get; set; }
        #endregion
        static int defaultOccurrenceCount = DefaultOccurrenceCountValue;
    }
    #endregion
}
