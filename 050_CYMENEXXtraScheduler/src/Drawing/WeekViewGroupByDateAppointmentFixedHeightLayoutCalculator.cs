/*
 * Lays out the group-by-date week view, where each week container is calculated at most once.
 * Weeks already calculated have their appointment and more-button bounds shifted, and their more
 * buttons are added to the result directly. Only uncalculated weeks are passed on to the base
 * layout. A week is flagged calculated once it receives appointment view infos.
 */
#region Using Directives
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Internal;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	public class WeekViewGroupByDateAppointmentFixedHeightLayoutCalculator : WeekViewAppointmentFixedHeightLayoutCalculator {
		bool actualCompressWeekEnd;
		public WeekViewGroupByDateAppointmentFixedHeightLayoutCalculator(ISupportAppointments viewInfo, AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter, bool actualCompressWeekEnd)
			: base(viewInfo, contentCalculator, cache, painter) {
			this.actualCompressWeekEnd = actualCompressWeekEnd;
		}
		/// <summary>
		/// Uses the base preparation instead of the per-run query of the parent class.
		/// </summary>
		protected override bool UseSmartPrepareAppointments { get { return true; } }
		internal bool ActualCompressWeekEnd { get { return actualCompressWeekEnd; } }
		protected internal override bool ShouldRecalcSnapToCells(AppointmentViewInfoCollection snapResult) {
			// Snapping is redone only when nothing snapped and the weekend is compressed.
			return snapResult.Count == 0 && ActualCompressWeekEnd;
		}
		public override void CalculateLayout(AppointmentsLayoutResult result, LayoutContextBase layoutContext, AppointmentBaseCollection editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			// Lazy sequence, enumerated separately by both loops below.
			IEnumerable<IVisuallyContinuousCellsInfo> collection = cellsInfos.SelectMany(ci => ci.CellsInfoCollection).OfType<IVisuallyContinuousCellsInfo>();
			// Distinct shifts each week container once, even when it holds several runs of cells.
			foreach(MonthSingleWeekViewInfo viewInfo in collection.Select(ci => ci.ScrollContainer as MonthSingleWeekViewInfo).Distinct()) {
				if(viewInfo != null && viewInfo.IsCalculated) {
					ViewBaseItemsBoundsShifter.CreateShifter(viewInfo).ShiftAppointmentViewInfoBounds();
				}
			}
			foreach(IVisuallyContinuousCellsInfo cellsInfo in collection) {
				MonthSingleWeekViewInfo viewInfo = cellsInfo.ScrollContainer as MonthSingleWeekViewInfo;
				if(viewInfo != null && viewInfo.IsCalculated) {
					// Buttons are shifted per run of cells, then only the non-null ones are added.
					ViewBaseItemsBoundsShifter.CreateShifter(viewInfo).ShiftMoreButtonsBounds(cellsInfo.MoreButtons);
					foreach(MoreButton button in cellsInfo.MoreButtons) {
						if(button != null)
							result.MoreButtons.Add(button);
					}
				}
			}
			// Runs after the shifting, on the runs PrepareCellInfoCollection keeps.
			base.CalculateLayout(result, layoutContext, editedAppointments, cellsInfos);
		}
		protected override VisuallyContinuousCellsInfoCollection PrepareCellInfoCollection(ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			VisuallyContinuousCellsInfoCollection result = new VisuallyContinuousCellsInfoCollection();
			// Keeps only runs whose container is a SingleWeekViewInfo not yet calculated; runs
			// with any other container are dropped.
			foreach(IVisuallyContinuousCellsInfoCore info in cellsInfos.SelectMany(ci => ci.CellsInfoCollection)) {
				SingleWeekViewInfo viewInfo = info.ScrollContainer as SingleWeekViewInfo;
				if(viewInfo != null && !viewInfo.IsCalculated)
					result.Add(info);
			}
			return result;
		}
		protected override void CopyCalculatedAppointmentViewInfosToCellContainer(AppointmentViewInfoCollection appointmentViewInfos, IVisuallyContinuousCellsInfo cellsInfo) {
			base.CopyCalculatedAppointmentViewInfosToCellContainer(appointmentViewInfos, cellsInfo);
			SingleWeekViewInfo viewInfo = cellsInfo.ScrollContainer as SingleWeekViewInfo;
			// A week that gets no appointment view infos stays uncalculated and is laid out again
			// on the next pass.
			if(viewInfo != null && viewInfo.AppointmentViewInfos.Count > 0)
				viewInfo.IsCalculated = true;
		}
	}
}
