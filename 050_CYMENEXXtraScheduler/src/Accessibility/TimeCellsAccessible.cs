/*
 * Exposes the day view's area of time cells as an accessible pane spanning its cell containers.
 * The child count is the number of containers. Each child is a column accessible keyed by the
 * container's resource and interval, so it can find its column again later.
 */
using CYMENEX.Accessibility;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native.Accessibility;
using System.Drawing;
using System.Windows.Forms;
namespace CYMENEX.XtraScheduler.Accessibility
{
    public class TimeCellsAccessible : BaseSchedulerElementAccessible
    {
        public TimeCellsAccessible(DayView view)
            : base(view)
        {
        }
        public DayView DayView { get { return (DayView)View; } }
        public override Rectangle ClientBounds
        {
            get
            {
                if ((DayView?.ViewInfo == null) || (DayView.ViewInfo.CellContainers.Count == 0))
                    return Rectangle.Empty;
                // Bounds run from the first container's top-left corner to the last container's
                // RightBottom point; the containers in between are not examined.
                Point location = DayView.ViewInfo.CellContainers[0].Bounds.Location;
                Point rightBottom = DayView.ViewInfo.CellContainers[DayView.ViewInfo.CellContainers.Count - 1].Bounds.RightBottom();
                return new Rectangle(location, new Size(rightBottom.X - location.X, rightBottom.Y - location.Y));
            }
        }
        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.Pane;
        }
        protected override string GetName()
        {
            return "Time Cells";
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            // The count covers every cell container, one for each child added in
            // OnChildrenCountChanged.
            return new ChildrenInfo("Day Header", DayView?.ViewInfo?.CellContainers.Count ?? 0);
        }
        protected override void OnChildrenCountChanged()
        {
            if(DayView?.ViewInfo!=null)
                foreach (DayViewColumn column in DayView.ViewInfo.CellContainers)
                    AddChild(new DayColumnAccessible(DayView, column.Resource, column.Interval));
        }
    }
}
