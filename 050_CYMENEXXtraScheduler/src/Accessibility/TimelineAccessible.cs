/*
 * Exposes one resource's timeline row in the timeline view as an accessible row. The element keeps
 * only the resource and finds the matching cell container in the view info's Timelines on every
 * request, deriving bounds, owner and cells from it. With no match it reports empty bounds, a null
 * owner and no children. Each cell becomes a child keyed by the resource and the cell's interval.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native.Accessibility;
using System.Drawing;
namespace CYMENEX.XtraScheduler.Accessibility
{
    public class TimelineAccessible : BaseTimelineViewElementAccessible
    {
        Resource resource;
        public TimelineAccessible(TimelineView view, Resource resource)
            : base(view)
        {
            this.resource = resource;
        }
        public Resource Resource { get { return resource; } }
        public override Rectangle ClientBounds
        {
            get
            {
                SchedulerViewCellContainer timeline = GetTimeline();
                return timeline != null ? timeline.Bounds : Rectangle.Empty;
            }
        }
        /// <summary>
        /// The first timeline whose Resource is == to the stored one is returned, or null if none
        /// is.
        /// </summary>
        SchedulerViewCellContainer GetTimeline()
        {
            return ViewInfo?.Timelines.Find(t => t.Resource == Resource);
        }
        public override object GetOwner()
        {
            return GetTimeline();
        }
        protected override System.Windows.Forms.AccessibleRole GetRole()
        {
            return System.Windows.Forms.AccessibleRole.Row;
        }
        protected override string GetName()
        {
            string str = "Timeline";
            // A resource captioned "Room A" gives "Room A Timeline"; a null or uncaptioned
            // resource gives "Timeline".
            if (Resource?.HasCaption() == true)
                str = Resource.Caption + " " + str;
            return str;
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            return new ChildrenInfo("Time TimeScale Header", GetTimeline()?.Cells.Count ?? 0);
        }
        protected override void OnChildrenCountChanged()
        {
            SchedulerViewCellContainer timeline = GetTimeline();
            if (timeline != null)
                foreach (ITimeCell cell in timeline.Cells)
                    AddChild(new TimelineCellAccessible(TimelineView, Resource, cell.Interval));
        }
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                this.resource = null;
                base.Dispose();
            }
        }
    }
}
