/*
 * Lays out week-view appointments whose height follows their content. The constructor decides once
 * whether unlabeled appointments take their resource's colour, and that flag does not change
 * afterwards. PrepareAppointments gathers appointments per resource group over the span of that
 * group's cells, adds the ones being edited, and hands the combined list to the base layout. For
 * each appointment, CalculateViewInfoProperties then picks the resource it is drawn under, may
 * recolour it, and sets its borders. When the view asks for numbered more buttons, the more button
 * is placed along the bottom of its cell.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Drawing;
using System.Linq;
using System.Threading;

using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Internal.Diagnostics;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Services.Internal;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Printing;

#endregion

namespace CYMENEX.XtraScheduler.Drawing {
    public class WeekViewAppointmentAutoHeightLayoutCalculator : HorizontalAppointmentAutoHeightLayoutCalculator {
        public WeekViewAppointmentAutoHeightLayoutCalculator(ISupportAppointments viewInfo,
            AppointmentContentLayoutCalculator contentCalculator, GraphicsCache cache, AppointmentPainter painter)
            : base(viewInfo, contentCalculator, cache, painter) {

            // Read-only after this point, so a change to the skin, the labels or the storage needs
            // a new calculator before it shows up.
            ColorizeUnlabeledAppointments = CanColorizeUnlabeledAppointments();
        }

        bool ColorizeUnlabeledAppointments{ get; }

        protected virtual bool UseSmartPrepareAppointments { get { return false; } }

        protected internal override TimeScale CreateScale() {
            return new TimeScaleDay();
        }
        protected internal override AppointmentBaseComparer CreateAppointmentComparer() {
            return ViewInfo.AppointmentComparerProvider.CreateWeekViewAppointmentComparer();
        }
        protected internal override bool ShouldShowBorders(IAppointmentViewInfo viewInfo) {
            // Appointments that span several days always get borders; same-day ones get them only
            // when the display option asks for it.
            return !viewInfo.Appointment.SameDay || ((WeekViewAppointmentDisplayOptions)this.ViewInfo.AppointmentDisplayOptions).ShowBordersForSameDayAppointments;
        }
        public override PreparedAppointmentsCollection PrepareAppointments(LayoutContextBase layoutContext, List<EditedAppointmentTuple> editedAppointments, ResourceVisuallyContinuousCellsInfosCollection cellsInfos) {
            // The smart path lets the base class query appointments itself. Otherwise the query is
            // made here, one resource group at a time.
            if (UseSmartPrepareAppointments)
                return base.PrepareAppointments(layoutContext, editedAppointments, cellsInfos);

            AppointmentBaseCollection appointments = new AppointmentBaseCollection();
            foreach (ResourceVisuallyContinuousCellsInfos rci in cellsInfos) {
                // The query covers the earliest cell start to the latest cell end, so cells from
                // Mon 00:00 to Wed 00:00 give one Mon–Wed request. Min and Max need at least one
                // cell in each group.
                TimeInterval interval = new TimeInterval(rci.CellsInfoCollection.Min(ci => ci.Interval.Start), rci.CellsInfoCollection.Max(ci => ci.Interval.End));
                // A resource category, when present, takes priority over the single resource as
                // the key used to filter appointments.
                object value = rci.ResourceCategory ?? (object)rci.Resource;
                AppointmentBaseCollection appointments1 = layoutContext.GetAppointments(interval, value, CancellationToken.None);

                IncludeEditedAppointments(editedAppointments, appointments1, rci.Resource, interval);
                appointments.AddRange(appointments1);
            }
            return base.PrepareAppointments(appointments, cellsInfos);
        }

        protected internal override void CalculateViewInfoProperties(AppointmentIntermediateViewInfoCore intermediateResult, IVisuallyContinuousCellsInfo cellsInfo) {
            AppointmentViewInfo viewInfo = intermediateResult.ViewInfo as AppointmentViewInfo;

            viewInfo.Resource = GetActualResource(intermediateResult.Appointment, cellsInfo);

            if (ColorizeUnlabeledAppointments) {
                SchedulerViewInfoBase vi = ViewInfo as SchedulerViewInfoBase;
                // The resource colour is applied only when the appointment's label uses the
                // none-label colour id; labelled appointments keep their label colour.
                if (((AppointmentLabel)vi.View.Control.DataStorage.Appointments.Labels.GetById(viewInfo.Appointment.LabelKey)).ColorId == SchedulerColorId.NoneLabel)
                    viewInfo.ResourceColor = vi.View.GetResourceColor(viewInfo.Resource.Id);
            }
            // Borders are worked out last, once the resource and colour are set.
            this.CalculateViewInfoBorders(intermediateResult);
        }

        protected override void CalculateMoreButtonLayout(MoreButton moreButton, SchedulerViewCellBase cell) {
            // The numbered layout applies only to a WeekViewInfo with ShowNumbersInMoreButtons
            // set; every other case uses the base layout.
            if (!(ViewInfo is WeekViewInfo weekView) || !weekView.ShowNumbersInMoreButtons) {
                base.CalculateMoreButtonLayout(moreButton, cell);
                return;
            }
            int moreButtonTop = cell.ContentBounds.Y;
            AppointmentPainter appointmentPainter = weekView.Painter.AppointmentPainter;

            // The border on the side where content starts is skipped: the right border in
            // right-to-left layout, the left border otherwise.
            int borderWidth = Painter.IsRightToLeft ? cell.RightBorderBounds.Width : cell.LeftBorderBounds.Width;
            Rectangle moreButtonBounds = new Rectangle(
                cell.ContentBounds.X + appointmentPainter.LeftPadding + borderWidth,
                moreButtonTop,
                cell.ContentBounds.Width - (appointmentPainter.LeftPadding + appointmentPainter.RightPadding + borderWidth),
                cell.ContentBounds.Height);

            SkinPaddingEdges moreButtonPadding = weekView.Painter.MoreButtonPainter.ContentPadding;
            int moreButtonWidth = cell.ContentBounds.Width;
            int moreButtonHeight = weekView?.LongMoreButtonHeight ?? 0; ;
            
            int left = moreButtonBounds.Left;
            int right = moreButtonBounds.Right;
            // The requested width is the full content width, which is wider than the padded
            // bounds, so both branches usually land on the left edge. Example: content X 100,
            // width 80, paddings 2+2, border 1 give bounds 103..178, so x = max(103, 98) = 103 and
            // width = min(80, 75) = 75.
            int x = IsRightToLeft ? Math.Min(right, left) : Math.Max(left, right - moreButtonWidth);
            int width = Math.Min(moreButtonWidth, right - left);
            // The button sits flush above the cell bottom, less one pixel and the interspacing:
            // bottom 200, height 20 and interspacing 2 give y = 177.
            int y = moreButtonBounds.Bottom - moreButtonHeight - 1 - Painter.VerticalInterspacing;

            moreButton.Bounds = new Rectangle(x, y, width, moreButtonHeight);
            // Content is inset horizontally by the skin's more-button padding and vertically by
            // the appointment painter's top and bottom padding.
            moreButton.ContentBounds = new Rectangle(x + moreButtonPadding.Left, y + appointmentPainter.TopPadding, width - moreButtonPadding.Width, moreButtonHeight - (appointmentPainter.TopPadding + appointmentPainter.BottomPadding));
        }

        /// <summary>
        /// Colouring is allowed only when all of these hold: the view opts in, a control exists,
        /// the skin enables appointment colorization, storage exists, and at least one label uses
        /// the none-label colour.
        /// </summary>
        private bool CanColorizeUnlabeledAppointments() {
            SchedulerViewInfoBase vi = ViewInfo as SchedulerViewInfoBase;
            if (vi == null || !vi.ColorizeUnlabeledAppointments || vi.View.Control == null)
                return false;

            if (!SkinPainterHelper.GetSkinBooleanProperty(vi.View.Control.LookAndFeel, SchedulerSkins.OptUseAppointmentColorization))
                return false;

            ISchedulerStorage storage = vi.View.Control.DataStorage;
            if (storage == null)
                return false;

            if (storage.Appointments.Labels.FirstOrDefault(l => ((AppointmentLabel)l).ColorId == SchedulerColorId.NoneLabel) == null)
                return false;

            return true;
        }

        /// <summary>
        /// Picks the resource in this order: the cells' resource when there are no visible cells,
        /// no category, or the empty resource; then that same resource if it matches the
        /// appointment's ResourceId; then the category member with that id; then the first category
        /// member listed in ResourceIds; finally the cells' resource.
        /// </summary>
        private Resource GetActualResource(Appointment appointment, IVisuallyContinuousCellsInfo cellsInfos) {
            Resource actualResource = cellsInfos.Resource;
            var cells = cellsInfos?.VisibleCells;
            if (cells == null || cells.Count == 0)
                return actualResource;

            var category = cells[0].ResourceCategory;
            if (category == null || ReferenceEquals(actualResource, ResourceEmpty.Resource))
                return actualResource;

            if (actualResource.Id.Equals(appointment.ResourceId))
                return actualResource;

            var aptValue = category.GetResourceById(appointment.ResourceId);
            if (aptValue != null)
                return aptValue;

            aptValue = category.Resources.FirstOrDefault(r => appointment.ResourceIds.Contains(r.Id));
            return aptValue ?? actualResource;
        }
    }
}
