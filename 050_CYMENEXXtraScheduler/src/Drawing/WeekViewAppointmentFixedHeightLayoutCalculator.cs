/*
 * Lays out week-view appointments in fixed-height rows. For each run of visually continuous cells
 * it fetches the appointments for that run's time span and resource, then hands the combined list
 * to the base layout. Each appointment view info gets the resource it belongs to, an optional
 * resource color and its borders. It also places "more" buttons at the bottom of a cell. The
 * colorization decision is made once, in the constructor, and every later view info calculation
 * reuses it.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using CYMENEX.Utils.Drawing;
using CYMENEX.Printing.Drawing;
using CYMENEX.Printing;
using System.Linq;
using CYMENEX.XtraScheduler.Drawing.Printing;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;

#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	#region WeekViewAppointmentFixedHeightLayoutCalculator

	public class WeekViewAppointmentFixedHeightLayoutCalculator : HorizontalAppointmentFixedHeightLayoutCalculator {
		public WeekViewAppointmentFixedHeightLayoutCalculator(ISupportAppointments viewInfo, AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter)
			: base(viewInfo, contentCalculator, cache, painter) {
			// Evaluated once here, so this instance ignores later changes to the skin option, the
			// view setting or the storage labels.
			ColorizeUnlabeledAppointments = CanColorizeUnlabeledAppointments();
		}
		bool ColorizeUnlabeledAppointments { get; }
		/// <summary>
		/// When false, PrepareAppointments runs its own query for each run of cells; a derived
		/// calculator returns true to use the base preparation unchanged.
		/// </summary>
		protected virtual bool UseSmartPrepareAppointments { get { return false; } }
		protected internal override AppointmentBaseComparer CreateAppointmentComparer() {
			return ViewInfo.AppointmentComparerProvider.CreateWeekViewAppointmentComparer();
		}
		protected internal override TimeScale CreateScale() {
			return new TimeScaleDay();
		}
		protected internal override bool ShouldShowBorders(IAppointmentViewInfo viewInfo) {
			// Appointments that span more than one day always get borders. Same-day ones get
			// borders only when the display option is set. The cast requires
			// WeekViewAppointmentDisplayOptions, otherwise it throws InvalidCastException.
			return !viewInfo.Appointment.SameDay || ((WeekViewAppointmentDisplayOptions)ViewInfo.AppointmentDisplayOptions).ShowBordersForSameDayAppointments;
		}
		public override PreparedAppointmentsCollection PrepareAppointments(LayoutContextBase layoutContext, List<EditedAppointmentTuple> editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
			if(UseSmartPrepareAppointments)
				return base.PrepareAppointments(layoutContext, editedAppointments, cellsInfos);
			var appointments = new AppointmentBaseCollection();
			foreach(ResourceVisuallyContinuousCellsInfos cellsInfo in cellsInfos) {
				// The span covers the earliest start to the latest end in the run. For example,
				// cells Mon 00:00–Tue 00:00 and Tue 00:00–Wed 00:00 give Mon 00:00–Wed 00:00. Min
				// and Max throw on an empty run, so each run needs at least one cell.
				var interval = new TimeInterval(
					cellsInfo.CellsInfoCollection.Min(ci => ci.Interval.Start),
					cellsInfo.CellsInfoCollection.Max(ci => ci.Interval.End));
				// A resource category, when present, is used for the query instead of the single
				// resource.
				object resourceCore = cellsInfo.ResourceCategory ?? cellsInfo.Resource;
				AppointmentBaseCollection collection = layoutContext.GetAppointments(interval, resourceCore, CancellationToken.None);
				IncludeEditedAppointments(editedAppointments, collection, cellsInfo.Resource, interval);
				appointments.AddRange(collection);
			}
			// All runs' appointments go to the base overload as one collection, together with the
			// same cellsInfos.
			return base.PrepareAppointments(appointments, cellsInfos);
		}
		protected internal override void CalculateViewInfoProperties(AppointmentIntermediateViewInfoCore intermediateResult, IVisuallyContinuousCellsInfo cellsInfo) {
			AppointmentViewInfo viewInfo = intermediateResult.ViewInfo as AppointmentViewInfo;
			// Resolved per appointment, so a cell grouped by category can show the resource the
			// appointment actually belongs to.
			viewInfo.Resource = GetActualResource(intermediateResult.Appointment, cellsInfo);
			if(ColorizeUnlabeledAppointments) {
				var view = ViewInfo as SchedulerViewInfoBase;
				// Only appointments whose label uses the NoneLabel color take the resource's
				// color; labelled ones keep their label color.
				if(((AppointmentLabel)view.View.Control.DataStorage.Appointments.Labels.GetById(viewInfo.Appointment.LabelKey)).ColorId == SchedulerColorId.NoneLabel)
					viewInfo.ResourceColor = view.View.GetResourceColor(viewInfo.Resource.Id);
			}
			CalculateViewInfoBorders(intermediateResult);
		}
		protected override void CalculateMoreButtonLayout(MoreButton moreButton, SchedulerViewCellBase cell) {
			var weekViewInfo = ViewInfo as WeekViewInfo;
			// Falls back to the base placement unless this is a WeekViewInfo with numbered more
			// buttons.
			if(weekViewInfo == null || !weekViewInfo.ShowNumbersInMoreButtons) {
				base.CalculateMoreButtonLayout(moreButton, cell);
				return;
			}
			int y = cell.ContentBounds.Y;
			AppointmentPainter appointmentPainter = weekViewInfo.Painter.AppointmentPainter;
			// The leading border is the right one in right-to-left layout, so its width is what
			// gets skipped.
			int appointmentInternalsOffset = Painter.IsRightToLeft ? cell.RightBorderBounds.Width : cell.LeftBorderBounds.Width;
			// Insets the cell content by the painter padding and the border. For example, content
			// X=10, width 100, paddings 2 and 3, border 1 give X=13 and width 94.
			Rectangle availableBounds = new Rectangle(
				cell.ContentBounds.X + appointmentPainter.LeftPadding + appointmentInternalsOffset, y,
				cell.ContentBounds.Width - (appointmentPainter.LeftPadding + appointmentPainter.RightPadding + appointmentInternalsOffset),
				cell.ContentBounds.Height);
			SkinPaddingEdges contentPadding = weekViewInfo.Painter.MoreButtonPainter.ContentPadding;
			int moreButtonWidth = cell.ContentBounds.Width;
			int moreButtonHeight = weekViewInfo?.LongMoreButtonHeight ?? 0;
			int left = availableBounds.Left;
			int right = availableBounds.Right;
			// The requested width is the full content width. With left 13, right 107 and width
			// 100, Max(13, 7) puts the button at 13, and the next line clamps the width to 94.
			int targetMoreButtonLeft = IsRightToLeft ? Math.Min(right, left) : Math.Max(left, right - moreButtonWidth);
			int targetMoreButtonWidth = Math.Min(moreButtonWidth, right - left);
			// Anchors the button to the bottom, one pixel plus the vertical interspacing above it.
			// For example, bottom 120, height 18 and spacing 2 give a top of 99.
			int targetMoreButtonTop = availableBounds.Bottom - moreButtonHeight - 1 - Painter.VerticalInterspacing;
			moreButton.Bounds = new Rectangle(targetMoreButtonLeft, targetMoreButtonTop, targetMoreButtonWidth, moreButtonHeight);
			// Horizontal insets come from the skin's more-button padding; vertical insets come
			// from the appointment painter's top and bottom padding.
			moreButton.ContentBounds = new Rectangle(targetMoreButtonLeft + contentPadding.Left,
				targetMoreButtonTop + appointmentPainter.TopPadding,
				targetMoreButtonWidth - contentPadding.Width, moreButtonHeight - (appointmentPainter.TopPadding + appointmentPainter.BottomPadding));
		}
		Size CalculateMoreButtonContentSize(GraphicsCache cache, MoreButton moreButton, Rectangle availableBounds) {
			return moreButton.Appearance.CalcTextSize(cache, "+1", availableBounds.Width).ToSize();
		}
		/// <summary>
		/// True only when all of these hold: the view info is a SchedulerViewInfoBase with
		/// colorization on, it has a control, the skin enables appointment colorization, storage
		/// exists, and at least one label uses the NoneLabel color.
		/// </summary>
		bool CanColorizeUnlabeledAppointments() {
			var view = ViewInfo as SchedulerViewInfoBase;
			if(view == null || !view.ColorizeUnlabeledAppointments || view.View.Control == null)
				return false;
			if(!SkinPainterHelper.GetSkinBooleanProperty(view.View.Control.LookAndFeel, SchedulerSkins.OptUseAppointmentColorization))
				return false;
			ISchedulerStorage storage = view.View.Control.DataStorage;
			if(storage == null)
				return false;
			if(storage.Appointments.Labels.FirstOrDefault(l => ((AppointmentLabel)l).ColorId == SchedulerColorId.NoneLabel) == null)
				return false;
			return true;
		}
		/// <summary>
		/// Picks the resource in this order: the cells' own resource when there is no category,
		/// when it is the empty resource, or when it matches the appointment's ResourceId. Next
		/// comes the category's resource with that id. Then comes the first category resource
		/// listed among the appointment's ResourceIds. If none of these matches, it falls back to
		/// the cells' resource.
		/// </summary>
		Resource GetActualResource(Appointment appointment, IVisuallyContinuousCellsInfo cellsInfos) {
			Resource actual = cellsInfos.Resource;
			SchedulerViewCellBaseCollection visibleCells = cellsInfos?.VisibleCells;
			if(visibleCells == null || visibleCells.Count == 0)
				return actual;
			IResourceCategory category = visibleCells[0].ResourceCategory;
			if(category == null || actual == ResourceEmpty.Resource)
				return actual;
			if(actual.Id.Equals(appointment.ResourceId))
				return actual;
			Resource resource = category.GetResourceById(appointment.ResourceId);
			if(resource != null)
				return resource;
			resource = category.Resources.FirstOrDefault(r => appointment.ResourceIds.Contains(r.Id));
			return resource ?? actual;
		}
	}
	#endregion
}
