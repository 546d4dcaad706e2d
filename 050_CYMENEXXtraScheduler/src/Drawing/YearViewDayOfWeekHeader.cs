/*
 * A year view day-of-week header whose clone keeps the appearance and day, and whose caption
 * appearance prefers OptimalAppearance when it is set.
 */
using System;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Drawing {
    public class YearViewDayOfWeekHeader : DayOfWeekHeader {
        public YearViewDayOfWeekHeader(BaseHeaderAppearance appearance, DayOfWeek dayOfWeek) : base(appearance, dayOfWeek) { }
        protected override SchedulerHeader CreateCloneInstance() {
            return new YearViewDayOfWeekHeader(Appearance, DayOfWeek);
        }
        protected internal override CYMENEX.Utils.AppearanceObject CalcActualCaptionAppearance(bool hideSelection) {
            // hideSelection is ignored; Alternate alone picks the alternate caption appearance,
            // from whichever source is used.
            if (OptimalAppearance != null)
                return Alternate ? OptimalAppearance.AlternateHeaderCaption : OptimalAppearance.HeaderCaption;
            return Alternate ? Appearance.AlternateHeaderCaption : Appearance.HeaderCaption;
        }
    }
}
