/*
 * Holds one cell container's resource, resource category and horizontal bounds, plus an adjustable
 * window of first and last cell indexes used to map appointment time intervals onto cells.
 * GetCellIndexes finds the cells an interval covers, and CalculateCellOffset gives the fraction of
 * a cell that has passed at a given time. GetActualResource picks the resource an appointment is
 * shown under. The minimum sizes, snapping mode and time zone helper are not set here and stay at
 * their defaults until the creator assigns them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Internal {
	#region CellContainerLayoutInfo
	class CellContainerLayoutInfo {
		readonly SchedulerViewCellContainer cellContainer;
		/// <summary>
		/// Keeps the container's X and size but sets Y to 0, so positions computed from it are
		/// relative to the container's top.
		/// </summary>
		Rectangle cellContainerBounds;
		/// <summary>
		/// -1 marks an empty window; the constructor sets the first index to 0 only when cells
		/// exist, and sets the last index to Count - 1, which is -1 for an empty container.
		/// </summary>
		int firstCellIndex = -1;
		int lastCellIndex = -1;
		CancellationToken token;
		public CellContainerLayoutInfo(SchedulerViewCellContainer cellContainer) {
			this.cellContainer = cellContainer;
			this.Resource = CellContainer.Resource;
			this.ResourceCategory = CellContainer.ResourceCategory;
			this.cellContainerBounds = new Rectangle(CellContainer.Bounds.X, 0, CellContainer.Bounds.Width, CellContainer.Bounds.Height);
			if (Cells.Count > 0)
				firstCellIndex = 0;
			lastCellIndex = Cells.Count - 1;
		}
		#region Properties
		SchedulerViewCellBaseCollection Cells { 
			get { return CellContainer.Cells; } 
		}
		internal TimeInterval Interval {
			get {
				if (Cells.Count == 0 || FirstCellIndex < 0 || LastCellIndex < 0)
					return TimeInterval.Empty;
				// The interval runs from the start of the window's first cell to the end of its
				// last cell, and keeps the container's AllDay flag.
				return new TimeInterval(Cells[FirstCellIndex].Interval.Start, Cells[LastCellIndex].Interval.End) { 
					AllDay = cellContainer.Interval.AllDay };
			}
		}
		internal Resource Resource { get; set; }
		internal CancellationToken Token { get { return token; } set { token = value; } }
		internal int FirstCellIndex { get { return firstCellIndex; } set { firstCellIndex = value; } }
		internal int LastCellIndex { get { return lastCellIndex; } set { lastCellIndex = value; } }
		#endregion
		internal Rectangle GetCellContainerBounds() {
			return cellContainerBounds;
		}
		internal SchedulerViewCellContainer CellContainer { get { return cellContainer; } }
		internal IResourceCategory ResourceCategory { get; set; }
		internal TimeZoneHelper TimeZoneHelper { get; set; }
		internal AppointmentSnapToCellsMode AppointmentSnapToCells { get; set; }
		internal int AppointmentMinSize { get; set; }
		internal int CellMinSize { get; set; }
		internal int MaxAppointmentPosition { get; set; }
		internal TimeInterval GetCellIntervalByIndex(int index) {
			if (FirstCellIndex < 0 || LastCellIndex < 0 || index > Cells.Count - 1 || index < 0)
				return TimeInterval.Empty;
			return Cells[index].Interval;
		}
		/// <summary>
		/// The first loop moves forward while the interval starts at or after a cell's end,
		/// stopping at LastCellIndex. The second loop grows the end while the interval ends after
		/// the next cell's start. Example with cells 9:00-9:30, 9:30-10:00 and 10:00-10:30: the
		/// interval 9:15-10:00 gives (0, 1), because an end that falls exactly on a boundary does
		/// not take in the next cell.
		/// </summary>
		internal AppointmentCellIndexes GetCellIndexes(TimeInterval interval) {
			if (Cells.Count == 0 || FirstCellIndex < 0 || LastCellIndex < 0)
				return new AppointmentCellIndexes(-1, -1);
			DateTime start = interval.Start;
			DateTime end = interval.End;
			int startCellIndex = FirstCellIndex;
			while (startCellIndex < LastCellIndex) {
				DateTime cellEnd = Cells[startCellIndex].Interval.End;
				if (start < cellEnd)
					break;
				startCellIndex++;
			}
			int endCellIndex = startCellIndex;
			while (endCellIndex < LastCellIndex) {
				DateTime cellStart = Cells[endCellIndex + 1].Interval.Start;
				if (end <= cellStart)
					break;
				endCellIndex++;
			}
			return new AppointmentCellIndexes(startCellIndex, endCellIndex);
		}
		internal double CalculateCellOffset(DateTime dateTime, int cellIndex) {
			TimeInterval cellInterval = GetCellIntervalByIndex(cellIndex);
			long cellTicks = cellInterval.Duration.Ticks;
			if (cellTicks == 0)
				return 0;
			// The fraction of the cell that has passed, e.g. 9:15 in a 9:00-9:30 cell gives 0.5;
			// times before the cell start clamp to 0, but values above 1 are not clamped.
			double result = (double)(dateTime.Ticks - cellInterval.Start.Ticks) / cellTicks;
			return Math.Max(0.0, result);
		}
		/// <summary>
		/// The order of checks: the empty resource stays empty; no category or a matching
		/// ResourceId keeps the container's resource; otherwise look up ResourceId in the category,
		/// then take the first category resource listed in ResourceIds, and fall back to the
		/// container's resource.
		/// </summary>
		internal Resource GetActualResource(Appointment appointment) {
			if (this.Resource == ResourceEmpty.Resource)
				return ResourceEmpty.Resource;
			if (ResourceCategory == null || this.Resource.Id.Equals(appointment.ResourceId))
				return this.Resource;
			Resource actualResource = ResourceCategory.GetResourceById(appointment.ResourceId);
			if (actualResource != null)
				return actualResource;
			actualResource = ResourceCategory.Resources.FirstOrDefault(r => appointment.ResourceIds.Contains(r.Id));
			if (actualResource != null)
				return actualResource;
			return this.Resource;
		}
	}
	#endregion
}
