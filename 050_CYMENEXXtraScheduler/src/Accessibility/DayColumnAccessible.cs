/*
 * Exposes one day view column, identified by a resource and a time interval, as an accessible
 * column. Only those two keys are stored, and the live DayViewColumn is searched for among the
 * view's cell containers whenever the owner, bounds or cells are needed. This lets the element
 * follow relayouts, and it reports empty bounds and no cells when nothing matches. Children are
 * time cell accessibles for the column's TimeCell cells.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native.Accessibility;
using System;
using System.Drawing;
namespace CYMENEX.XtraScheduler.Accessibility
{
    public class DayColumnAccessible : BaseSchedulerElementAccessible
    {
        Resource resource;
        TimeInterval interval;
        public DayColumnAccessible(DayView view, Resource resource, TimeInterval interval)
            : base(view)
        {
            this.resource = resource;
            this.interval = interval;
        }
        public DayView DayView { get { return (DayView)View; } }
        public Resource Resource { get { return resource; } }
        public TimeInterval Interval { get { return interval; } }
        /// <summary>
        /// Returns null if the view, its view info or a match is missing. Only DayViewColumn
        /// containers with the same resource (by ==) and an Equals-equal interval qualify.
        /// </summary>
        DayViewColumn GetColumn()
        {
            return DayView?.ViewInfo?.CellContainers.Find(cc => (cc is DayViewColumn) && (cc.Resource == Resource) && cc.Interval.Equals(Interval)) as DayViewColumn;
        }
        public override object GetOwner()
        {
            return GetColumn();
        }
        public override Rectangle ClientBounds
        {
            get 
            {
                DayViewColumn column = GetColumn();
                return column != null ? column.Bounds : Rectangle.Empty;
            }
        }
        protected override System.Windows.Forms.AccessibleRole GetRole()
        {
            return System.Windows.Forms.AccessibleRole.Column;
        }
        protected override string GetName()
        {
            // A start of March 5 gives "March 05", and a resource captioned "Room A" makes it
            // "Room A March 05". Month names follow the current culture.
            string str = Interval?.Start.ToString("MMMM dd");
            if (Resource?.HasCaption() == true)
                str = Resource.Caption + " " + str;
            return str;
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            return new ChildrenInfo("Cell", GetColumn()?.Cells?.Count ?? 0);
        }
        protected override void OnChildrenCountChanged()
        {
            if (DayView == null)
                return;
            DayViewColumn column = GetColumn();
            if (column?.Cells != null)
                foreach (SchedulerViewCellBase cell in column.Cells)
                    if (cell is TimeCell)
                        AddChild(new DayViewTimeCellAccessible(DayView, cell.Resource, cell.Interval));
        }
        public override void Dispose()
        {
            if (!IsDisposed)
            {
                resource = null;
                interval = null;
                base.Dispose();
            }
        }
    }
}
