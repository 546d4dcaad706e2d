/*
 * Accessible strip of month-name headers for the year view, with one child per header and bounds
 * that enclose them all. Also defines the element for a single header. Like the month element,
 * each header child keeps only its month number. It looks up the matching header in the current
 * view info whenever its bounds are asked for, and takes its name from the month names of a date
 * format read at construction.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Accessibility
{
    public class YearViewMonthHeaders : BaseSchedulerElementAccessible
    {
        public YearViewMonthHeaders(MonthView view) : base(view) { }

        /// <summary>
        /// Throws an invalid cast exception when the view is not a year view.
        /// </summary>
        public YearView YearView { get { return (YearView)View; } }

        public YearViewInfo ViewInfo
        {
            get
            {
                return YearView?.ViewInfo as YearViewInfo;
            }
        }
        MonthHeader[] GetMonthHeaders()
        {
            var info = ViewInfo;
            if (info == null)
                return null;
            // Null without view info; entries that are not month headers are skipped.
            return info.MonthHeaders.OfType<MonthHeader>().ToArray();
        }

        public override Rectangle ClientBounds
        {
            get
            {
                var headers = GetMonthHeaders();
                // Missing or empty headers give an empty rectangle.
                if (headers == null || headers.Length == 0)
                    return Rectangle.Empty;

                // The bounds are the union of all header bounds. Example: headers at (0,0,50,20)
                // and (60,0,50,20) give Rectangle(0,0,110,20).
                int left = headers.Min(n => n.Bounds.Left);
                int top = headers.Min(n => n.Bounds.Top);
                int right = headers.Max(n => n.Bounds.Right);
                int bottom = headers.Max(n => n.Bounds.Bottom);
                return new Rectangle(left, top, right - left, bottom - top);
            }
        }
        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.Pane;
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            // The declared count is the number of headers, or 0 without view info.
            return new ChildrenInfo("Month header", GetMonthHeaders()?.Length ?? 0);
        }
        protected override void OnChildrenCountChanged()
        {
            // The headers are read twice, once for the null check and once for the loop.
            if (GetMonthHeaders() != null)
                foreach (var monthHeader in GetMonthHeaders())
                    AddChild(new YearViewMonthHeader(this.YearView, monthHeader));
        }

        protected override string GetName()
        {
            return "Months names";
        }
    }

    public class YearViewMonthHeader : BaseSchedulerElementAccessible
    {
        int month = 1;
        /// <summary>
        /// Read once, when the element is constructed, and kept for naming.
        /// </summary>
        System.Globalization.DateTimeFormatInfo dtfi = Native.DateTimeFormatHelper.CurrentDateTimeFormat;

        public YearViewMonthHeader(MonthView view, MonthHeader monthHeader)
            : base(view)
        {
            // A null header gives month 1.
            month = monthHeader?.Month ?? 1;
        }

        public YearView YearView { get { return (YearView)View; } }

        public YearViewInfo ViewInfo
        {
            get
            {
                return YearView?.ViewInfo as YearViewInfo;
            }
        }

        MonthHeader GetMonthHeader()
        {
            var info = ViewInfo;
            if (info == null)
                return null;
            // Null when no header has this month, which leaves the bounds empty.
            return info.MonthHeaders.OfType<MonthHeader>().FirstOrDefault(n => n.Month == month);
        }

        public override Rectangle ClientBounds
        {
            get
            {
                var header = GetMonthHeader();
                if (header == null)
                    return Rectangle.Empty;
                return header.Bounds;
            }
        }
        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.RowHeader;
        }

        protected override string GetName()
        {
            // The name comes from the format's month names rather than the header's caption.
            // GetMonthName accepts 1 to 13 and throws outside that range.
            return dtfi.GetMonthName(month);
        }
    }
}
