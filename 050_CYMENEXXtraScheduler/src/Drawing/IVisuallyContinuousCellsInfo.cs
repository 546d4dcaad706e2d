/*
 * Extends IVisuallyContinuousCellsInfoCore with visible cells, their bounds, scroll container,
 * more buttons, indexes of the first and last visible cells, interval-resource pairs, and a
 * date-to-cell index calculation.
 */
using CYMENEX.XtraScheduler.Drawing.Native;
using System.Collections.Generic;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using System.Drawing;

    public interface IVisuallyContinuousCellsInfo : IVisuallyContinuousCellsInfoCore
    {
        SchedulerViewCellBaseCollection VisibleCells { get; }
        Rectangle GetContentBounds(int index);
        Rectangle GetTotalBounds();
        SchedulerViewCellContainer ScrollContainer { get; }
        MoreButton[] MoreButtons { get; }
        Rectangle FirstVisibleCellDisplayBounds { get; }
        Rectangle LastVisibleCellDisplayBounds { get; }
        int FirstVisibleCellIndex { get; }
        int LastVisibleCellIndex { get; }
        List<IntervalResource> IntervalResources { get; }

        /// <summary>
        /// Besides the start and end dates, this takes minFirstCellIndex to compute
        /// AppointmentCellIndexes.
        /// </summary>
        AppointmentCellIndexes CalculateCellIndexes(DateTime startDate, DateTime endDate, int minFirstCellIndex);
    }
}
