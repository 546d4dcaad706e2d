/*
 * Preliminary layout for the Gantt view: it configures the shared
 * AppointmentPreliminaryLayoutCalculator with the view's stretch option, the horizontal
 * appointment HTML element, and minimum sizes for appointments and cells. The auto-height variant
 * skips the base arrangement step and passes layout entries through unchanged.
 */
using System;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Html;
using CYMENEX.XtraScheduler.Html;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Serializing;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraScheduler.Internal {
	#region GanttViewAppointmentAutoHeightPreliminaryLayoutCalculator
	internal class GanttViewAppointmentAutoHeightPreliminaryLayoutCalculator : GanttViewAppointmentPreliminaryLayoutCalculator {
		public GanttViewAppointmentAutoHeightPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo)
			: base(viewInfo) {
		}
		/// <summary>
		/// Returns the input collection as it is, so entries keep whatever positions they arrived
		/// with.
		/// </summary>
		protected override AppointmentLayoutInfoCollection CalculateAppointmentLayout(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, CellContainerLayoutInfo cellContainerLayoutInfo) {
			return appointmentLayoutInfoCollection;
		}
	}
	#endregion
	#region GanttViewAppointmentPreliminaryLayoutCalculator
	internal class GanttViewAppointmentPreliminaryLayoutCalculator : AppointmentPreliminaryLayoutCalculator {
		public GanttViewAppointmentPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo)
			: base(viewInfo) {
		}
		protected override bool StretchAppointments { get { return GanttView.AppointmentDisplayOptions.StretchAppointments; } }
		GanttView GanttView { get { return ViewInfo.View as GanttView; } }
		/// <summary>
		/// Each layout info calculator the base creates is given the view info's horizontal HTML
		/// element getter for appointment content.
		/// </summary>
		internal override AppointmentLayoutInfoCalculator CreateAppointmentLayoutInfoCalculator(CellContainerLayoutInfo appointmentLayoutInfo) {
			AppointmentLayoutInfoCalculator calc = base.CreateAppointmentLayoutInfoCalculator(appointmentLayoutInfo);
			calc.GetAppointmentHtmlElement = ViewInfo.GetHorizontalAppointmentHtmlElement;
			return calc;
		}
		protected override CellContainerLayoutInfo CreateCellContainerLayoutInfo(SchedulerViewCellContainer cellContainer) {
			CellContainerLayoutInfo result = base.CreateCellContainerLayoutInfo(cellContainer);
			AppointmentPainter painter = GanttView.ViewInfo.Painter.AppointmentPainter;
			// Because size is always reset to min, the minimum appointment size resolves to the
			// selected border width plus 2. The minimum cell size is the width of the view's base
			// scale.
			int min = AppointmentViewInfo.SelectedBorderWidth + 2;
			int size = 0;
			if (size == 0)
				size = min; 
			result.AppointmentMinSize = Math.Min(size, min);
			result.CellMinSize = GanttView.ViewInfo.BaseScale.Width;
			return result;
		}
	}
	#endregion
}
