/*
 * Groups a DayView's date headers under one Header pane. It computes its bounds as the span of the
 * headers and adds one DayHeaderAccessible per header in layout order.
 */
namespace CYMENEX.XtraScheduler.Accessibility {
	using System.Windows.Forms;
	using System.Drawing;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Extensions;
	using CYMENEX.Accessibility;
	using System.Drawing.Design;
	using CYMENEX.XtraScheduler.Drawing;
	using CYMENEX.UIAutomation;

	public class DayHeaderPanelAccessible : BaseSchedulerElementAccessible {
		public DayHeaderPanelAccessible(DayView view)
			: base(view) {
		}
		public DayView DayView {
			get { return (DayView)View; }
		}
		/// <summary>
		/// Spans from the top-left of the first header to the bottom-right of the last one. For
		/// example, (10,0) and (410,24) give a 400×24 rectangle at (10,0). It is empty with no
		/// layout or no headers.
		/// </summary>
		public override Rectangle ClientBounds {
			get {
				if (DayView?.ViewInfo == null || DayView.ViewInfo.DayHeaders.Count == 0)
					return Rectangle.Empty;
				Point leftTop = DayView.ViewInfo.DayHeaders[0].Bounds.Location;
				Point rightBottom = DayView.ViewInfo.DayHeaders[DayView.ViewInfo.DayHeaders.Count - 1].Bounds.RightBottom();
				return new Rectangle(leftTop, new Size(rightBottom.X - leftTop.X, rightBottom.Y - leftTop.Y));
			}
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Pane;
		}
		protected override AutomationControlType? GetAutomationControlType() {
			return AutomationControlType.Header;
		}
		protected override string GetName() {
			return "Day Headers";
		}
		/// <summary>
		/// The count is the header count, matching the one child that OnChildrenCountChanged adds
		/// per header.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			return new ChildrenInfo("Day Header", DayView?.ViewInfo?.DayHeaders.Count ?? 0);
		}
		protected override void OnChildrenCountChanged() {
			if (DayView?.ViewInfo != null) {
				foreach (var item in DayView.ViewInfo.DayHeaders) {
					AddChild(new DayHeaderAccessible(DayView, item.Resource, item.Interval));
				}
			}
		}
	}
}
