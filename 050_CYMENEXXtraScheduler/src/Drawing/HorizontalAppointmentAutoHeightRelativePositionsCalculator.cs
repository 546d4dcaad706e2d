/*
 * Stacks horizontal appointment bars within each cell so that bars sharing a cell do not overlap,
 * giving each the lowest free offset as its RelativePosition. For each cell index it keeps a list
 * of busy ranges sorted by start. Each placed bar marks [position, position + height + gap) busy
 * in every cell it spans. Bars are placed one by one in collection order, so earlier bars get
 * lower offsets. Cell indexes are adjusted before placement and restored afterwards, and a bar
 * whose offset reaches cellsMaxHeight gets -1.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using System.Linq;
    using System.Threading;

    public class HorizontalAppointmentAutoHeightRelativePositionsCalculator {
        int gapBetweenAppointments;
        protected internal int GapBetweenAppointments { get { return gapBetweenAppointments; } }

        public HorizontalAppointmentAutoHeightRelativePositionsCalculator(int gapBetweenAppointments) {
            this.gapBetweenAppointments = gapBetweenAppointments;
        }

        /// <summary>
        /// Places every info, starting from index 0.
        /// </summary>
        public virtual void CalculateAppointmentRelativePositions(CancellationToken token, AppointmentIntermediateViewInfoCollection infos, int cellsMaxHeight) {
            CalculateAppointmentRelativePositions(token, infos, 0, cellsMaxHeight);
        }

        public virtual void CalculateAppointmentRelativePositions(CancellationToken token,
            AppointmentIntermediateViewInfoCollection viewInfos, int startIndex, int cellsMaxHeight) {
            AppointmentIndexesCalculator calculator = new AppointmentIndexesCalculator();
            // Saves the original cell indexes before AdjustAppointmentCellIndexes changes them, so
            // RestoreCellIndexes can put them back after placement.
            AppointmentCellIndexesCollection cellIndexes = calculator.CreateAppointmentCellIndexesCollection(viewInfos);
            // Cancellation is checked only here, before any index changes, so an early return
            // leaves indexes and positions untouched.
            if(token.IsCancellationRequested)
                return;
            calculator.AdjustAppointmentCellIndexes(viewInfos);
            CalculateAppointmentRelativePositionsCore(viewInfos, startIndex, cellsMaxHeight);
            calculator.RestoreCellIndexes(viewInfos, cellIndexes);            
        }

        protected internal virtual void CalculateAppointmentRelativePositionsCore(AppointmentIntermediateViewInfoCollection viewInfos, int startIndex, int cellsMaxHeight) {
            // Infos before startIndex keep their current RelativePosition and are only registered
            // as busy, so later infos are placed around them.
            BusyPositionsCollection[] cellsBusyPositions = PrepareBusyPositions(viewInfos, startIndex);

            int count = viewInfos.Count;
            for (int i = startIndex; i < count; i++) {
                AppointmentIntermediateViewInfo info = viewInfos[i];
                int appointmentRelativePosition = FindAvailableRelativePosition(info, cellsBusyPositions);
                // Compares the top offset, not the bottom, with cellsMaxHeight: with a limit of
                // 100, a 30-high bar found at 90 is still placed. A bar that does not fit gets -1
                // and marks nothing busy, so later bars are placed as if it were absent.
                if (appointmentRelativePosition < cellsMaxHeight) {
                    info.RelativePosition = appointmentRelativePosition;
                    MakePositionBusy(info, cellsBusyPositions);
                }
                else {
                    info.RelativePosition = -1;
                }
            }
        }

        protected internal virtual BusyPositionsCollection[] PrepareBusyPositions(AppointmentIntermediateViewInfoCollection viewInfos, int startIndex) {
            // 2 * viewInfos.Count lists; cell indexes are used directly as array indexes, so every
            // adjusted index must fall below this count.
            BusyPositionsCollection[] cellsBusyPositions = CreateBusyPositions(2 * viewInfos.Count);
            for (int i = 0; i < startIndex; i++)
                MakePositionBusy(viewInfos[i], cellsBusyPositions);
            return cellsBusyPositions;
        }

        protected internal virtual BusyPositionsCollection[] CreateBusyPositions(int cellsCount) {
            BusyPositionsCollection[] cellsBusyPositions = new BusyPositionsCollection[cellsCount];
            for (int i = 0; i < cellsCount; i++)
                cellsBusyPositions[i] = new BusyPositionsCollection();
            return cellsBusyPositions;
        }

        /// <summary>
        /// Moves a candidate offset down past each conflicting busy range in the bar's cells and
        /// rescans from the first cell after every move. E.g. height 20, cell 0 busy [0,22), cell 1
        /// busy [22,44): rp 0 hits [0,22), so rp becomes 22; on the rescan cell 1 hits [22,44), so
        /// rp becomes 44; the next rescan finds no conflict and 44 is returned.
        /// </summary>
        protected internal virtual int FindAvailableRelativePosition(AppointmentIntermediateViewInfo viewInfo, BusyPositionsCollection[] cellsBusyIntervals) {
            int rp = 0;
            int firstIndex = viewInfo.FirstCellIndex;
            int lastIndex = viewInfo.LastCellIndex;
            for (int i = firstIndex; i <= lastIndex; i++) {
                BusyPositionsCollection busyIntervals = cellsBusyIntervals[i];
                BusyPosition interval = FindPossibleIntersectionInterval(busyIntervals, rp);
                // No conflict in this cell if no range contains or follows rp, or if the next
                // range starts at or below the bar's bottom, rp + Height.
                if (interval == BusyPosition.Empty || interval.Start >= rp + viewInfo.Height)
                    continue;
                rp = interval.End;
                // Set to firstIndex - 1 so the loop's increment restarts at firstIndex; rp only
                // grows, so the loop ends.
                i = firstIndex - 1;
            }
            return rp;
        }

        /// <summary>
        /// Relies on the list being sorted by start: returns a copy of the first range that
        /// contains value (end excluded) or starts after it, or BusyPosition.Empty.
        /// </summary>
        public BusyPosition FindPossibleIntersectionInterval(BusyPositionsCollection busyIntervals, int value) {
            for (int i = 0; i < busyIntervals.Count; i++) {
                BusyPosition busyInterval = busyIntervals[i];
                if (busyInterval.ContainsExcludeEndBound(value) || busyInterval.Start > value)
                    return new BusyPosition(busyInterval.Start, busyInterval.End);
            }
            return BusyPosition.Empty;
        }

        protected internal virtual void MakePositionBusy(AppointmentIntermediateViewInfo info, BusyPositionsCollection[] busyIntervals) {
            for (int i = info.FirstCellIndex; i <= info.LastCellIndex; i++)
                AddBusyPosition(busyIntervals[i], new BusyPosition(info.RelativePosition, info.RelativePosition + info.Height + GapBetweenAppointments));
        }

        protected internal virtual void AddBusyPosition(BusyPositionsCollection busyIntervals, BusyPosition busyInterval) {
            int count = busyIntervals.Count;
            int index = 0;
            // Stops at the first range with a greater start, keeping the list sorted; equal starts
            // go after the existing ones.
            for (; index < count; index++) {
                if (busyIntervals[index].Start > busyInterval.Start)
                    break;
            }
            busyIntervals.Insert(index, busyInterval);
        }
    }
}
