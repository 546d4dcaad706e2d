/*
 * Represents one date header of a DayView for accessibility. It keeps the resource and interval,
 * finds the matching live header in the layout for owner and bounds, and builds its name from the
 * start date plus an optional resource caption.
 */
namespace CYMENEX.XtraScheduler.Accessibility {
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Extensions;
	using CYMENEX.Accessibility;
	using System.Drawing.Design;
	using CYMENEX.XtraScheduler.Drawing;
	using CYMENEX.UIAutomation;

	public class DayHeaderAccessible : BaseSchedulerElementAccessible {
		Resource resource;
		TimeInterval interval;
		public DayHeaderAccessible(DayView view, Resource resource, TimeInterval interval)
			: base(view) {
			this.resource = resource;
			this.interval = interval;
		}
		public DayView DayView {
			get { return (DayView)View; }
		}
		public Resource Resource {
			get { return resource; }
		}

		public TimeInterval Interval {
			get { return interval; }
		}
		/// <summary>
		/// Matches by resource reference and interval equality. It returns null once the layout no
		/// longer has such a header.
		/// </summary>
		SchedulerHeader GetHeader() {
			return DayView?.ViewInfo?.DayHeaders.Find(h => h.Resource == Resource && h.Interval.Equals(Interval));
		}
		public override object GetOwner() {
			return GetHeader();
		}
		public override Rectangle ClientBounds {
			get { return GetHeader()?.Bounds ?? Rectangle.Empty; }
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.ColumnHeader;
		}
		/// <summary>
		/// Example: a header starting on 5 March for resource "Room A" is named "Room A March 05".
		/// </summary>
		protected override string GetName() {
			string name = Interval?.Start.ToString("MMMM dd");
			if (Resource?.HasCaption() == true)
				name = Resource.Caption + " " + name;
			return name;
		}
		public override void Dispose() {
			if (!IsDisposed) {
				resource = null;
				interval = null;
				base.Dispose();
			}
		}
	}
}
