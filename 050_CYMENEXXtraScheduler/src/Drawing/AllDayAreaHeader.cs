/*
 * A day header that keeps the base skin choice unless flagged as being in a today all-day area.
 */
using CYMENEX.Skins;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Buttons;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
    public class AllDayAreaHeader : DayHeader {
        public AllDayAreaHeader(BaseHeaderAppearance appearance) : base(appearance) { }
        public AllDayAreaHeader() : base() { }
        internal bool HasTodayAllDayAreaState {
            get;
            set;
        }
        protected internal override string CalcActualSkinElementName(bool hideSelection) {
            if (!HasTodayAllDayAreaState)
                return base.CalcActualSkinElementName(hideSelection);

            // When flagged, a hidden selection selects the unselected elements even if Selected is
            // set. Alternate then picks the today variant of the all-day area skin.
            if (Selected && !hideSelection)
                return Alternate ? SchedulerSkins.SkinAllDayAreaTodaySelected : SchedulerSkins.SkinAllDayAreaSelected;
            else
                return Alternate ? SchedulerSkins.SkinAllDayAreaToday : SchedulerSkins.SkinAllDayArea;
        }
    }
}
