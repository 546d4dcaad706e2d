/*
 * Gives the year view's month grid an accessible pane with one child per month layout block and
 * bounds that enclose all those blocks. Also defines the year view's day-of-week header element,
 * which reuses the month view header type with a null second argument.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Accessibility
{
    public class YearViewCalendarArea : BaseSchedulerElementAccessible
    {
        public YearViewCalendarArea(MonthView view) : base(view) { }

        /// <summary>
        /// Throws an invalid cast exception if the view passed to the constructor is not a year
        /// view.
        /// </summary>
        public YearView YearView { get { return (YearView)View; } }

        public YearViewInfo ViewInfo
        {
            get
            {
                return YearView?.ViewInfo as YearViewInfo;
            }
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.Pane;
        }
        YearHorizontalMonthViewInfo[] GetMonthViewInfos()
        {
            var viewInfo = ViewInfo;
            if (viewInfo == null)
                return null;
            // Only cell containers of the year month type are kept; any other container is
            // skipped. Null when there is no view info.
            return viewInfo.CellContainers.OfType<YearHorizontalMonthViewInfo>().ToArray();
        }
        public override Rectangle ClientBounds 
        {
            get 
            {
                var containers = GetMonthViewInfos();
                // No view info, or no month blocks, gives an empty rectangle.
                if (containers == null || containers.Length == 0)
                    return Rectangle.Empty;

                // The bounds are the union of all month blocks. Example: blocks at (10,20,100,80)
                // and (120,20,100,80) give left 10, top 20, right 220 and bottom 100, so
                // Rectangle(10,20,210,80).
                var right = containers.Max(n => n.Bounds.Right);
                var bottom = containers.Max(n => n.Bounds.Bottom);
                var left = containers.Min(n => n.Bounds.Left);
                var top = containers.Min(n => n.Bounds.Top);

                return new Rectangle(left, top, right - left, bottom - top);
            }
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            ChildrenInfo info = base.GetChildrenInfo();
            // The declared count is the view info's MonthCount, or 0 without view info.
            info["Months"] = (ViewInfo != null) ? ViewInfo.MonthCount : 0;
            return info;
        }
        protected override void OnChildrenCountChanged()
        {
            var monthViewInfos = GetMonthViewInfos();
            if (monthViewInfos != null)
            {
                // One month child per block, each added before the base call.
                foreach (var monthInfo in monthViewInfos)
                    AddChild(new YearViewMonth(this.YearView, monthInfo));
            }
            base.OnChildrenCountChanged();
        }

        protected override string GetName()
        {
            return "Calendar Area";
        }
    }

    public class YearViewDayOfWeekHeaders : MonthViewDayOfWeekHeaders
    {
        public YearViewDayOfWeekHeaders(YearView view) : base(view, null)
        {
        }
    }
}
