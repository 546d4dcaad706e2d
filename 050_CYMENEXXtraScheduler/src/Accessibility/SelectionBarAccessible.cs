/*
 * Exposes the timeline view's selection bar as an accessible row whose bounds, owner and cells
 * come from the view info's SelectionBar; while that bar is absent it reports empty bounds, a null
 * owner and no cells.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native.Accessibility;
using System.Drawing;
using System.Windows.Forms;
namespace CYMENEX.XtraScheduler.Accessibility
{
    public class SelectionBarAccessible : BaseTimelineViewElementAccessible
    {
        public SelectionBarAccessible(TimelineView view)
            : base(view)
        {
        }
        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.Row;
        }
        public override Rectangle ClientBounds
        {
            get { return ViewInfo?.SelectionBar?.Bounds ?? Rectangle.Empty; }
        }
        public override object GetOwner()
        {
            return ViewInfo?.SelectionBar;
        }
        protected override string GetName()
        {
            return "Selection Bar";
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            // The count is zero when the view info or the bar is missing.
            return new ChildrenInfo("Cell", ViewInfo?.SelectionBar?.Cells.Count ?? 0);
        }
        protected override void OnChildrenCountChanged()
        {
            // Each child is keyed only by the cell's interval; no resource is passed.
            if (ViewInfo?.SelectionBar != null)
                foreach (ITimeCell cell in ViewInfo?.SelectionBar.Cells)
                    AddChild(new SelectionBarCellAccessible(TimelineView, cell.Interval));
        }
    }
}
