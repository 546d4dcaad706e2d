/*
 * Lays out the all-day appointment row of a day view in two variants, one over the auto-height and
 * one over the fixed-height horizontal base calculator, which otherwise share the same logic.
 * PrepareAppointments fetches all-day appointments once for the span of the first resource's
 * cells, merges in edited appointments longer than a day, then splits them by resource or resource
 * category before the base class prepares each group. When view info properties are filled in,
 * each appointment gets a resource resolved against the cell's category. If colorization was found
 * possible at construction, appointments whose label has the none color also take that resource's
 * color. Only the auto-height variant takes first and last cell bounds from the preliminary
 * layout's headers.
 */
using CYMENEX.Items;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Extensions;
using CYMENEX.XtraScheduler.Internal;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;

namespace CYMENEX.XtraScheduler.Drawing {

	public class DayViewAllDayAppointmentAutoHeightLayoutCalculator : HorizontalAppointmentAutoHeightLayoutCalculator {
		/// <summary>
		/// For a DayViewInfo this returns the headers on the axis opposite the grouping: resource
		/// headers under date grouping, date headers otherwise. Any other view info gets a new
		/// empty collection, so header lookups find nothing and the cell-bounds overrides fall back
		/// to the base calculation.
		/// </summary>
		SchedulerHeaderCollection Headers {
			get { 
				if(!(ViewInfo is DayViewInfo)) {
					return new SchedulerHeaderCollection();
				}
				DayViewInfo dayViewInfo = ((DayViewInfo)ViewInfo);
				if(dayViewInfo.View.ActualGroupType == SchedulerGroupType.Date) {
					return dayViewInfo.PreliminaryLayoutResult.ResourceHeaders;
				} else {
					return dayViewInfo.PreliminaryLayoutResult.DateHeaders;
				}
			}
		}
		/// <summary>
		/// ColorizeUnlabeledAppointments is computed once here and kept in a get-only property, so
		/// later changes to the skin, storage or labels are not seen by this instance.
		/// </summary>
		public DayViewAllDayAppointmentAutoHeightLayoutCalculator(ISupportAppointments viewInfo, AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter)
			: base(viewInfo, contentCalculator, cache, painter) {
				ColorizeUnlabeledAppointments = CanColorizeUnlabeledAppointments();
		}
		#region for FXCop
		[SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Scope = "type", Target = "CYMENEX.XtraScheduler.Drawing.DayViewAllDayAppointmentAutoHeightLayoutCalculator")]
		[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments", MessageId = "_0", Scope = "member", Target = "CYMENEX.XtraScheduler.Drawing.DayViewAllDayAppointmentAutoHeightLayoutCalculator..ctor(CYMENEX.XtraScheduler.ISupportAppointments,CYMENEX.XtraScheduler.Drawing.AppointmentContentLayoutCalculator,CYMENEX.Utils.Drawing.GraphicsCache,CYMENEX.XtraScheduler.AppointmentPainter)")]
		#endregion
		protected internal override AppointmentSnapToCellsMode AppointmentsSnapToCells { get { return AppointmentSnapToCellsMode.EntireRow; } }
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
		protected internal override TimeScale CreateScale() {
			return new TimeScaleDay();
		}
		/// <summary>
		/// The first cell's bounds are ignored: the top is the painter's top padding plus the row
		/// offset the layout assigned, so a padding of 2 and a RelativePosition of 20 give 22.
		/// </summary>
		protected override int CalculateTop(Rectangle firstCellBounds, AppointmentIntermediateViewInfo intermediateResult) {
			return Painter.TopPadding + intermediateResult.RelativePosition;
		}
		private bool ColorizeUnlabeledAppointments { get; }
		/// <summary>
		/// The query interval runs from the earliest cell start to the latest cell end of
		/// cellsInfos[0] only, so other entries cannot widen it; cells Monday–Tuesday and
		/// Tuesday–Wednesday give Monday–Wednesday. An empty collection fails on the index, and an
		/// empty cell list fails in Min. Appointments are fetched once under
		/// ResourceAllDay.Resource and then split per entry in the loop.
		/// </summary>
		public override PreparedAppointmentsCollection PrepareAppointments(LayoutContextBase layoutContext, List<EditedAppointmentTuple> editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			TimeInterval interval = new TimeInterval(cellsInfos[0].CellsInfoCollection.Min(ci => ci.Interval.Start), cellsInfos[0].CellsInfoCollection.Max(ci => ci.Interval.End));
			AppointmentBaseCollection appointments = layoutContext.GetAppointments(interval, ResourceAllDay.Resource);
			// Edited appointments are merged before the per-resource loop so that they are
			// filtered and laid out along with the stored ones.
			IncludeEditedAppointments(editedAppointments, appointments, ResourceAllDay.Resource, interval);
			PreparedAppointmentsCollection preparedApts = new PreparedAppointmentsCollection();
			for(int i = 0; i < cellsInfos.Count; i++) {
				ResourceVisuallyContinuousCellsInfos resourceCellsInfos = cellsInfos[i];
				AppointmentBaseCollection aptsByResource = FilterAppointmentsByResource(appointments, resourceCellsInfos);
				preparedApts.AddRange(PrepareAppointmentsForSingleResource(aptsByResource, resourceCellsInfos.CellsInfoCollection));
			}
			return preparedApts;
		}
		/// <summary>
		/// With no category, or a category holding one resource, this defers to the inherited
		/// overload that filters by a single Resource. Otherwise it keeps each appointment whose
		/// resource ids intersect the category; with category {A, B}, an appointment on B alone is
		/// kept and one on C alone is dropped. The result has uniqueness tracking set to None.
		/// </summary>
		private AppointmentBaseCollection FilterAppointmentsByResource(AppointmentBaseCollection appointments, ResourceVisuallyContinuousCellsInfos resourceCellsInfos) {
			if(resourceCellsInfos.ResourceCategory == null)
				return FilterAppointmentsByResource(appointments, resourceCellsInfos.Resource);
			AppointmentBaseCollection result = new AppointmentBaseCollection();
			result.UniquenessProviderType = DXCollectionUniquenessProviderType.None;
			IResourceCategory category = resourceCellsInfos.ResourceCategory;
			if(category.Resources.Count == 1)
				return FilterAppointmentsByResource(appointments, resourceCellsInfos.Resource);
			for(int i = 0, count = appointments.Count; i < count; i++) {
				Appointment appointment = appointments[i];
				if(category.Intersect(appointment.ResourceIds))
					result.Add(appointment);
			}
			return result;
		}
		/// <summary>
		/// The resource argument is ignored. Only edited appointments flagged LongerThanADay pass,
		/// so shorter edits never enter the all-day row, whatever resource they belong to.
		/// </summary>
		protected override AppointmentBaseCollection FilterEditedAppointmetns(AppointmentBaseCollection editedApts, Resource resource) {
			AppointmentBaseCollection result = new AppointmentBaseCollection(DXCollectionUniquenessProviderType.None);
			foreach(Appointment apt in editedApts) {
				if(apt.LongerThanADay) {
					result.Add(apt);
				}
			}
			return result;
		} 
		protected override Rectangle CalculateFirstCellBounds(AppointmentIntermediateViewInfo intermediateResult, IVisuallyContinuousCellsInfo cellsInfo) {
			// Finds the headers for the interval of the appointment's first cell and the cell's
			// resource, and uses the first one's AnchorBounds. When none match, including when
			// Headers is empty because the view info is not a DayViewInfo, the base bounds are
			// used.
			List<SchedulerHeader> headers = Headers.GetHeadersByIntervalResource(cellsInfo.GetIntervalByIndex(intermediateResult.FirstCellIndex), cellsInfo.Resource);
			if(headers == null || headers.Count == 0)
				return base.CalculateFirstCellBounds(intermediateResult, cellsInfo);
			return headers[0].AnchorBounds;
		}
		/// <summary>
		/// Mirror of the first-cell lookup, using the appointment's last cell index.
		/// </summary>
		protected override Rectangle CalculateLastCellBounds(AppointmentIntermediateViewInfo intermediateResult, IVisuallyContinuousCellsInfo cellsInfo) {
			List<SchedulerHeader> headers = Headers.GetHeadersByIntervalResource(cellsInfo.GetIntervalByIndex(intermediateResult.LastCellIndex), cellsInfo.Resource);
			if(headers == null || headers.Count == 0)
				return base.CalculateLastCellBounds(intermediateResult, cellsInfo);
			return headers[0].AnchorBounds;
		}
		/// <summary>
		/// The resource is resolved first because both the color lookup and the border calculation
		/// come after it; borders are always computed last. The label is fetched from the storage
		/// by the appointment's LabelKey, and only a label whose ColorId is NoneLabel is given the
		/// resolved resource's color.
		/// </summary>
		protected internal override void CalculateViewInfoProperties(AppointmentIntermediateViewInfoCore intermediateResult, IVisuallyContinuousCellsInfo cellsInfo) {
			AppointmentViewInfo viewInfo = intermediateResult.ViewInfo as AppointmentViewInfo;
			viewInfo.Resource = GetActualResource(intermediateResult.Appointment, cellsInfo);
			if(ColorizeUnlabeledAppointments) {
				SchedulerViewInfoBase svif = ViewInfo as SchedulerViewInfoBase;
				AppointmentLabel label = (AppointmentLabel)svif.View.Control.DataStorage.Appointments.Labels.GetById(viewInfo.Appointment.LabelKey);
				if(label.ColorId == SchedulerColorId.NoneLabel)
					viewInfo.ResourceColor = svif.View.GetResourceColor(viewInfo.Resource.Id);
			}
			this.CalculateViewInfoBorders(intermediateResult);
		}
		/// <summary>
		/// Every check must pass, otherwise the result is false. The view info must be a
		/// SchedulerViewInfoBase with its colorization option on and a control. The skin's
		/// OptUseAppointmentColorization flag must be true. A storage must exist, and at least one
		/// label must carry the NoneLabel color.
		/// </summary>
		private bool CanColorizeUnlabeledAppointments() {
			SchedulerViewInfoBase svif = ViewInfo as SchedulerViewInfoBase;
			if(svif == null || !svif.ColorizeUnlabeledAppointments || svif.View.Control == null)
				return false;
			if(!SkinPainterHelper.GetSkinBooleanProperty(svif.View.Control.LookAndFeel, SchedulerSkins.OptUseAppointmentColorization))
				return false;
			ISchedulerStorage storage = svif.View.Control.DataStorage;
			if(storage == null)
				return false;
			if(storage.Appointments.Labels.FirstOrDefault<IAppointmentLabel>(l => ((AppointmentLabel)l).ColorId == SchedulerColorId.NoneLabel) == null)
				return false;
			return true;
		}
		/// <summary>
		/// Falls back to the cell's own resource when there are no visible cells, when the first
		/// visible cell has no category, or when the cell resource is ResourceEmpty. It also keeps
		/// that resource when it is the appointment's primary resource. Otherwise it tries the
		/// category member with the primary ResourceId, then the first category member found in
		/// ResourceIds. With category {A, B}, cell A and primary B, the result is B; with primary C
		/// and ids {C, B}, it is also B; with ids {C} only, it stays A.
		/// </summary>
		Resource GetActualResource(Appointment appointment, IVisuallyContinuousCellsInfo cellsInfos) {
			Resource result = cellsInfos.Resource;
			SchedulerViewCellBaseCollection viewCell = cellsInfos != null ? cellsInfos.VisibleCells : null;
			if(viewCell == null || viewCell.Count == 0)
				return result;
			IResourceCategory category = viewCell[0].ResourceCategory;
			if(category == null || result == ResourceEmpty.Resource)
				return result;
			if(result.Id.Equals(appointment.ResourceId))
				return result;
			Resource res = category.GetResourceById(appointment.ResourceId);
			if(res != null)
				return res;
			res = category.Resources.FirstOrDefault(r => appointment.ResourceIds.Contains(r.Id));
			return res ?? result;
		}
	}
	/// <summary>
	/// Same all-day behavior as the auto-height variant, over the fixed-height base. It has no
	/// header-based cell bounds, so first and last cell bounds always come from the base class.
	/// </summary>
	public class DayViewAllDayAppointmentFixedHeightLayoutCalculator : HorizontalAppointmentFixedHeightLayoutCalculator {
		public DayViewAllDayAppointmentFixedHeightLayoutCalculator(ISupportAppointments viewInfo, AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter)
			: base(viewInfo, contentCalculator, cache, painter) {
			// Computed once at construction, as in the auto-height variant.
			ColorizeUnlabeledAppointments = CanColorizeUnlabeledAppointments();
		}
		#region for FXCop
		[SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Scope = "type", Target = "CYMENEX.XtraScheduler.Drawing.DayViewAllDayAppointmentFixedHeightLayoutCalculator")]
		[SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments", MessageId = "_0", Scope = "member", Target = "CYMENEX.XtraScheduler.Drawing.DayViewAllDayAppointmentFixedHeightLayoutCalculator..ctor(CYMENEX.XtraScheduler.ISupportAppointments,CYMENEX.XtraScheduler.AppointmentContentLayoutCalculator,CYMENEX.Utils.Drawing.GraphicsCache,CYMENEX.XtraScheduler.AppointmentPainter)"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		#endregion
		protected internal override AppointmentSnapToCellsMode AppointmentsSnapToCells { get { return AppointmentSnapToCellsMode.EntireRow; } }
		private bool ColorizeUnlabeledAppointments { get; }
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3"), SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
		protected internal override TimeScale CreateScale() {
			return new TimeScaleDay();
		}
		/// <summary>
		/// The top is padding plus the assigned row offset; firstCellBounds is not used.
		/// </summary>
		protected override int CalculateTop(Rectangle firstCellBounds, AppointmentIntermediateViewInfo intermediateResult) {
			return Painter.TopPadding + intermediateResult.RelativePosition;
		}
		/// <summary>
		/// The interval comes from the first entry's cells only, and appointments are fetched once
		/// under ResourceAllDay.Resource before being split per resource.
		/// </summary>
		public override PreparedAppointmentsCollection PrepareAppointments(LayoutContextBase layoutContext, List<EditedAppointmentTuple> editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			TimeInterval interval = new TimeInterval(cellsInfos[0].CellsInfoCollection.Min(ci => ci.Interval.Start), cellsInfos[0].CellsInfoCollection.Max(ci => ci.Interval.End));
			AppointmentBaseCollection appointments = layoutContext.GetAppointments(interval, ResourceAllDay.Resource);
			IncludeEditedAppointments(editedAppointments, appointments, ResourceAllDay.Resource, interval);
			PreparedAppointmentsCollection preparedApts = new PreparedAppointmentsCollection();
			for(int i = 0; i < cellsInfos.Count; i++) {
				ResourceVisuallyContinuousCellsInfos resourceCellsInfos = cellsInfos[i];
				AppointmentBaseCollection aptsByResource = FilterAppointmentsByResource(appointments, resourceCellsInfos);
				preparedApts.AddRange(PrepareAppointmentsForSingleResource(aptsByResource, resourceCellsInfos.CellsInfoCollection));
			}
			return preparedApts;
		}
		/// <summary>
		/// Filters by category intersection, or by single resource when there is no category or it
		/// has one member.
		/// </summary>
		private AppointmentBaseCollection FilterAppointmentsByResource(AppointmentBaseCollection appointments, ResourceVisuallyContinuousCellsInfos resourceCellsInfos) {
			if(resourceCellsInfos.ResourceCategory == null)
				return FilterAppointmentsByResource(appointments, resourceCellsInfos.Resource);
			AppointmentBaseCollection result = new AppointmentBaseCollection();
			result.UniquenessProviderType = DXCollectionUniquenessProviderType.None;
			IResourceCategory category = resourceCellsInfos.ResourceCategory;
			if(category.Resources.Count == 1)
				return FilterAppointmentsByResource(appointments, resourceCellsInfos.Resource);
			for(int i = 0, count = appointments.Count; i < count; i++) {
				Appointment appointment = appointments[i];
				if(category.Intersect(appointment.ResourceIds))
					result.Add(appointment);
			}
			return result;
		}
		/// <summary>
		/// Keeps only edited appointments longer than a day; the resource argument is ignored.
		/// </summary>
		protected override AppointmentBaseCollection FilterEditedAppointmetns(AppointmentBaseCollection editedApts, Resource resource) {
			AppointmentBaseCollection result = new AppointmentBaseCollection(DXCollectionUniquenessProviderType.None);
			foreach(Appointment apt in editedApts) {
				if(apt.LongerThanADay) {
					result.Add(apt);
				}
			}
			return result;
		}
		/// <summary>
		/// Resolves the resource, optionally applies the resource color to none-color labels, then
		/// computes borders.
		/// </summary>
		protected internal override void CalculateViewInfoProperties(AppointmentIntermediateViewInfoCore intermediateResult, IVisuallyContinuousCellsInfo cellsInfo) {
			AppointmentViewInfo viewInfo = intermediateResult.ViewInfo as AppointmentViewInfo;
			viewInfo.Resource = GetActualResource(intermediateResult.Appointment, cellsInfo);
			if(ColorizeUnlabeledAppointments) {
				SchedulerViewInfoBase svif = ViewInfo as SchedulerViewInfoBase;
				AppointmentLabel label = (AppointmentLabel)svif.View.Control.DataStorage.Appointments.Labels.GetById(viewInfo.Appointment.LabelKey);
				if(label.ColorId == SchedulerColorId.NoneLabel)
					viewInfo.ResourceColor = svif.View.GetResourceColor(viewInfo.Resource.Id);
			}
			this.CalculateViewInfoBorders(intermediateResult);
		}
		/// <summary>
		/// False unless the view info, the option, the control, the skin flag, the storage and a
		/// NoneLabel label are all present.
		/// </summary>
		private bool CanColorizeUnlabeledAppointments() {
			SchedulerViewInfoBase svif = ViewInfo as SchedulerViewInfoBase;
			if(svif == null || !svif.ColorizeUnlabeledAppointments || svif.View.Control == null)
				return false;
			if(!SkinPainterHelper.GetSkinBooleanProperty(svif.View.Control.LookAndFeel, SchedulerSkins.OptUseAppointmentColorization))
				return false;
			ISchedulerStorage storage = svif.View.Control.DataStorage;
			if(storage == null)
				return false;
			if(storage.Appointments.Labels.FirstOrDefault<IAppointmentLabel>(l => ((AppointmentLabel)l).ColorId == SchedulerColorId.NoneLabel) == null)
				return false;
			return true;
		}
		/// <summary>
		/// Same resolution order: cell resource, then category member by primary id, then first
		/// category member among the appointment's ids.
		/// </summary>
		Resource GetActualResource(Appointment appointment, IVisuallyContinuousCellsInfo cellsInfos) {
			Resource result = cellsInfos.Resource;
			SchedulerViewCellBaseCollection viewCell = cellsInfos != null ? cellsInfos.VisibleCells : null;
			if(viewCell == null || viewCell.Count == 0)
				return result;
			IResourceCategory category = viewCell[0].ResourceCategory;
			if(category == null || result == ResourceEmpty.Resource)
				return result;
			if(result.Id.Equals(appointment.ResourceId))
				return result;
			Resource res = category.GetResourceById(appointment.ResourceId);
			if(res != null)
				return res;
			res = category.Resources.FirstOrDefault(r => appointment.ResourceIds.Contains(r.Id));
			return res ?? result;
		}
	}
}
