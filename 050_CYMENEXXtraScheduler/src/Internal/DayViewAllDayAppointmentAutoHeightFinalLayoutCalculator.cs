/*
 * Lays out all-day appointments in the day view, sizing each one's height to its content instead
 * of stretching it. CalculateAllDayAreaHeight runs a measuring pass, in parallel tasks or in
 * sequence, that stacks each resource-and-interval collection of appointments and stores the
 * resulting bottom position in that collection's MaxPosition. CalculateFinalLayoutForCellInfo
 * repeats the same stacking for one cell container and then turns each placed appointment into
 * final bounds and content. Both passes can split appointments into custom groups and place each
 * group below the previous one, using a busy-position tracker per resource. Both give up with an
 * empty or zero result once the view's cancellation token is set.
 */
namespace CYMENEX.XtraScheduler.Internal {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.XtraScheduler.Drawing;
    using CYMENEX.XtraScheduler.Native;
    using CYMENEX.XtraScheduler.Themes;
    using CYMENEX.XtraScheduler.Utils;
    using System.Threading;

    #endregion

    #region DayViewAllDayAppointmentAutoHeightFinalLayoutCalculator
    internal class DayViewAllDayAppointmentAutoHeightFinalLayoutCalculator : DayViewAllDayAppointmentFinalLayoutCalculator {
        public DayViewAllDayAppointmentAutoHeightFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache)
            : base(viewInfo, cache) {
        }

        /// <summary>
        /// Returns false, which turns off the base calculator's stretching, so the content-based
        /// height chosen in CreateViewInfo is kept.
        /// </summary>
        protected override bool StretchAppointments { get { return false; } }
        /// <summary>
        /// The scheduler control raises the custom group, sort and layout events used below.
        /// </summary>
        ISupportCustomAppointmentLayout CustomAppointmentLayout { get { return ViewInfo.View.Control; } }

        /// <summary>
        /// AppointmentMaxHeight of zero or less means no upper cap, because CreateViewInfo applies
        /// the maximum only when it is positive.
        /// </summary>
        protected override int AppointmentMinHeight { get { return DayView.AppointmentDisplayOptions.AllDayAppointmentMinHeight; } }
        protected override int AppointmentMaxHeight { get { return DayView.AppointmentDisplayOptions.AllDayAppointmentMaxHeight; } }

        /// <summary>
        /// The content calculator's events are subscribed only for the length of the measuring pass
        /// and unsubscribed after both branches finish. The parallel branch is used for every async
        /// mode except PaintOnDemand.
        /// </summary>
        protected internal void CalculateAllDayAreaHeight() {
            ViewInfo.View.Control.SubscribeAppointmentContentLayoutCalculatorEvents(ContentCalculator);
            SchedulerViewCellContainerCollection cellContainers = GetCellContainers();

            if (ViewInfo.UseAsyncMode != SchedulerAsyncMode.PaintOnDemand)
                RunParallelAppointmentMaxPositionCalculation(ViewInfo, cellContainers);
            else
                RunSequentialAppointmentMaxPositionCalculation(ViewInfo, cellContainers);

            ViewInfo.View.Control.UnsubscribeAppointmentContentLayoutCalculatorEvents(ContentCalculator);
        }

        protected override AppointmentViewInfoCollection CalculateFinalLayoutForCellInfo(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, SchedulerViewCellContainer cellContainer) {
            AppointmentViewInfoCollection result = new AppointmentViewInfoCollection();
            if (appointmentLayoutInfoCollection.Count == 0)
                return result;

            // Every cell's maximum appointment position starts at -1 before this container is laid
            // out. CalculatedMaxAppointmentPositionByCells then records appointment tops into it.
            cellContainer.MaxAppointmentPositionByCells = Enumerable.Repeat(-1.0, cellContainer.Cells.Count).ToArray();

            CellContainerLayoutInfo cellContainerLayoutInfo = new CellContainerLayoutInfo(cellContainer);
            IList<AppointmentLayoutInfoCollection> customAppointmentCollection = CalculateCustomAppointmentCollection(appointmentLayoutInfoCollection);
            int busyPosition = 0;

            // Groups are processed in order, and each group starts at busyPosition, the lowest
            // bottom reached by the previous group, so groups never overlap vertically.
            foreach (AppointmentLayoutInfoCollection intermediateViewInfos in customAppointmentCollection) {
                Dictionary<Resource, AppointmentPositionCollection> busyTimesByResource = new Dictionary<Resource, AppointmentPositionCollection>();
                // The time breakpoints come from every appointment in the container, not only the
                // current group, so all groups share the same set of time slices.
                DateTimeCollection times = CreateViewInfosDateTimeCollection(appointmentLayoutInfoCollection, cellContainerLayoutInfo);
                foreach (AppointmentLayoutInfo info in intermediateViewInfos) {
                    if (ViewInfo.CancellationToken.IsCancellationRequested)
                        return new AppointmentViewInfoCollection();
                    // Each resource gets its own busy tracker within a group, seeded at
                    // busyPosition, so appointments of different resources are stacked
                    // independently.
                    AppointmentPositionCollection busytimes = busyTimesByResource.GetOrAdd(info.Resource, new AppointmentPositionCollection(times, busyPosition, false));
                    AppointmentViewInfo viewInfo = CreateAppointmentViewInfo(info, cellContainerLayoutInfo, busytimes);
                    // A null means the appointment did not fit below the cell's visible height. It
                    // is left out of the result, but its position has already been reserved in
                    // busytimes.
                    if (viewInfo == null)
                        continue;

                    // Bounds, inner bounds and final content must be computed in this order, after
                    // CreateAppointmentViewInfo has fixed the outer rectangle.
                    ContentCalculator.CalculateViewInfoBounds(viewInfo);
                    ContentCalculator.RecalcInnerBounds(viewInfo);
                    ContentCalculator.CalculateFinalContentLayout(GetActualGraphicsCache(), viewInfo);
                    CacheAppointmentViewInfosSkinElementInfo(viewInfo);
                    result.Add(viewInfo);
                }

                // Takes the deepest bottom over all resources in this group. For example, if
                // resource A ends at 60 and resource B at 84, the next group starts at 84.
                busyPosition = busyTimesByResource.Values.Max(x => x.MaxPosition);
            }
            // Checked again after the loop, so a cancellation that arrives late still yields an
            // empty collection rather than a partial one.
            if (ViewInfo.CancellationToken.IsCancellationRequested)
                return new AppointmentViewInfoCollection();
            return result;
        }
        protected override Rectangle CalculateViewInfoBounds(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
            Rectangle result = base.CalculateViewInfoBounds(appointmentLayoutInfo, cellContainerLayoutInfo);
            // The height becomes int.MaxValue minus Y, the largest height for which Y plus height
            // stays within int range, so the vertical extent is left open. CreateViewInfo later
            // replaces both top and height.
            return RectUtils.GetTopSideRect(result, int.MaxValue - result.Y);
        }
        
        internal override double CalculateTopPosition(AppointmentLayoutInfo appointmentLayoutInfo) {
            // Positions are kept in layout units without stretching. An appointment at Position 2
            // with Span 1 runs from 2 to 3.
            return appointmentLayoutInfo.Position;
        }
        
        internal override double CalculateBottomPosition(AppointmentLayoutInfo appointmentLayoutInfo) {
            return appointmentLayoutInfo.Position + appointmentLayoutInfo.Span;
        }

        internal override MoreButtonCollection CreateMoreButtons(AppointmentViewInfoCollection appointmentViewInfos, AppointmentLayoutInfoCollection intermediateViewInfos, SchedulerViewCellContainer cellContainer) {
            return new DayViewAllDayAreaMoreButtonsForAppointmentAutoHeightCalculator(ViewInfo).CreateMoreButtons(appointmentViewInfos, cellContainer);
        }
        /// <summary>
        /// When grouping is enabled, the event is raised once per appointment, reusing a single
        /// args object, and its GroupKey picks the bucket. Buckets are returned ordered by key.
        /// Without grouping, the whole collection forms one group. Sorting, if enabled, reorders
        /// appointments inside each group independently.
        /// </summary>
        IList<AppointmentLayoutInfoCollection> CalculateCustomAppointmentCollection(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection) {
            IList<AppointmentLayoutInfoCollection> result = new List<AppointmentLayoutInfoCollection>();
            if (CustomAppointmentLayout.ShouldRaiseCustomAppointmentGroup()) {
                IDictionary<object, AppointmentLayoutInfoCollection> customOrganizedAppointmentCollection = new Dictionary<object, AppointmentLayoutInfoCollection>();
                CustomAppointmentGroupEventArgs eventArgs = new CustomAppointmentGroupEventArgs(null);

                foreach (IAppointmentLayoutInfo info in appointmentLayoutInfoCollection) {
                    eventArgs.SetValues(info);
                    CustomAppointmentLayout.RaiseCustomAppointmentGroup(eventArgs);
                    object groupIndex = eventArgs.GroupKey;
                    if (!customOrganizedAppointmentCollection.ContainsKey(groupIndex))
                        customOrganizedAppointmentCollection.Add(groupIndex, new AppointmentLayoutInfoCollection());
                    customOrganizedAppointmentCollection[groupIndex].Add(info);
                }

                customOrganizedAppointmentCollection.OrderBy(x => x.Key).ToList().ForEach(x => result.Add(x.Value));
            }
            else
                result.Add(appointmentLayoutInfoCollection);

            if (CustomAppointmentLayout.ShouldRaiseCustomAppointmentSort()) {
                CustomAppointmentComparer comparer = new CustomAppointmentComparer(CustomAppointmentLayout);
                foreach (AppointmentLayoutInfoCollection collection in result)
                    collection.Sort(comparer);
            }

            return result;
        }

        /// <summary>
        /// Collects each appointment's start and end into one list sorted ascending; duplicate
        /// times are kept. The busy trackers use this list as their time axis.
        /// </summary>
        DateTimeCollection CreateViewInfosDateTimeCollection(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, CellContainerLayoutInfo cellContainerLayoutInfo) {
            int count = appointmentLayoutInfoCollection.Count;
            DateTimeCollection times = new DateTimeCollection();
            for (int i = 0; i < count; i++) {
                IAppointmentLayoutInfo info = appointmentLayoutInfoCollection[i];
                times.Add(info.Start);
                times.Add(info.End);
            }
            times.Sort(Comparer<DateTime>.Default);
            return times;
        }
        /// <summary>
        /// Builds a positioned view info, then fits it into the start cell.
        /// </summary>
        AppointmentViewInfo CreateAppointmentViewInfo(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo, AppointmentPositionCollection busyTimes) {
            SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
            AppointmentViewInfo viewInfo = CreateViewInfo(appointmentLayoutInfo, cellContainerLayoutInfo, busyTimes);
            Rectangle cellBounds = cellContainer.Cells[appointmentLayoutInfo.StartCellIndex].ContentBounds;

            int appointmentSpan;
            bool allDayAreaScrollBarVisible = DayView.AllDayAreaScrollBarVisible;
            // With a scroll bar or custom layout, the fit test uses the appointment's real height.
            // Otherwise it uses the base AppointmentViewInfoHeight.
            if (allDayAreaScrollBarVisible || CustomAppointmentLayout.ShouldRaiseCustomAppointmentLayout())
                appointmentSpan = viewInfo.Bounds.Height;
            else
                appointmentSpan = AppointmentViewInfoHeight;

            // The position is reserved, including AppointmentOffset as a gap below the
            // appointment, before the fit test. A hidden appointment therefore still pushes later
            // appointments down.
            busyTimes.AddPosition(viewInfo.Interval.Start, viewInfo.Interval.End, new BusyPosition(viewInfo.Bounds.Top, viewInfo.Bounds.Bottom + AppointmentOffset));
            CalculatedMaxAppointmentPositionByCells(cellContainer, appointmentLayoutInfo, viewInfo.Bounds.Top);
            // Without a scroll bar, an appointment is dropped when the space left under its top is
            // less than the span. For example, with cell height 100, top 80 and span 24, 20 is
            // less than 24, so it returns null.
            if (!allDayAreaScrollBarVisible && (cellBounds.Height - viewInfo.Bounds.Top < appointmentSpan))
                return null;

            int height = viewInfo.Bounds.Height;
            if (!allDayAreaScrollBarVisible)
                height = Math.Min(height, cellBounds.Height - Painter.TopPadding - Painter.BottomPadding - viewInfo.Bounds.Top);

            int dy = 0;
            // In ResizeWithDates mode, positions are relative to the cell, so they are shifted
            // down by the cell's top. In other modes only TopPadding is added.
            if (cellContainer.AppointmentLayoutMode == AppointmentLayoutMode.ResizeWithDates)
                dy = cellBounds.Top;
            viewInfo.Bounds = new Rectangle(viewInfo.Bounds.Left, viewInfo.Bounds.Top + dy + Painter.TopPadding, viewInfo.Bounds.Width, height);
            return viewInfo;
        }
        
        /// <summary>
        /// Produces a view info whose top comes from the busy tracker and whose height comes from
        /// its content, without reserving the position. Callers must call AddPosition themselves.
        /// </summary>
        AppointmentViewInfo CreateViewInfo(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo, AppointmentPositionCollection busyTimes) {
            SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
            AppointmentViewInfo viewInfo = CreateAppointmentViewInfo(appointmentLayoutInfo.Appointment, ViewInfo.TimeZoneHelper);
            viewInfo.Interval.Start = appointmentLayoutInfo.Start;
            viewInfo.Interval.End = appointmentLayoutInfo.End;
            viewInfo.Resource = appointmentLayoutInfo.Resource;
            viewInfo.ScrollContainer = cellContainer;
            CalculateViewInfoBorders(appointmentLayoutInfo, viewInfo);
            viewInfo.Bounds = CalculateViewInfoBounds(appointmentLayoutInfo, cellContainerLayoutInfo);
            CalculateViewInfoProperties(viewInfo);
            ContentCalculator.CalculatePreliminaryContentLayout(GetActualGraphicsCache(), viewInfo);
            // The height is the content height plus the frame height, raised to the minimum and
            // then capped by a positive maximum. For example, with minimum 20, content 14 and
            // frame 4, 18 becomes 20.
            int height = Math.Max(AppointmentMinHeight, CalculateViewInfoContentHeight(viewInfo) + CalculateViewInfoFrameHeight(viewInfo));
            if (AppointmentMaxHeight > 0)
                height = Math.Min(AppointmentMaxHeight, height);

            // Asks the tracker for a top where this height fits across the appointment's interval,
            // given the positions reserved so far.
            int position = busyTimes.FindFreePosition(viewInfo.Interval.Start, viewInfo.Interval.End, height);

            viewInfo.Bounds = new Rectangle(viewInfo.Bounds.Left, position, viewInfo.Bounds.Width, height);

            if (CustomAppointmentLayout.ShouldRaiseCustomAppointmentLayout()) {
                CustomAppointmentLayoutEventArgs e = new CustomAppointmentLayoutEventArgs(viewInfo, appointmentLayoutInfo, cellContainerLayoutInfo);
                CustomAppointmentLayout.RaiseCustomAppointmentLayout(e);
                // A handler may change the view info, so the preliminary content is recomputed
                // only when it asks for it.
                if (e.ShouldRecalculateLayout)
                    ContentCalculator.CalculatePreliminaryContentLayout(GetActualGraphicsCache(), viewInfo);
            }
            return viewInfo;
        }

        /// <summary>
        /// Matches each layout collection to the container with the same resource and interval.
        /// When none matches, CalculateAppointmentMaxPosition returns 0.
        /// </summary>
        void RunSequentialAppointmentMaxPositionCalculation(SchedulerViewInfoBase viewInfoBase, SchedulerViewCellContainerCollection cellContainers) {
            foreach (AppointmentLayoutInfoCollection intermediateViewInfos in GetAppointmentLayoutInfoCollections()) {
                SchedulerViewCellContainer container = cellContainers.FirstOrDefault(ci => ci.Resource == intermediateViewInfos.Resource && ci.Interval.Equals(intermediateViewInfos.Interval));
                intermediateViewInfos.MaxPosition = CalculateAppointmentMaxPosition(intermediateViewInfos, container);
            }
        }
        /// <summary>
        /// Queues one task per collection. Each task waits on its collection's Signal before it
        /// reads the appointments.
        /// </summary>
        void RunParallelAppointmentMaxPositionCalculation(SchedulerViewInfoBase viewInfoBase, SchedulerViewCellContainerCollection cellContainers) {
            ViewInfoThreadManager manager = viewInfoBase.View.ThreadManager;
            foreach (AppointmentLayoutInfoCollection intermediateViewInfos in GetAppointmentLayoutInfoCollections()) {
                manager.Run<AppointmentLayoutInfoCollection, SchedulerViewCellContainerCollection>((collection, containers) => {
                    ThreadUtils.WaitFor(collection.Signal.WaitHandle);
                    try {
                        SchedulerViewCellContainer container = containers.FirstOrDefault(ci => ci.Resource == collection.Resource && ci.Interval.Equals(collection.Interval));
                        collection.MaxPosition = CalculateAppointmentMaxPosition(collection, container);
                    } catch (Exception e) {
                        // A failure while cancelling is ignored. Any other failure is rethrown
                        // wrapped in a new exception that carries the same message.
                        if (viewInfoBase.CancellationToken.IsCancellationRequested )
                            return;
                        throw new Exception(e.Message, e);
                    }
                }, intermediateViewInfos, cellContainers);
            }
            // Blocks until every queued task has finished, so all MaxPosition values are set when
            // this method returns.
            ViewInfo.View.ThreadManager.WaitForAllThreads();
        }

        /// <summary>
        /// Runs the same group and resource stacking as CalculateFinalLayoutForCellInfo, but only
        /// reserves positions, with no fit test, clamping or content finalization. It returns the
        /// bottom of the last group. It returns 0 for an empty collection, a missing container or
        /// cancellation.
        /// </summary>
        int CalculateAppointmentMaxPosition(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, SchedulerViewCellContainer cellContainer) {
            if (appointmentLayoutInfoCollection.Count == 0 || cellContainer == null || ViewInfo.CancellationToken.IsCancellationRequested)
                return 0;

            CellContainerLayoutInfo cellContainerLayoutInfo = new CellContainerLayoutInfo(cellContainer);
            IList<AppointmentLayoutInfoCollection> customAppointments = CalculateCustomAppointmentCollection(appointmentLayoutInfoCollection);
            int busyPosition = 0;

            foreach (AppointmentLayoutInfoCollection intermediateViewInfos in customAppointments) {
                Dictionary<Resource, AppointmentPositionCollection> busyTimesByResource = new Dictionary<Resource, AppointmentPositionCollection>();
                DateTimeCollection times = CreateViewInfosDateTimeCollection(appointmentLayoutInfoCollection, cellContainerLayoutInfo);
                foreach (AppointmentLayoutInfo info in intermediateViewInfos) {
                    if (ViewInfo.CancellationToken.IsCancellationRequested)
                        return 0;
                    AppointmentPositionCollection busyTimes = busyTimesByResource.GetOrAdd(info.Resource, new AppointmentPositionCollection(times, busyPosition, false));
                    AppointmentViewInfo viewInfo = CreateViewInfo(info, cellContainerLayoutInfo, busyTimes);
                    busyTimes.AddPosition(viewInfo.Interval.Start, viewInfo.Interval.End, new BusyPosition(viewInfo.Bounds.Top, viewInfo.Bounds.Bottom + AppointmentOffset));
                }
                busyPosition = busyTimesByResource.Values.Max(x => x.MaxPosition);
            }
            if (ViewInfo.CancellationToken.IsCancellationRequested)
                return 0;
            return busyPosition;
        }
    }
    #endregion
}
