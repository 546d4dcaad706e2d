/*
 * UI Automation pane holding one calendar area per resource shown in the month view. Children are
 * built from the view's resource headers, whether they are drawn as tabs or as headers.
 */
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Accessibility {
	public class MonthViewCalendarRow : BaseSchedulerElementAccessible {
		public MonthViewCalendarRow(XtraScheduler.MonthView view)
			: base(view) {
		}
		public XtraScheduler.MonthView MonthView { get { return (XtraScheduler.MonthView)View; } }
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Pane;
		}
		public override Rectangle ClientBounds {
			get {
	  var cells = MonthView?.ViewInfo?.CellContainers.OfType<MonthSingleWeekViewInfo>().ToArray();
				if(cells == null || cells.Length == 0)
					return Rectangle.Empty;
		// The pane spans from the first weekday header's top-left corner to the furthest right and
		// bottom edges of the week rows. For example, a header at (10,20) with weeks reaching 700
		// and 500 gives a 690×480 rectangle.
		int toX = cells.Max(n => n.Bounds.Right);
		int toY = cells.Max(n => n.Bounds.Bottom);
				int fromX = 0;
				int fromY = 0;
			  CYMENEX.Utils.Drawing.GraphicsInfoArgs infoArgs = MonthView.ViewInfo.WeekDaysHeaders.OfType<DayOfWeekHeader>().First();
				fromX = infoArgs.Bounds.X;
				fromY = infoArgs.Bounds.Y;
				return new Rectangle(fromX, fromY, toX - fromX, toY - fromY);
			}
		}
		protected override ChildrenInfo GetChildrenInfo() {
			ChildrenInfo info = base.GetChildrenInfo();
			// The child count equals the number of resource headers, or 0 while the view info is
			// unavailable.
			info["ResourceTabs"] = MonthView?.ViewInfo?.ResourceHeaders.Count ?? 0;
			return info;
		}
		protected override void OnChildrenCountChanged() {
			if(MonthView?.ViewInfo != null) {
				// The header items are read as TabArea under the Tabs style and as ResourceHeader
				// otherwise. Either way, only the resource id is passed to each area.
				if(MonthView.Control.OptionsView.ResourceCategories.ResourceDisplayStyle == ResourceDisplayStyle.Tabs) {
					foreach(TabArea tabArea in MonthView.ViewInfo.ResourceHeaders) {
						AddChild(new MonthViewCalendarArea(MonthView, tabArea.Resource.Id));
					}
				} else {
					foreach(ResourceHeader resourceHeader in MonthView.ViewInfo.ResourceHeaders) {
						AddChild(new MonthViewCalendarArea(MonthView, resourceHeader.Resource.Id));
					}
				}
			}
			base.OnChildrenCountChanged();
		}
		protected override string GetName() {
			return "Calendar Area";
		}
	}
}
