/*
 * Builds the one-pixel marker rectangles that show where a split indicator crosses appointments,
 * and hands them to a SplitIndicatorMarkersInfo as primary markers. The single-marker calculator
 * marks only the appointment it is given. The multiple-marker calculator first finds the view cell
 * under the pointer by hit-testing near each appointment, then marks every appointment whose time
 * interval overlaps that cell. Each Calculate call clears the markers info first, so it only ever
 * holds the result of the latest call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using CYMENEX.XtraScheduler.Drawing;


namespace CYMENEX.XtraScheduler.Native {

	#region SingleMarkerCalculator
	/// <summary>
	/// Produces at most one marker, spanning the given appointment's visual bounds at the
	/// indicator's position.
	/// </summary>
	public class SingleMarkerCalculator : MarkerCalculator {
		public SingleMarkerCalculator(SchedulerViewInfoBase viewInfo, AppointmentViewInfoCollection appointmentViewInfos, SplitIndicatorType splitIndicatorType)
			: base(viewInfo, appointmentViewInfos, splitIndicatorType) {
		}
		
		protected internal override void Calculate(SplitIndicatorMarkersInfo splitIndicatorMarkersInfo, AppointmentViewInfo appointmentViewInfo, SplitIndicatorInfo splitIndicatorInfo, Point position) {
			// Reset runs before the null check, so a null appointment leaves the markers info
			// empty rather than stale.
			splitIndicatorMarkersInfo.Reset();

			  List<Rectangle> rects = new List<Rectangle>();
			if (appointmentViewInfo == null)
                return;

			Rectangle appointmentRect = appointmentViewInfo.GetVisualBounds();
			Rectangle intervalRect = splitIndicatorInfo.PrimaryRectangle;
			// A vertical appointment gets a 1-pixel-high line across its width at the indicator's
			// Y; any other gets a 1-pixel-wide line down its height at the indicator's X.
			if (appointmentViewInfo is VerticalAppointmentViewInfo)
				rects.Add(new Rectangle(appointmentRect.X , intervalRect.Y , appointmentRect.Width, 1));
			else
				rects.Add(new Rectangle(intervalRect.X , appointmentRect.Y , 1, appointmentRect.Height));

			splitIndicatorMarkersInfo.AddPrimaryMarkers(rects);
		}
	}
	#endregion

	#region MultipleMarkerCalculator
	/// <summary>
	/// Marks every appointment in AppointmentViewInfos that overlaps the time interval of the cell
	/// under the pointer, not only the one passed in.
	/// </summary>
	public class MultipleMarkerCalculator : MarkerCalculator {
		public MultipleMarkerCalculator(SchedulerViewInfoBase viewInfo, AppointmentViewInfoCollection appointmentViewInfos, SplitIndicatorType splitIndicatorType)
			: base(viewInfo, appointmentViewInfos, splitIndicatorType) {
		}

		protected internal override void Calculate(SplitIndicatorMarkersInfo splitIndicatorMarkersInfo, AppointmentViewInfo appointmentViewInfo, SplitIndicatorInfo splitIndicatorInfo, Point position) {
			splitIndicatorMarkersInfo.Reset();

			List<Rectangle> rects = new List<Rectangle>();
			// Returns after Reset, so an empty collection or a null appointment clears all
			// markers.
			if (AppointmentViewInfos.Count == 0 || appointmentViewInfo == null)
				return;

			Rectangle indicatorRectangle = splitIndicatorInfo.PrimaryRectangle;

			SelectableIntervalViewInfo appointmentViewInfoCell = CalculateCurrentViewCell(AppointmentViewInfos, position);

			int count = AppointmentViewInfos.Count;
			for (int i = 0; i < count; i++) {
				AppointmentViewInfo aViewInfo = AppointmentViewInfos[i];
				// Strict overlap: a cell 9:00–10:00 and an appointment 10:00–11:00 share only a
				// border, so 10:00 > 10:00 is false and no marker is added.
				if (IsIntervalsIntersectsWithoutBorders(appointmentViewInfoCell.Interval , aViewInfo.Interval))
				{
					 Rectangle markerRectangle = GetSingleSplitMarkerRect(aViewInfo, indicatorRectangle);
					rects.Add(markerRectangle);
				}
			}
			splitIndicatorMarkersInfo.AddPrimaryMarkers(rects);
		}

		protected internal virtual bool IsIntervalsIntersectsWithoutBorders(TimeInterval intervalContainer , TimeInterval interval)
		{
			return (intervalContainer.End > interval.Start && intervalContainer.Start < interval.End);
		} 
		/// <summary>
		/// If every appointment-based hit gives the same interval, that cell is used; if they
		/// disagree, a direct hit test at the raw position decides. No hits at all yields
		/// SelectableIntervalViewInfo.Empty.
		/// </summary>
		protected internal virtual SelectableIntervalViewInfo CalculateCurrentViewCell(AppointmentViewInfoCollection appointmentViewInfos, Point position) {
			List<SelectableIntervalViewInfo> collection = GetViewCellsIntersectedWidthVirtualSplitIndicator(appointmentViewInfos, position);
			int count = collection.Count;

			if (count == 0)
				return SelectableIntervalViewInfo.Empty;

			SelectableIntervalViewInfo result = collection[0];
			TimeInterval interval = result.Interval;
			for (int i = 1; i < count; i++) {
				TimeInterval resultInterval = collection[i].Interval;
				if (!interval.Equals(resultInterval))
				{
					return ViewInfo.CalcHitInfo(position, true).FindHitInfo(SchedulerHitTest.Interval).ViewInfo;
				}
			}
			return result;
		}

		/// <summary>
		/// Hit-tests once per appointment, at a point moved onto that appointment, and keeps only
		/// hits that found an interval cell.
		/// </summary>
		protected internal virtual List<SelectableIntervalViewInfo> GetViewCellsIntersectedWidthVirtualSplitIndicator(AppointmentViewInfoCollection appointmentViewInfos, Point position) {
			SelectableIntervalViewInfo selectableIntervalViewInfo = SelectableIntervalViewInfo.Empty;
			List<SelectableIntervalViewInfo> result = new List<SelectableIntervalViewInfo>();
			int count = appointmentViewInfos.Count;
			for (int i = 0; i < count; i++) {
				AppointmentViewInfo vInfo = appointmentViewInfos[i];
				Point correctedPoint = CalculateCorrectedPoint(vInfo, position);
				selectableIntervalViewInfo = ViewInfo.CalcHitInfo(correctedPoint, true).FindHitInfo(SchedulerHitTest.Interval).ViewInfo;

				if (selectableIntervalViewInfo != SelectableIntervalViewInfo.Empty)
					result.Add(selectableIntervalViewInfo);
			}
			return result;
		}

		/// <summary>
		/// Same geometry as the single-marker case, applied to one appointment of the collection.
		/// </summary>
		protected internal virtual Rectangle GetSingleSplitMarkerRect(AppointmentViewInfo appointmentViewInfo, Rectangle indicatorRectangle) {
			Rectangle appointmentRect = appointmentViewInfo.GetVisualBounds();
			if (appointmentViewInfo is VerticalAppointmentViewInfo)
				return new Rectangle(appointmentRect.X, indicatorRectangle.Y, appointmentRect.Width, 1);
			else
				return new Rectangle(indicatorRectangle.X, appointmentRect.Y, 1, appointmentRect.Height);


		}

		protected internal virtual Point CalculateCorrectedPoint(AppointmentViewInfo appointmentViewInfo, Point position) {
			Rectangle visualBounds = appointmentViewInfo.GetVisualBounds();
			// For a horizontal indicator, X moves to the appointment's centre and Y stays; e.g.
			// X=100, Width=51 gives 100+25=125 by integer division. Otherwise Y moves to the
			// centre and X stays.
			if (SplitIndicatorType == SplitIndicatorType.Horizontal)
				return new Point(visualBounds.X + visualBounds.Width / 2, position.Y);
			else {
				int y = visualBounds.Y + visualBounds.Height / 2;
				return new Point(position.X, y);
			}
		}
	}
	#endregion

}
