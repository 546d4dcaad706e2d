/*
 * Exposes one time ruler cell as an accessible row header, found again on each request by its
 * ruler and its DateTime in the day view's current layout.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native.Accessibility;
using System;
using System.Drawing;
namespace CYMENEX.XtraScheduler.Accessibility {
	public class TimeRulerCellAccessible : BaseSchedulerElementAccessible {
		TimeRuler timeRuler;
		DateTime time;
		public TimeRulerCellAccessible(DayView view, TimeRuler timeRuler, DateTime time) : base(view) {
			this.timeRuler = timeRuler;
			this.time = time;
		}
		public TimeRuler TimeRuler { get { return timeRuler; } }
		public DateTime DateTime { get { return time; } }
		public DayView DayView { get { return (DayView)View; } }
		/// <summary>
		/// Only TimeRulerCell entries whose DateTime equals the stored time match. The result is
		/// null if the ruler or the cell is gone, and ClientBounds then reports an empty rectangle.
		/// </summary>
		TimeRulerCell GetCell() {
			TimeRulerViewInfo viewInfo = DayView?.ViewInfo?.TimeRulers.Find(r => r.Ruler == TimeRuler);
			return viewInfo?.Cells.Find(c => (c is TimeRulerCell) && ((TimeRulerCell)c).DateTime.Equals(DateTime)) as TimeRulerCell;
		}
		public override object GetOwner() {
			return GetCell();
		}
		public override Rectangle ClientBounds {
			get {
				TimeRulerCell cell = GetCell();
				return cell != null ? cell.Bounds : Rectangle.Empty;
			}
		}
		protected override System.Windows.Forms.AccessibleRole GetRole() {
			return System.Windows.Forms.AccessibleRole.RowHeader;
		}
		protected override string GetName() {
			// This is a 12-hour format, so 14:30 becomes "02:30 PM", with the designator taken
			// from the current culture.
			return DateTime.ToString("hh:mm tt");
		}
		public override void Dispose() {
			if(!IsDisposed) {
				this.timeRuler = null;
				base.Dispose();
			}
		}
	}
}
