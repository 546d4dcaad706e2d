/*
 * Lays out timeline appointments whose height follows their content instead of a fixed row height.
 * For each cell container, the appointment layout infos are split into groups (by the custom group
 * event when it is raised). Each group is stacked downward through an
 * AppointmentPositionCollection of busy intervals, starting below the deepest position the
 * previous group reached. When auto-height cells are enabled, the same stacking is run beforehand
 * without producing view infos, to store each collection's MaxPosition; this runs sequentially or
 * on the view's thread manager. Appointments that fall below the cell or reach the more-button
 * strip are counted, hidden or shrunk.
 */
namespace CYMENEX.XtraScheduler.Internal {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Extensions;
    using CYMENEX.Utils.Html.Base;
    using CYMENEX.XtraScheduler.Drawing;
    using CYMENEX.XtraScheduler.Native;

    internal class TimelineViewAppointmentAutoHeightFinalLayoutCalculator : TimelineViewAppointmentFinalLayoutCalculator {

        public TimelineViewAppointmentAutoHeightFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache)
            : base(viewInfo, cache) {
        }

        /// <summary>
        /// Reported as false to the base calculator; heights here come from CalculateAptHeight and
        /// the min/max display options.
        /// </summary>
        protected override bool StretchAppointments { get { return false; } }
        protected override int AppointmentVerticalInterspacing { get { return TimelineView.AppointmentDisplayOptions.InnerAppointmentVerticalInterspacing; } }
        protected override int AppointmentMinHeight { get { return TimelineView.AppointmentDisplayOptions.AppointmentMinHeight; } }
        /// <summary>
        /// A value of zero or less turns off the upper clamp applied in CreateViewInfo.
        /// </summary>
        protected override int AppointmentMaxHeight { get { return TimelineView.AppointmentDisplayOptions.AppointmentMaxHeight; } }

        /// <summary>
        /// The view's control supplies the hooks that decide whether the custom group, sort and
        /// layout events are raised.
        /// </summary>
        private ISupportCustomAppointmentLayout CustomAppointmentLayout { get { return ViewInfo.View.Control; } }

        /// <summary>
        /// Builds the visible view infos for one container. It returns an empty collection for
        /// empty input and whenever cancellation is seen, discarding any partial results.
        /// </summary>
        protected override AppointmentViewInfoCollection CalculateFinalLayoutForCellInfo(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, SchedulerViewCellContainer cellContainer) {
            var result = new AppointmentViewInfoCollection();
            if(appointmentLayoutInfoCollection.Count == 0)
                return result;

            // Every cell starts at -1 before CalculatedMaxAppointmentPositionByCells records the
            // tops of appointments that do not fit.
            cellContainer.MaxAppointmentPositionByCells = Enumerable.Repeat(-1d, cellContainer.Cells.Count).ToArray();

            List<AppointmentViewInfoLayoutInfoPair> moreButtonIntersectedAppointments = null;
            // Invisible counts and more-button candidates are tracked only when more buttons show
            // numbers; otherwise the list stays null and nothing is added to it.
            if(ViewInfo.ShowNumbersInMoreButtons) {
                cellContainer.InvisibleAppointmentCountByCells = new int[cellContainer.Cells.Count];
                moreButtonIntersectedAppointments = new List<AppointmentViewInfoLayoutInfoPair>();
            }

            var cellContainerLayoutInfo = new CellContainerLayoutInfo(cellContainer);
            var collectionsWithEqualFirstAppGroupKey = CalculateCustomAppointmentCollection(appointmentLayoutInfoCollection);
            int maxPosition = 0;
            foreach(var collection in collectionsWithEqualFirstAppGroupKey) {
                // The busy-time collection is rebuilt for each group from the start and end times
                // of the whole input collection, not just the group. Its starting position is
                // maxPosition, so each group stacks below the previous one.
                var busyTimes = new AppointmentPositionCollection(CreateViewInfosDateTimeCollection(appointmentLayoutInfoCollection, cellContainerLayoutInfo), maxPosition, false);
                foreach(AppointmentLayoutInfo appointmentLayoutInfo in collection) {
                    if(ViewInfo.CancellationToken.IsCancellationRequested)
                        return new AppointmentViewInfoCollection();
                    bool canIntersectWithMoreButton;
                    // Null means the appointment does not fit in the cell and no container scroll
                    // bar is shown, so it is left out of the result.
                    AppointmentViewInfo viewInfo = CreateAppointmentViewInfo(appointmentLayoutInfo, cellContainerLayoutInfo, busyTimes, out canIntersectWithMoreButton);
                    if(viewInfo != null) {
                        // The bounds were final only after the vertical offset in
                        // CreateAppointmentViewInfo, so content and inner bounds are recalculated
                        // here.
                        this.ContentCalculator.CalculateViewInfoBounds(viewInfo);
                        this.ContentCalculator.RecalcInnerBounds(viewInfo);
                        this.ContentCalculator.CalculateFinalContentLayout(GetActualGraphicsCache(), viewInfo);
                        // The lock serializes Calc calls that go through the same HTML client
                        // object. Layout is measured against the final inner bounds.
                        if(viewInfo.HtmlElement != null)
                            lock(viewInfo.HtmlElement.Client) {
                                using(var wrapper = new GraphicsCacheDxHtmlWrapper(GetActualGraphicsCache(), TimelineView.Control.HtmlTemplateContext)) {
                                    viewInfo.HtmlElement.Calc(wrapper, viewInfo.InnerBounds, viewInfo.Appearance.GetFont(), viewInfo.Appearance.GetForeColor());
                                }
                            }
                        CacheAppointmentViewInfosSkinElementInfo(viewInfo);
                        result.Add(viewInfo);
                        if(canIntersectWithMoreButton && moreButtonIntersectedAppointments != null)
                            moreButtonIntersectedAppointments.Add(new AppointmentViewInfoLayoutInfoPair(viewInfo, appointmentLayoutInfo));
                    }
                }
                // The deepest position reached becomes the starting point for the next group.
                maxPosition = busyTimes.MaxPosition;
            }

            if(ViewInfo.CancellationToken.IsCancellationRequested) return new AppointmentViewInfoCollection();

            HideAppointmentsIntersectedWithMoreButtons(moreButtonIntersectedAppointments, cellContainerLayoutInfo);

            return result;
        }

        /// <summary>
        /// Handles an appointment whose bottom reaches the more-button strip. If the space left
        /// above the button is smaller than AppointmentViewInfoHeight, the base hides it; otherwise
        /// its height is cut to that space. Example: cell height 100, top 40, more button 16,
        /// interspacing 2 and bottom padding 2 give 40. With AppointmentViewInfoHeight 20 the
        /// appointment keeps a height of 40.
        /// </summary>
        protected override void HideAppointmentIntersectedWithMoreButton(SchedulerViewCellContainer cellContainer, AppointmentViewInfoLayoutInfoPair layoutPair) {
            if(ShouldForceInvisibleAppointmentCalculation) return;

            var layoutInfo = layoutPair.LayoutInfo;
            var viewInfo = layoutPair.ViewInfo;

            Rectangle cellBounds = cellContainer.Cells[layoutInfo.StartCellIndex].ContentBounds;
            var offset = GetAppointmentVerticalOffset(cellBounds, cellContainer);
            // Subtracting the offset added in CreateAppointmentViewInfo turns the top back into a
            // position relative to the cell content top.
            int height = viewInfo.Bounds.Top - offset;
            int resultHeight = cellBounds.Height - height -
                               MoreButtonHeight - Painter.VerticalInterspacing - Painter.BottomPadding;
            if(resultHeight < AppointmentViewInfoHeight) {
                base.HideAppointmentIntersectedWithMoreButton(cellContainer, layoutPair);
            } else {
                viewInfo.Bounds = viewInfo.Bounds.WithHeight(Math.Max(AppointmentViewInfoHeight, resultHeight));
                this.ContentCalculator.CalculateViewInfoBounds(viewInfo);
                this.ContentCalculator.RecalcInnerBounds(viewInfo);
                this.ContentCalculator.CalculateFinalContentLayout(GetActualGraphicsCache(), viewInfo);
            }
        }

        /// <summary>
        /// Places one appointment and registers its busy interval. It records the invisible count
        /// and max position for cells it cannot fit, then flags whether it reaches the more-button
        /// strip. It returns null when the appointment does not fit and the container cannot
        /// scroll.
        /// </summary>
        protected virtual AppointmentViewInfo CreateAppointmentViewInfo(AppointmentLayoutInfo appointmentLayoutInfo,
                 CellContainerLayoutInfo cellContainerLayoutInfo, AppointmentPositionCollection busyTimes,
                 out bool canIntersectWithMoreButton) {
            canIntersectWithMoreButton = false;
            SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
            AppointmentViewInfo viewInfo = CreateViewInfo(appointmentLayoutInfo, cellContainerLayoutInfo, busyTimes);
            var cellBounds = cellContainer.Cells[appointmentLayoutInfo.StartCellIndex].ContentBounds;
            // With a container scroll bar, appointments below the cell bottom are still kept and
            // drawn.
            bool canStretch = ViewInfo.ShouldShowContainerScrollBar();
            // This is the space an appointment must have left in the cell to count as visible.
            // That is its full own height when scrolling, custom layout or FitAppointments
            // applies; otherwise it is AppointmentViewInfoHeight.
            var minHeight = canStretch || CustomAppointmentLayout.ShouldRaiseCustomAppointmentLayout() || TimelineView.CellsAutoHeightOptions.AutoHeightMode == SchedulerCellAutoHeightMode.FitAppointments
                                ? viewInfo.Bounds.Height : AppointmentViewInfoHeight;
            // The interval is registered before the visibility check, so later appointments stack
            // below even hidden ones. AppointmentOffset adds the gap below.
            busyTimes.AddPosition(viewInfo.Interval.Start, viewInfo.Interval.End, new BusyPosition(viewInfo.Bounds.Top, viewInfo.Bounds.Bottom + AppointmentOffset));

            if(ShouldForceMaxAppointmentPositionByCellsCalculation)
                CalculatedMaxAppointmentPositionByCells(cellContainer, appointmentLayoutInfo, viewInfo.Bounds.Top);
            // Example: cell height 100, top 90 and minHeight 20 leave 10 < 20. The appointment is
            // counted as invisible and dropped unless the container can stretch.
            if(cellBounds.Height - viewInfo.Bounds.Top < minHeight) {
                CalculatedInvisibleAppointmentCountByCells(cellContainer, appointmentLayoutInfo);
                // This skips the second recording when the forced calculation above has already
                // stored this top.
                if(!ShouldForceMaxAppointmentPositionByCellsCalculation)
                    CalculatedMaxAppointmentPositionByCells(cellContainer, appointmentLayoutInfo, viewInfo.Bounds.Top);

                if(!canStretch)
                    return null;
            }

            int height = viewInfo.Bounds.Height;
            // Without a scroll bar, the height is clipped to the padded space left. Example: cell
            // 100, paddings 2 and 2, top 70 and height 40 give min(40, 26) = 26.
            if(!canStretch)
                height = Math.Min(height, cellBounds.Height - Painter.TopPadding - Painter.BottomPadding - viewInfo.Bounds.Top);
            // The appointment's bottom falls in the strip reserved for the more button at the cell
            // bottom.
            if(viewInfo.Bounds.Top + height >= cellBounds.Height - MoreButtonHeight)
                canIntersectWithMoreButton = true;

            int offset = GetAppointmentVerticalOffset(cellBounds, cellContainer);
            // The top moves from busy-position coordinates to container coordinates only after
            // registration, so busyTimes keeps cell-relative values.
            viewInfo.Bounds = new Rectangle(viewInfo.Bounds.Left, viewInfo.Bounds.Top + offset, viewInfo.Bounds.Width, height);
            return viewInfo;
        }

        protected override Rectangle CalculateViewInfoBounds(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
            var bounds = base.CalculateViewInfoBounds(appointmentLayoutInfo, cellContainerLayoutInfo);
            // The top is kept, and the height Int32.MaxValue - Y keeps Y plus height inside the
            // Int32 range. CreateViewInfo replaces that height later.
            return bounds.GetTopSideRect(Int32.MaxValue - bounds.Y);
        }

        /// <summary>
        /// When auto-height cells are enabled, each preliminary collection's MaxPosition is
        /// computed before the base pass runs. The work runs in parallel unless async mode is
        /// disabled.
        /// </summary>
        protected override void BeforeFinalLayoutCalculation() {
            SchedulerViewCellContainerCollection containers = ViewInfo.CellContainers;
            if(TimelineView.ViewInfo.IsAutoHeightCellsEnabled()) {
                if(ViewInfo.UseAsyncMode != SchedulerAsyncMode.Disabled)
                    RunParallelAppointmentMaxPositionCalculation(ViewInfo, containers);
                else
                    RunSequentialAppointmentMaxPositionCalculation(ViewInfo, containers);
            }
            base.BeforeFinalLayoutCalculation();
        }

        /// <summary>
        /// Numbered more buttons for a scrolling container are built from the view infos. Numbered
        /// buttons without scrolling use the stretched calculator, and every other case uses
        /// TimelineViewMoreButtonsCalculator. A null result becomes an empty collection.
        /// </summary>
        internal override MoreButtonCollection CreateMoreButtons(AppointmentViewInfoCollection appointmentViewInfos, AppointmentLayoutInfoCollection appointmentLayoutInfos,
                 SchedulerViewCellContainer cellContainer) {
            MoreButtonsCalculatorBase<IAppointmentLayoutInfo> appointmentLayoutInfoCalculator = null;
            MoreButtonsCalculatorBase<AppointmentViewInfo> calculator = null;
            if(ViewInfo.ShowNumbersInMoreButtons) {
                if(ViewInfo.ShouldShowContainerScrollBar())
                    calculator = new TimelineViewScrollContainerMoreButtonsForAppointmentAutoHeightCalculator(ViewInfo);
                else
                    appointmentLayoutInfoCalculator = new TimelineViewStretchedMoreButtonsCalculator(ViewInfo);
            }

            if(calculator != null)
                return calculator.CreateMoreButtons(appointmentViewInfos, cellContainer);

            appointmentLayoutInfoCalculator = appointmentLayoutInfoCalculator ?? new TimelineViewMoreButtonsCalculator(ViewInfo);
            return (appointmentLayoutInfoCalculator != null ? appointmentLayoutInfoCalculator.CreateMoreButtons(appointmentLayoutInfos, cellContainer) : null) ?? new MoreButtonCollection();
        }

        /// <summary>
        /// Offset is the top padding, plus the cell's top edge only in MultipleCells layout mode.
        /// </summary>
        private int GetAppointmentVerticalOffset(Rectangle cellBounds, SchedulerViewCellContainer cellContainer) {
            int offset = Painter.TopPadding;
            if(cellContainer.AppointmentLayoutMode == AppointmentLayoutMode.MultipleCells)
                offset += cellBounds.Top;
            return offset;    
        }

        /// <summary>
        /// Each layout info is passed to the custom group event, and infos with an equal GroupKey
        /// are collected in arrival order. Groups are ordered by key with the default comparer, so
        /// keys must be comparable with each other and must not be null, since Dictionary rejects
        /// null keys. Without grouping, the input collection itself is the single group, so the
        /// sort below reorders it in place.
        /// </summary>
        private IList<AppointmentLayoutInfoCollection> CalculateCustomAppointmentCollection(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection) {
            var collection = new List<AppointmentLayoutInfoCollection>();
            if(CustomAppointmentLayout.ShouldRaiseCustomAppointmentGroup()) {
                var assignmentCollections = new Dictionary<object, AppointmentLayoutInfoCollection>();
                // One event-args instance is reused; SetValues loads each item before the event is
                // raised.
                var eArgs = new CustomAppointmentGroupEventArgs(null);
                foreach(var useData in appointmentLayoutInfoCollection) {
                    eArgs.SetValues(useData);
                    CustomAppointmentLayout.RaiseCustomAppointmentGroup(eArgs);
                    var groupKey = eArgs.GroupKey;
                    if (!assignmentCollections.ContainsKey(groupKey))
                        assignmentCollections.Add(groupKey, new AppointmentLayoutInfoCollection());
                    assignmentCollections[groupKey].Add(useData);
                }

                assignmentCollections.OrderBy(x => x.Key)
                                     .ToList().ForEach(x => collection.Add(x.Value));
            } else {
                collection.Add(appointmentLayoutInfoCollection);
            }
            if(CustomAppointmentLayout.ShouldRaiseCustomAppointmentSort()) {
                var comparer = new CustomAppointmentComparer(CustomAppointmentLayout);
                foreach(var item in collection)
                    item.Sort(comparer);
            }
            return collection;
        }

        /// <summary>
        /// Returns every start and end time in ascending order; duplicates are kept.
        /// </summary>
        private DateTimeCollection CreateViewInfosDateTimeCollection(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, CellContainerLayoutInfo cellContainerLayoutInfo) {
            int layoutInfoCount = appointmentLayoutInfoCollection.Count;
            var collection = new DateTimeCollection();
            for(int i = 0; i < layoutInfoCount; i++) {
                var layoutInfoItem = appointmentLayoutInfoCollection[i];
                collection.Add(layoutInfoItem.Start);
                collection.Add(layoutInfoItem.End);
            }
            collection.Sort(Comparer<DateTime>.Default);
            return collection;
        }

        /// <summary>
        /// Builds and measures a view info, then places it at a free vertical offset for its
        /// interval. It does not register the busy interval; callers do that.
        /// </summary>
        private AppointmentViewInfo CreateViewInfo(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo, 
                                                   AppointmentPositionCollection busyTimes) {
            SchedulerViewCellContainer cellContainer = cellContainerLayoutInfo.CellContainer;
            AppointmentViewInfo viewInfo = CreateAppointmentViewInfo(appointmentLayoutInfo.Appointment, this.ViewInfo.TimeZoneHelper);
            viewInfo.Interval.Start = appointmentLayoutInfo.Start;
            viewInfo.Interval.End = appointmentLayoutInfo.End;
            viewInfo.Resource = appointmentLayoutInfo.Resource;
            viewInfo.ScrollContainer = cellContainer;
            AssignHtmlElementInfo(viewInfo, appointmentLayoutInfo);
            CalculateViewInfoBorders(appointmentLayoutInfo, viewInfo);
            viewInfo.Bounds = CalculateViewInfoBounds(appointmentLayoutInfo, cellContainerLayoutInfo);
            CalculateViewInfoProperties(viewInfo);

            this.ContentCalculator.CalculatePreliminaryContentLayout(GetActualGraphicsCache(), viewInfo);

            // Example: minimum 20, measured 55 and maximum 40 give 40; with a maximum of 0 the
            // height stays 55.
            int rectangleHeight = Math.Max(AppointmentMinHeight, CalculateAptHeight(viewInfo));
            if(AppointmentMaxHeight > 0)
                rectangleHeight = Math.Min(AppointmentMaxHeight, rectangleHeight);
            // Asks busyTimes for a vertical offset where rectangleHeight fits across the
            // appointment's interval.
            int offset = busyTimes.FindFreePosition(viewInfo.Interval.Start, viewInfo.Interval.End, rectangleHeight);
            viewInfo.Bounds = new Rectangle(viewInfo.Bounds.Left, offset, viewInfo.Bounds.Width, rectangleHeight);

            // The custom layout handler may change the view info; the preliminary content is laid
            // out again only when it asks.
            if(CustomAppointmentLayout.ShouldRaiseCustomAppointmentLayout()) {
                var eArgs = new CustomAppointmentLayoutEventArgs(viewInfo, appointmentLayoutInfo, cellContainerLayoutInfo);
                CustomAppointmentLayout.RaiseCustomAppointmentLayout(eArgs);

                if(eArgs.ShouldRecalculateLayout)
                    this.ContentCalculator.CalculatePreliminaryContentLayout(GetActualGraphicsCache(), viewInfo);
            }

            return viewInfo;
        }

        /// <summary>
        /// Height is content plus frame. An HTML template is measured in a box 10000 tall; a result
        /// equal to 10000 is treated as filling the box and is not added. Example: content and
        /// frame 30 with an HTML height of 24 give 54.
        /// </summary>
        private int CalculateAptHeight(AppointmentViewInfo appViewInfo) {
            int height = CalculateViewInfoContentHeight(appViewInfo) + CalculateViewInfoFrameHeight(appViewInfo);
            if(appViewInfo.HtmlElement != null)
                lock(appViewInfo.HtmlElement.Client) {
                    using (var wrapper = new GraphicsCacheDxHtmlWrapper(GetActualGraphicsCache(), TimelineView.Control.HtmlTemplateContext)) {
                        var innerBoundsHeight = appViewInfo.HtmlElement.Calc(wrapper, new Rectangle(appViewInfo.InnerBounds.X, appViewInfo.InnerBounds.Y,
                            appViewInfo.InnerBounds.Width, 10000), appViewInfo.Appearance.GetFont(), appViewInfo.Appearance.GetForeColor()).Height;
                        height = Math.Max(innerBoundsHeight == 10000 ? height : innerBoundsHeight + height, height);
                    }
                }
            return height;
        }

        /// <summary>
        /// A collection is matched to the container with the same Resource reference and an equal
        /// interval. With no match, MaxPosition becomes 0.
        /// </summary>
        private void RunSequentialAppointmentMaxPositionCalculation(SchedulerViewInfoBase viewInfoBase, SchedulerViewCellContainerCollection cellContainers) {
            foreach(var intermediateViewInfos in viewInfoBase.PreliminaryLayoutResult.AppointmentLayoutInfoCollections) {
                var container = cellContainers
                                .FirstOrDefault(ci => ci.Resource == intermediateViewInfos.Resource && ci.Interval.Equals(intermediateViewInfos.Interval));
                intermediateViewInfos.MaxPosition = CalculateAppointmentMaxPosition(intermediateViewInfos, container);
            }
        }

        /// <summary>
        /// Each task waits for its collection's Signal before reading it. An exception raised after
        /// cancellation is swallowed; any other is rethrown wrapped. WaitForAllThreads blocks until
        /// every task has finished.
        /// </summary>
        private void RunParallelAppointmentMaxPositionCalculation(SchedulerViewInfoBase viewInfoBase, SchedulerViewCellContainerCollection cellContainers) {
            var threadManager = viewInfoBase.View.ThreadManager;
            foreach(var layoutInfos in viewInfoBase.PreliminaryLayoutResult.AppointmentLayoutInfoCollections) {
                threadManager.Run((AppointmentLayoutInfoCollection intermediateViewInfos, SchedulerViewCellContainerCollection containers) => {
                    ThreadUtils.WaitFor(intermediateViewInfos.Signal.WaitHandle);
                    try {
                        var container = containers.FirstOrDefault(ci => ci.Resource == intermediateViewInfos.Resource && ci.Interval.Equals(intermediateViewInfos.Interval));
                        intermediateViewInfos.MaxPosition = CalculateAppointmentMaxPosition(intermediateViewInfos, container);
                    } catch(Exception ex) {
                        if(viewInfoBase.CancellationToken.IsCancellationRequested) return;
                        throw new Exception(ex.Message, ex);
                    }
                }, layoutInfos, cellContainers);
            }
            this.ViewInfo.View.ThreadManager.WaitForAllThreads();
        }

        /// <summary>
        /// Runs the same grouping and stacking as the final pass, without content calculation, to
        /// find how deep the stack reaches. The trailing AppointmentOffset gap below the lowest
        /// appointment is removed from the result. It returns 0 for an empty collection, a missing
        /// container or cancellation.
        /// </summary>
        private int CalculateAppointmentMaxPosition(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, SchedulerViewCellContainer cellContainer) {
            if(appointmentLayoutInfoCollection.Count == 0 || cellContainer == null || ViewInfo.CancellationToken.IsCancellationRequested) return 0;

            var cellContainerLayoutInfo = new CellContainerLayoutInfo(cellContainer);
            var collectionsWithEqualFirstAppGroupKey = CalculateCustomAppointmentCollection(appointmentLayoutInfoCollection);
            int maxPosition = 0;
            foreach(var collection in collectionsWithEqualFirstAppGroupKey) {
                var busyTimes = new AppointmentPositionCollection(CreateViewInfosDateTimeCollection(appointmentLayoutInfoCollection, cellContainerLayoutInfo), maxPosition, false);
                foreach(AppointmentLayoutInfo appointmentLayoutInfo in collection) {
                    if(ViewInfo.CancellationToken.IsCancellationRequested)
                        return 0;
                    var viewInfo = CreateViewInfo(appointmentLayoutInfo, cellContainerLayoutInfo, busyTimes);
                    busyTimes.AddPosition(viewInfo.Interval.Start, viewInfo.Interval.End, new BusyPosition(viewInfo.Bounds.Top, viewInfo.Bounds.Bottom + AppointmentOffset));
                }
                maxPosition = busyTimes.MaxPosition;
            }
            if(ViewInfo.CancellationToken.IsCancellationRequested) return 0;
            return maxPosition - AppointmentOffset;
        }
    }
}
