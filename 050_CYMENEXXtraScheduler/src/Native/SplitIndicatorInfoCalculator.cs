/*
 * Computes where the split indicator line is drawn over the scheduler view, and Calculate stores
 * the result as the SplitIndicatorInfo's PrimaryRectangle. The rectangle is one pixel thick and
 * spans the full view height for the vertical type, or the full view width otherwise. Its start
 * point comes from converting the split time through the appointment's position converter when an
 * appointment and a real time are both given. Otherwise it comes from the mouse position, aligned
 * to the view's top or left edge.
 */
using CYMENEX.XtraScheduler.Drawing;
using System;
using System.Drawing;

namespace CYMENEX.XtraScheduler.Native {
	public class SplitIndicatorInfoCalculator {
		private SplitIndicatorInfo splitIndicatorInfo;
		private SchedulerViewInfoBase viewInfo;
		/// <summary>
		/// Captured once in the constructor, so later changes to SplitIndicatorInfo.Type do not
		/// affect this calculator.
		/// </summary>
		private SplitIndicatorType splitIndicatorType;
		public SplitIndicatorInfoCalculator(SplitIndicatorInfo splitIndicatorInfo, SchedulerViewInfoBase viewInfo) {
			if (splitIndicatorInfo == null) {
				Exceptions.ThrowArgumentNullException("splitIndicatorInfo");
			}
			if (viewInfo == null) {
				Exceptions.ThrowArgumentNullException("viewInfo");
			}
			this.splitIndicatorInfo = splitIndicatorInfo;
			this.viewInfo = viewInfo;
			this.splitIndicatorType = this.SplitIndicatorInfo.Type;
		}
		public SplitIndicatorInfo SplitIndicatorInfo { get { return splitIndicatorInfo; } }
		public SchedulerViewInfoBase ViewInfo { get { return viewInfo; } }
		public SplitIndicatorType SplitIndicatorType { get { return splitIndicatorType; } }
		public virtual void Calculate(AppointmentViewInfo appointmentViewInfo, DateTime splitTime, Point mousePosition) {
			this.SplitIndicatorInfo.PrimaryRectangle = GetSplitIndicatorRect(appointmentViewInfo, splitTime, mousePosition);
		}
		protected internal virtual Rectangle GetSplitIndicatorRect(AppointmentViewInfo appointmentViewInfo, DateTime splitTime, Point mousePosition) {
			Rectangle boundsOfSchedulerViewInfo = ViewInfo.Bounds;
			Point startPoint = CalcSplitIndicatorStartPoint(mousePosition, appointmentViewInfo, splitTime);
			// Example: view bounds 800x600 give a size of 1x600 for a vertical indicator and 800x1
			// for a horizontal one.
			Size size = (SplitIndicatorType == SplitIndicatorType.Vertical) ? new Size(1, boundsOfSchedulerViewInfo.Height) : new Size(boundsOfSchedulerViewInfo.Width, 1);
			return new Rectangle(startPoint, size);
		}
		protected internal virtual Point CalcSplitIndicatorStartPoint(Point mousePosition, AppointmentViewInfo appointmentViewInfo, DateTime splitTime) {
			// DateTime.MinValue stands for no split time here; the mouse-based fallback below is
			// used then, and also when there is no appointment.
			if (appointmentViewInfo != null && splitTime != DateTime.MinValue)
				return GetPositionForDateTime(appointmentViewInfo, ViewInfo, splitTime);
			Rectangle boundsOfSchedulerViewInfo = ViewInfo.Bounds;
			// Example: mouse at (120, 45) in a view whose bounds start at (10, 20) gives (120, 20)
			// for a vertical line and (10, 45) for a horizontal one.
			if (SplitIndicatorType == SplitIndicatorType.Vertical)
				return new Point(mousePosition.X, boundsOfSchedulerViewInfo.Y);
			else
				return new Point(boundsOfSchedulerViewInfo.X, mousePosition.Y);
		}
		protected internal virtual Point GetPositionForDateTime(AppointmentViewInfo appointmentViewInfo, SchedulerViewInfoBase viewInfo, DateTime splitTime) {
			return AppointmentViewInfoPositionTimeConverter.CreateConverter(appointmentViewInfo, viewInfo).ConvertTimeToPosition(splitTime);
		}
	}
}
