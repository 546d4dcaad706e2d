/*
 * Accessible list for one month of the year view, with one child per day cell. The element keeps
 * only the month number. It finds its layout block and header again on every query, matching each
 * block by the month that contains the middle of its interval, so bounds follow the current
 * layout.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Accessibility {
    public class YearViewMonth : BaseSchedulerElementAccessible {
        /// <summary>
        /// Stays 1 when the constructor gets no month info.
        /// </summary>
        int month = 1;
        public YearViewMonth(YearView view, YearHorizontalMonthViewInfo monthInfo)
            : base(view) {
            if (monthInfo != null)
                this.month = GetMonthByInterval(monthInfo.Interval);
        }

        public YearView YearView { get { return (YearView)View; } }
        public static int GetMonthByInterval(TimeInterval interval) {
            // The middle of the interval picks the month even when a block also shows days of
            // nearby months. Example: Dec 29 to Feb 9 is 42 days, half is 21, and Dec 29 plus 21
            // days is Jan 19, so month 1. Days truncates, so a span of 31 days adds 15.
            int daysInMonth = (interval.End - interval.Start).Days / 2;
            var middleDay = interval.Start.AddDays(daysInMonth);
            return middleDay.Month;
        }
        private YearHorizontalMonthViewInfo GetViewInfo() {
            var viewInfo = YearView?.ViewInfo as YearViewInfo;
            if (viewInfo == null)
                return null;
            
            // The first block whose middle falls in this month; null if no block matches.
            return viewInfo.CellContainers.OfType<YearHorizontalMonthViewInfo>().FirstOrDefault(n => GetMonthByInterval(n.Interval) == this.month);
        }
        public override Rectangle ClientBounds {
            get {
                var viewInfo = GetViewInfo();
                if (viewInfo != null)
                    return viewInfo.Bounds;
                return Rectangle.Empty;
            }
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.List;
        }
        private MonthHeader GetMonthHeader() {
            var viewInfo = YearView?.ViewInfo as YearViewInfo;
            if (viewInfo == null)
                return null;
            return viewInfo.MonthHeaders.OfType<MonthHeader>().FirstOrDefault(n => n.Month == this.month);
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            var caption = "Month day";
            var info = GetViewInfo();
            // The count is all cells of the block, or 0 when no block matches.
            int count = (info == null) ? 0 : info.Cells.Count;
            return new ChildrenInfo(caption, count);
        }
        protected override void OnChildrenCountChanged() {
            var viewInfo = GetViewInfo();
            if (viewInfo != null)
                foreach (YearSingleMonthCell cell in viewInfo.Cells.OfType<YearSingleMonthCell>())
                    AddChild(new YearViewDayAccessible(this.YearView, this.month, cell));
        }

        protected override string GetName()
        {
            var monthHeader = GetMonthHeader();
            if (monthHeader != null)
            {
                return "Month " + monthHeader.Caption;
            }
            // An empty name is returned when no header matches the month.
            return "";
        }
    }
}
