/*
 * Completes the horizontal auto-height layout by turning each preliminary layer into snapped,
 * final appointment view infos. Within a layer, view infos are grouped by the cells info they
 * belong to. Each group gets content layout and snapping, and its results are merged into the
 * returned layout. The same results are added to that cells info's scroll container along with its
 * more buttons. After all layers are done, one FinalContentLayout call runs over all merged view
 * infos.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CYMENEX.Utils;
    using CYMENEX.XtraScheduler;
    using CYMENEX.XtraScheduler.Internal;
    using CYMENEX.XtraScheduler.Localization;

    public class HorizontalAppointmentLayoutAutoHeightCellsHelper : AppointmentLayoutAutoHeightCellsHelper {

        public HorizontalAppointmentLayoutAutoHeightCellsHelper(HorizontalAppointmentLayoutCalculator layoutCalculator)
            : base(layoutCalculator) {
        }

        public override AppointmentsLayoutResult CalculateFinalLayout(CellsLayerInfos cellsLayers, SchedulerViewCellContainerCollection containers, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
            AppointmentsLayoutResult finalLayout = new AppointmentsLayoutResult();
            int count = cellsLayers.Count;
            for (int i = 0; i < count; i++) {
                AppointmentsLayoutResult result = CalculateFinalLayoutCore(cellsLayers[i]);
                finalLayout.Merge(result);
            }
            // Runs once, after every group in every layer has been snapped.
            LayoutCalculator.FinalContentLayout(finalLayout.AppointmentViewInfos);
            return finalLayout;
        }

        protected internal AppointmentsLayoutResult CalculateFinalLayoutCore(CellsLayerInfoBase cellsLayer){
            AppointmentsLayoutResult finalResult = new AppointmentsLayoutResult();
            // Groups come in first-seen order; a layer with no view infos yields no groups and an
            // empty result.
            VisuallyContinuousCellsInfoCollection infos = GetCellsInfos(cellsLayer);
            int infosCount = infos.Count;
            for(int j = 0; j < infosCount; j++) {
                IVisuallyContinuousCellsInfo cellsInfo = (IVisuallyContinuousCellsInfo)infos[j];
                AppointmentIntermediateViewInfoCollection appointmentViewInfos = GetAppointmentViewInfos(cellsLayer, cellsInfo);
                LayoutCalculator.PreliminaryContentLayout(appointmentViewInfos, cellsInfo);
                AppointmentsLayoutResult result = new AppointmentsLayoutResult();
                LayoutCalculator.SnapToCells(appointmentViewInfos, cellsInfo, result, (int[])null);
                finalResult.Merge(result);
                // finalResult accumulates across loop passes, so only this group's bars from result
                // are added to this container.
                cellsInfo.ScrollContainer.AppointmentViewInfos.AddRange(result.AppointmentViewInfos);
                // The group's more buttons are stored under a wrapper of the group's interval.
                cellsInfo.ScrollContainer.MoreButtons.Set(new Native.TimeIntervalWrapper(cellsInfo.Interval), cellsInfo.MoreButtons);
            }
            return finalResult;
        }

        protected internal VisuallyContinuousCellsInfoCollection GetCellsInfos(CellsLayerInfoBase cellLayer) {
            VisuallyContinuousCellsInfoCollection cellsInfos = new VisuallyContinuousCellsInfoCollection();
            int count = cellLayer.AppointmentViewInfos.Count;
            for (int i = 0; i < count; i++) {
                IVisuallyContinuousCellsInfo cellsInfo = cellLayer.AppointmentViewInfos[i].CellsInfo;
                // A linear Contains check per view info keeps each cells info once in the list.
                if (!cellsInfos.Contains(cellsInfo))
                    cellsInfos.Add(cellsInfo);
            }
            return cellsInfos;
        }

        protected internal AppointmentIntermediateViewInfoCollection GetAppointmentViewInfos(CellsLayerInfoBase cellLayer, IVisuallyContinuousCellsInfo cellsInfo) {
            AppointmentIntermediateViewInfoCollection result = new AppointmentIntermediateViewInfoCollection();
            int count = cellLayer.AppointmentViewInfos.Count;
            for (int i = 0; i < count; i++) {
                AppointmentIntermediateViewInfo info = cellLayer.AppointmentViewInfos[i];
                // == on an interface type compares references, so only infos holding this exact
                // cells info object are selected; scanning the whole layer for each group costs
                // layer size times group count.
                if (info.CellsInfo == cellsInfo)
                    result.Add(info);
            }
            return result;
        }
    }
}
