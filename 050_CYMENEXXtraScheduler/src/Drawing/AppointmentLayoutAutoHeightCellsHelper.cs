/*
 * Builds the preliminary layout of appointments placed in runs of visually continuous cells; the
 * final layout is left to subclasses. Either CalculatePreliminaryLayout overload has the layout
 * calculator split the appointments into groups, one per cells info. For each group it creates a
 * CellsLayerInfo and fills it with intermediate view infos from CalculatePreliminaryLayoutCore.
 * That core runs the calculator's steps in a fixed order and ends by snapping each info to whole
 * cells. All work goes through the one HorizontalAppointmentLayoutCalculator given to the
 * constructor.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using System.Collections.Generic;
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler;
    using CYMENEX.XtraScheduler.Internal;
    using CYMENEX.XtraScheduler.Localization;

    public abstract class AppointmentLayoutAutoHeightCellsHelper {
        /// <summary>
        /// Checked non-null by Guard in the constructor; ViewInfo and ContentCalculator are read
        /// through it on every access rather than cached.
        /// </summary>
        readonly HorizontalAppointmentLayoutCalculator layoutCalculator;
        internal ISupportAppointments ViewInfo { get { return layoutCalculator.ViewInfo; } }
        internal HorizontalAppointmentLayoutCalculator LayoutCalculator { get { return layoutCalculator; } }
        internal AppointmentContentLayoutCalculator ContentCalculator { get { return layoutCalculator.ContentCalculator; } }

        /// <summary>
        /// Subclasses turn the layers from CalculatePreliminaryLayout into the final result.
        /// </summary>
        public abstract AppointmentsLayoutResult CalculateFinalLayout(CellsLayerInfos cellsLayerInfos, SchedulerViewCellContainerCollection containers, ResourceVisuallyContinuousCellsInfosCollection cellsInfos);

        protected AppointmentLayoutAutoHeightCellsHelper(HorizontalAppointmentLayoutCalculator layoutCalculator) {
            Guard.ArgumentNotNull(layoutCalculator, "layoutCalculator");
            this.layoutCalculator = layoutCalculator;
        }

        /// <summary>
        /// Returns one layer per prepared group, in the order PrepareAppointments returns the
        /// groups.
        /// </summary>
        public virtual CellsLayerInfos CalculatePreliminaryLayout(AppointmentBaseCollection appointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
            CellsLayerInfos cellsLayers = new CellsLayerInfos();
            PreparedAppointmentsCollection preparedAppointments = LayoutCalculator.PrepareAppointments(appointments, cellsInfos);
            int count = preparedAppointments.Count;
            for (int i = 0; i < count; i++) {
                PreparedAppointments current = preparedAppointments[i];
                // The cast throws InvalidCastException if a group's CellsInfo is not a
                // VisuallyContinuousCellsInfo.
                VisuallyContinuousCellsInfo cellsInfo = (VisuallyContinuousCellsInfo)current.CellsInfo;
                CellsLayerInfo cellsLayer = CreateLayerInfo(cellsInfo);
                AppointmentIntermediateViewInfoCollection infos = CalculatePreliminaryLayoutCore(current.Appointments, cellsInfo);
                cellsLayer.AppointmentViewInfos.AddRange(infos);
                cellsLayers.Add(cellsLayer);
            }
            return cellsLayers;
        }

        /// <summary>
        /// Null when ViewInfo is not a SchedulerViewInfoBase, which is why both callers below check
        /// it before use.
        /// </summary>
        protected SchedulerControl SchedulerControl {
            get {
                SchedulerViewInfoBase schedulerViewInfo = ViewInfo as SchedulerViewInfoBase;
                return schedulerViewInfo == null ? null : schedulerViewInfo.View.Control;
            }
        }

        /// <summary>
        /// Drag-aware overload; when there is no SchedulerControl, both dragging checks are skipped
        /// and the edited appointments are prepared as given.
        /// </summary>
        public virtual CellsLayerInfos CalculatePreliminaryLayout(LayoutContextBase layoutContext, List<EditedAppointmentTuple> editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
            CellsLayerInfos cellsLayers = new CellsLayerInfos();
            SchedulerControl schedulerControl = SchedulerControl;  
            // Clears the caller's list in place, so while the original collection is drawn during
            // a drag the edited copies are not prepared, and the caller's list is empty
            // afterwards.
            if(schedulerControl!= null && schedulerControl.DraggingAnimator.ShouldDrawOriginalCollection)
                editedAppointments.Clear();
            PreparedAppointmentsCollection preparedAppointments = LayoutCalculator.PrepareAppointments(layoutContext, editedAppointments, cellsInfos);

            // Runs after preparation because it needs both the edited list, possibly just cleared,
            // and the prepared groups.
            if(schedulerControl != null && schedulerControl.ShouldDrawDraggingAnimation)
                Animation.DraggingAnimationManager.CheckDraggingPreparedAppointment(schedulerControl, editedAppointments, preparedAppointments);
            foreach (PreparedAppointments current in preparedAppointments) {
                VisuallyContinuousCellsInfo cellsInfo = (VisuallyContinuousCellsInfo)current.CellsInfo;
                CellsLayerInfo cellsLayer = CreateLayerInfo(cellsInfo);
                AppointmentIntermediateViewInfoCollection infos = CalculatePreliminaryLayoutCore(current.Appointments, cellsInfo);
                cellsLayer.AppointmentViewInfos.AddRange(infos);
                cellsLayers.Add(cellsLayer);
            }
            return cellsLayers;
        }

        /// <summary>
        /// The more-button height and the painter's bottom padding are read at call time.
        /// </summary>
        protected internal virtual CellsLayerInfo CreateLayerInfo(VisuallyContinuousCellsInfo cellsInfo) {
            return new CellsLayerInfo(LayoutCalculator.MoreButtonSize.Height, LayoutCalculator.Painter.BottomPadding, cellsInfo);
        }

        /// <summary>
        /// The calculator steps below run in this fixed order on the same collection, each working
        /// on the infos as the previous step left them.
        /// </summary>
        protected internal virtual AppointmentIntermediateViewInfoCollection CalculatePreliminaryLayoutCore(AppointmentBaseCollection appointments, IVisuallyContinuousCellsInfo cellsInfo) {
            AppointmentIntermediateViewInfoCollection infos = (AppointmentIntermediateViewInfoCollection)LayoutCalculator.CreateIntermediateLayoutCalculator().CreateIntermediateViewInfoCollection(cellsInfo.Resource, cellsInfo.Interval);
            LayoutCalculator.CalculateIntermediateViewInfos(infos, appointments, cellsInfo);
            LayoutCalculator.PreliminaryContentLayout(infos, cellsInfo);
            LayoutCalculator.CalculateIntermediateViewInfosHeight(infos);
            // Int32.MaxValue is the largest int, so this pass sets no practical height cap on
            // positions.
            LayoutCalculator.CalculateAppointmentRelativePositions(infos, Int32.MaxValue);
            PreliminarySnapToCells(infos, cellsInfo);
            return infos;
        }

        protected internal virtual void PreliminarySnapToCells(AppointmentIntermediateViewInfoCollection intermediateViewInfos, IVisuallyContinuousCellsInfo cellsInfo) {
            int count = intermediateViewInfos.Count;
            for(int i = 0; i < count; i++)
                PreliminarySnapToCellsCore(intermediateViewInfos[i], cellsInfo);
        }

        protected internal virtual void PreliminarySnapToCellsCore(AppointmentIntermediateViewInfo intermediateViewInfo, IVisuallyContinuousCellsInfo cellsInfo) {
            // FirstCellIndex and LastCellIndex must be valid indexes into VisibleCells.
            SchedulerViewCellBase firstCell = cellsInfo.VisibleCells[intermediateViewInfo.FirstCellIndex];
            SchedulerViewCellBase lastCell = cellsInfo.VisibleCells[intermediateViewInfo.LastCellIndex];
            // Widens the interval to whole cells, e.g. a 10:30–13:15 appointment spanning cells
            // 10:00–11:00 through 13:00–14:00 gets 10:00–14:00.
            intermediateViewInfo.ViewInfo.Interval = new TimeInterval(firstCell.Interval.Start, lastCell.Interval.End);
            LayoutCalculator.CalculateIntermediateViewInfoBounds(intermediateViewInfo, cellsInfo);
            LayoutCalculator.InitializeViewInfoScrollContainer(intermediateViewInfo, cellsInfo);
        }

        /// <summary>
        /// The default does nothing; overrides supply any height work.
        /// </summary>
        public virtual void CalculateHeight(ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
        }
    }
}
