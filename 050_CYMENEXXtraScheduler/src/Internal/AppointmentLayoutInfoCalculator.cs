/*
 * Turns appointments into layout records for one cell container and then assigns them rows. Each
 * appointment is converted to client time and dropped if it starts before a cutoff. Its interval
 * is mapped to a cell range and then either snapped to whole cells or given fractional offsets,
 * with short appointments possibly stretched to a minimum size. CalculateLayout then positions
 * each group, stacking the groups' rows one after another, and both loops poll the container's
 * cancellation token.
 */
using CYMENEX.Utils.Html;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace CYMENEX.XtraScheduler.Internal
{
	internal class AppointmentLayoutInfoCalculator
	{
		#region Properties
		CellContainerLayoutInfo CellContainerLayoutInfo { get; set; }
		SchedulerViewType? ViewType { get; set; }
		public Func<Appointment, DxHtmlRootElement> GetAppointmentHtmlElement { get; set; }
		#endregion

		public AppointmentLayoutInfoCalculator(CellContainerLayoutInfo cellContainerLayoutInfo, SchedulerViewType? viewType) {
			CellContainerLayoutInfo = cellContainerLayoutInfo;
			ViewType = viewType;
		}

		public AppointmentLayoutInfoCollection CreateAppointmentLayoutInfoCollection(AppointmentBaseCollection appointments, DateTime minAppointmentStart) {
			AppointmentLayoutInfoCollection collection = new AppointmentLayoutInfoCollection();
			foreach(Appointment appointment in appointments) {
				// A cancelled run yields an empty collection, not a partial one, so callers never
				// see only some of the appointments.
				if(CellContainerLayoutInfo.Token.IsCancellationRequested)
					return new AppointmentLayoutInfoCollection();
				TimeInterval timeInterval = new TimeInterval(appointment.Start, appointment.End);
				timeInterval.AllDay = appointment.AllDay;
				// The cutoff check and cell lookup below use this converted interval, not the
				// appointment's own Start and End.
				timeInterval = CellContainerLayoutInfo.TimeZoneHelper.ToClientTime(timeInterval, true);
				if(timeInterval.Start < minAppointmentStart)
					continue;
				var appointmentLayoutInfo = CreateAppointmentLayoutInfo(appointment, timeInterval);
				if(GetAppointmentHtmlElement != null) {
					appointmentLayoutInfo.HtmlElement = GetAppointmentHtmlElement(appointment);
				}
				collection.Add(appointmentLayoutInfo);
			}
			return collection;
		}
		public void CalculateLayout(IEnumerable<AppointmentLayoutInfoCollection> appointmentLayoutInfoGroups, bool stretchedAppointment) {
			int firstPosition = 0;
			foreach(var item in appointmentLayoutInfoGroups) {
				if(CellContainerLayoutInfo.Token.IsCancellationRequested)
					return;
				AppointmentPositionCalculator calculator = CreateAppointmentPositionCalculator(stretchedAppointment);
				calculator.CalculatePosition(item, firstPosition);
				// Each group starts after the rows of the previous groups: groups with MaxPosition
				// 3 and 2 get first positions 0, 3 and 5.
				firstPosition += item.MaxPosition;
			}
		}
		AppointmentLayoutInfo CreateAppointmentLayoutInfo(Appointment appointment, TimeInterval timeInterval) {
			AppointmentLayoutInfo appointmentLayoutInfo = new AppointmentLayoutInfo(appointment, CellContainerLayoutInfo.GetActualResource(appointment));
			appointmentLayoutInfo.Start = timeInterval.Start;
			appointmentLayoutInfo.End = timeInterval.End;
			var cellIndexes = CellContainerLayoutInfo.GetCellIndexes(timeInterval);
			appointmentLayoutInfo.StartCellIndex = cellIndexes.FirstCellIndex;
			appointmentLayoutInfo.EndCellIndex = cellIndexes.LastCellIndex;
			CalculateAppointmentLayoutInfoInterval(appointmentLayoutInfo);
			return appointmentLayoutInfo;
		}
		/// <summary>
		/// Fits the record to its cell range: snapping fills whole cells; otherwise the record is
		/// clipped to the range and given fractional offsets, and with mode Never a record shorter
		/// than the minimum size is lengthened.
		/// </summary>
		void CalculateAppointmentLayoutInfoInterval(AppointmentLayoutInfo appointmentLayoutInfo) {
			int firstCellIndex = appointmentLayoutInfo.StartCellIndex;
			int lastCellIndex = appointmentLayoutInfo.EndCellIndex;
			TimeInterval startCellInterval = CellContainerLayoutInfo.GetCellIntervalByIndex(firstCellIndex);
			TimeInterval endCellInterval = CellContainerLayoutInfo.GetCellIntervalByIndex(lastCellIndex);
			TimeInterval interval = new TimeInterval(startCellInterval.Start, endCellInterval.End);
			if(ShouldSnapToCells(appointmentLayoutInfo, CellContainerLayoutInfo.AppointmentSnapToCells)) {
				// StartCellOffset stays at its default 0, so the snapped appointment runs from the
				// start of the first cell to the end of the last.
				appointmentLayoutInfo.EndCellOffset = 1;
				if(appointmentLayoutInfo.Appointment.AllDay) {
					// An all-day appointment whose first cell is on a different date than its
					// start keeps its own Start and End outside Year and WorkWeek views; only the
					// end offset is snapped.
					if(interval.Start.Date != appointmentLayoutInfo.Appointment.Start.Date) {
						if(ViewType != SchedulerViewType.Year && ViewType != SchedulerViewType.WorkWeek)
							return;
					}
				}
				appointmentLayoutInfo.Start = interval.Start;
				appointmentLayoutInfo.End = interval.End;
				return;
			}
			TimeInterval tickIntersection = new TimeInterval(appointmentLayoutInfo.Start, appointmentLayoutInfo.End)
								.Intersect(interval);
			appointmentLayoutInfo.Start = tickIntersection.Start;
			appointmentLayoutInfo.End = tickIntersection.End;
			appointmentLayoutInfo.StartCellOffset = CalculateOffset(tickIntersection.Start, startCellInterval);
			appointmentLayoutInfo.EndCellOffset = CalculateOffset(tickIntersection.End, endCellInterval);
			// WhenAppointmentIsTooSmall that did not snap ends here; only Never goes on to enforce
			// a minimum size.
			if(CellContainerLayoutInfo.AppointmentSnapToCells != AppointmentSnapToCellsMode.Never)
				return;
			double minSizeRatio = (double)CellContainerLayoutInfo.AppointmentMinSize / CellContainerLayoutInfo.CellMinSize;
			if(minSizeRatio <= 0)
				return;
			double start = appointmentLayoutInfo.StartCellIndex + appointmentLayoutInfo.StartCellOffset;
			double duration = appointmentLayoutInfo.EndCellIndex + appointmentLayoutInfo.EndCellOffset - start;
			if(minSizeRatio - duration <= 0)
				return;
			// Capped at one past the last cell. Example: start 3.25, duration 0.25 and ratio 0.5
			// give end 3.75, so EndCellIndex 3 and EndCellOffset 0.75.
			double end = Math.Min(start + minSizeRatio, CellContainerLayoutInfo.LastCellIndex + 1);
			appointmentLayoutInfo.EndCellIndex = Math.Min((int)end, CellContainerLayoutInfo.LastCellIndex);
			appointmentLayoutInfo.EndCellOffset = end - appointmentLayoutInfo.EndCellIndex;
			endCellInterval = CellContainerLayoutInfo.GetCellIntervalByIndex(appointmentLayoutInfo.EndCellIndex);
			appointmentLayoutInfo.End = CalculateDateTimeFromOffset(appointmentLayoutInfo.EndCellOffset, endCellInterval);
		}
		bool ShouldSnapToCells(AppointmentLayoutInfo appointmentLayoutInfo, AppointmentSnapToCellsMode appointmentSnapToCells) {
			// WhenAppointmentIsTooSmall snaps only when the end cell index is less than two past
			// the start one, e.g. cells 4 to 5 but not 4 to 6.
			return appointmentSnapToCells == AppointmentSnapToCellsMode.Always || appointmentSnapToCells == AppointmentSnapToCellsMode.WhenAppointmentIsTooSmall && appointmentLayoutInfo.EndCellIndex - appointmentLayoutInfo.StartCellIndex < 2;
		}
		/// <summary>
		/// Linear interpolation inside the cell: offset 0.5 in a 10:00–10:30 cell gives 10:15.
		/// </summary>
		DateTime CalculateDateTimeFromOffset(double offset, TimeInterval interval) {
			DateTime r = interval.Start;
			if(offset == 0) return r;
			long ticks = interval.Duration.Ticks;
			return r.AddTicks((long)(ticks * offset));
		}
		/// <summary>
		/// Inverse of CalculateDateTimeFromOffset; a zero-length cell gives 0 and times before the
		/// cell start clamp to 0.
		/// </summary>
		double CalculateOffset(DateTime start, TimeInterval interval) {
			long ticks = interval.Duration.Ticks;
			if(ticks == 0) return 0;
			double offset = (double)(start.Ticks - interval.Start.Ticks) / ticks;
			return Math.Max(0, offset);
		}
		AppointmentPositionCalculator CreateAppointmentPositionCalculator(bool stretchedAppointment) {
			if(stretchedAppointment)
				return new StretchedAppointmentPositionCalculator(CellContainerLayoutInfo.Token);
			else
				return new AppointmentPositionCalculator(CellContainerLayoutInfo.Token);
		}
	}
}
