/*
 * Exposes a single header of a time scale row as an accessible column header. It stores the scale
 * and the interval. On each request it finds the scale's level in ScaleLevels and then the header
 * whose interval equals the stored one, so bounds, owner and name track the current layout.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native.Accessibility;
using System;
using System.Drawing;
using System.Linq;
namespace CYMENEX.XtraScheduler.Accessibility
{
    public class TimeScaleHeaderAccessible : BaseTimelineViewElementAccessible
    {
        TimeScale timeScale;
        TimeInterval interval;
        public TimeScaleHeaderAccessible(TimelineView view, TimeScale timeScale, TimeInterval interval)
            : base(view)
        {
            this.timeScale = timeScale;
            this.interval = interval;
        }
        public TimeScale TimeScale { get { return timeScale; } }
        public TimeInterval Interval { get { return interval; } }
        public override Rectangle ClientBounds
        {
            get
            {
                Drawing.TimeScaleHeader header = GetHeader();
                return header != null ? header.Bounds : Rectangle.Empty;
            }
        }
        /// <summary>
        /// Returns null when the view info, the level or a header with an equal interval is
        /// missing, and ClientBounds turns that into an empty rectangle.
        /// </summary>
        Drawing.TimeScaleHeader GetHeader()
        {
            return (Drawing.TimeScaleHeader)ViewInfo?.ScaleLevels.Find(l => (l.Headers.FirstOrDefault() as Drawing.TimeScaleHeader)?.Scale == TimeScale)?.Headers.Find(h => h.Interval.Equals(Interval));
        }
        public override object GetOwner()
        {
            return GetHeader();
        }
        protected override System.Windows.Forms.AccessibleRole GetRole()
        {
            return System.Windows.Forms.AccessibleRole.ColumnHeader;
        }
        protected override string GetName()
        {
            // Falls back to the interval's own text when no header or caption is found.
            return GetHeader()?.Caption?? Interval?.ToString();
        }
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                this.interval = null;
                this.timeScale = null;
                base.Dispose();
            }
        }
    }
}
