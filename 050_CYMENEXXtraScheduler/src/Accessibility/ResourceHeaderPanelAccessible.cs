/*
 * Exposes the row of resource headers in the current view as one accessible pane. Its bounds and
 * child count are read from the view info's ResourceHeaders list on each request. Its children are
 * one accessible per header, and tab areas get their own element type.
 */
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.Utils.Extensions;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native.Accessibility;
using System.Drawing;
using System.Windows.Forms;
namespace CYMENEX.XtraScheduler.Accessibility
{
    public class ResourceHeaderPanelAccessible : BaseSchedulerElementAccessible
    {
        public ResourceHeaderPanelAccessible(SchedulerViewBase view)
            : base(view)
        {
        }
        public override Rectangle ClientBounds
        {
            get
            {
                // With no view info or no headers, the panel reports empty bounds instead of
                // indexing an empty list.
                if( (View?.ViewInfo==null) || (View.ViewInfo.ResourceHeaders.Count==0) )
                    return Rectangle.Empty;
                // The rectangle runs from the first header's top-left corner to the last header's
                // RightBottom point, so it covers the middle headers only when the list is ordered
                // from first to last on screen.
                Point location = View.ViewInfo.ResourceHeaders[0].Bounds.Location;
                Point rightBottom = View.ViewInfo.ResourceHeaders[View.ViewInfo.ResourceHeaders.Count - 1].Bounds.RightBottom();
                return new Rectangle(location, new Size(rightBottom.X - location.X, rightBottom.Y - location.Y));
            }
        }
        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.Pane;
        }
        protected override AutomationControlType? GetAutomationControlType()
        {
            return AutomationControlType.Header;
        }
        protected override string GetName()
        {
            return "Resource Headers";
        }
        protected override ChildrenInfo GetChildrenInfo()
        {
            return new ChildrenInfo("Resource Header", View?.ViewInfo?.ResourceHeaders.Count ?? 0);
        }
        protected override void OnChildrenCountChanged()
        {
            if (View?.ViewInfo != null)
                foreach (SchedulerHeader header in View.ViewInfo.ResourceHeaders)
                {
                    if (header is TabArea)
                        AddChild(new ResourceTabAreaAccessible(View, header.ResourceCategory?.Id));
                    else
                        AddChild(new ResourceHeaderAccessible(View, header.ResourceCategory?.Id, header.Resource, header.Interval, header.RotateCaption, header.HtmlElement));
                }
        }
    }
}
