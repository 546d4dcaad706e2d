/*
 * Exposes one time scale of the timeline view as an accessible header pane. The element keeps the
 * TimeScale model object as its owner. It finds the scale's row in the view info's ScaleLevels
 * each time by checking which level's first header is a TimeScaleHeader for this scale. Bounds,
 * child count and children all come from that level's headers, and each child is keyed by the
 * scale and the header's interval.
 */
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native.Accessibility;
using System.Drawing;
using System.Linq;
namespace CYMENEX.XtraScheduler.Accessibility
{
    public class TimeScaleAccessible : BaseTimelineViewElementAccessible
    {
        TimeScale timeScale;
        public TimeScaleAccessible(TimelineView view, TimeScale timeScale)
            : base(view)
        {
            this.timeScale = timeScale;
        }
        public TimeScale TimeScale { get { return timeScale; } }
        /// <summary>
        /// Levels with no headers, or whose first header is not a TimeScaleHeader, give null in the
        /// comparison and are skipped. Null is returned if no level matches.
        /// </summary>
        Drawing.SchedulerHeaderLevel GetHeaderLevel()
        {
            return ViewInfo?.ScaleLevels.Find(l => (l.Headers.FirstOrDefault() as Drawing.TimeScaleHeader)?.Scale == TimeScale);
        }
        public override Rectangle ClientBounds
        {
            get
            {
                Drawing.SchedulerHeaderLevel headerLevel = GetHeaderLevel();
                if ((headerLevel == null) || (headerLevel.Headers.Count == 0))
                    return Rectangle.Empty;
                // For example, a first header at (0,0,40,20) and a last one at (120,0,40,20) give
                // (0,0,160,20). Only the two end headers are read, so the headers are taken to run
                // left to right.
                Rectangle firstHeaderBounds = headerLevel.Headers[0].Bounds;
                Rectangle lastHeaderBounds = headerLevel.Headers[headerLevel.Headers.Count - 1].Bounds;
                return new Rectangle(firstHeaderBounds.X, firstHeaderBounds.Y, lastHeaderBounds.Right - firstHeaderBounds.X, lastHeaderBounds.Bottom - firstHeaderBounds.Y);
            }
        }
        public override object GetOwner()
        {
            return TimeScale;
        }
        protected override System.Windows.Forms.AccessibleRole GetRole()
        {
            return System.Windows.Forms.AccessibleRole.Pane;
        }
        protected override AutomationControlType? GetAutomationControlType()
        {
            return AutomationControlType.Header;
        }
        protected override string GetName()
        {
            string str = "Time Scale";
            if (!string.IsNullOrEmpty(this.TimeScale?.DisplayName))
                str = this.TimeScale.DisplayName + " " + str;
            return str;
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            return new ChildrenInfo("Time TimeScale Header", GetHeaderLevel()?.Headers.Count ?? 0);
        }
        protected override void OnChildrenCountChanged()
        {
            Drawing.SchedulerHeaderLevel headerLevel = GetHeaderLevel();
            if (headerLevel != null)
                foreach (SchedulerHeader header in headerLevel.Headers)
                    AddChild(new TimeScaleHeaderAccessible(TimelineView, TimeScale, header.Interval));
        }
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                this.timeScale = null;
                base.Dispose();
            }
        }
    }
}
