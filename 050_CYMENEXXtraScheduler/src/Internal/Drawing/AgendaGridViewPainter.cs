/*
 * Paints the scheduler's agenda grid. Each row is drawn through one delegate that runs the base
 * grid row drawing and then adds a status line and a label circle, as the active view's agenda
 * display options allow. For SchedulerGridDataRowInfo rows, the appointment view info first gets
 * its outer and inner bounds. The scheduler control then raises its background and appointment
 * custom-draw events, and a handled appointment event suppresses the default delegate. Both raise
 * methods attach the graphics cache to the view info only while the event runs. After the whole
 * grid is drawn, the agenda view painter draws its adorner over the grid control.
 */
namespace CYMENEX.XtraScheduler.Internal.Drawing {
    using System.Drawing;
    using CYMENEX.Skins;
    using Utils.Drawing;
    using XtraGrid.Views.Base;
    using XtraGrid.Views.Grid;
    using XtraGrid.Views.Grid.Drawing;
    using XtraGrid.Views.Grid.ViewInfo;
    using Native;
    using CYMENEX.XtraScheduler;
    using CYMENEX.XtraScheduler.Drawing;
    public class AgendaGridViewPainter : GridPainter {
        internal const int LabelCircleDiameter = 12;
        internal const int LabelCircleHorizontalIndent = 12;

        SchedulerGridView SchedulerView { get { return (SchedulerGridView)View; } }
        SchedulerControl SchedulerControl { get { return SchedulerView.Scheduler; } }

        /// <summary>
        /// A new converter is built on every access from the control's current right-to-left flag.
        /// </summary>
        SchedulerCoordConverter CoordConverter { get { return SchedulerCoordConverter.CreateCoordConverter(SchedulerControl.IsRightToLeft); } }

        public AgendaGridViewPainter(SchedulerGridView view)
            : base(view) {
        }

        protected override void DrawRow(GridViewDrawArgs e, GridRowInfo ri) {
            SchedulerGridDataRowInfo srgr = ri as SchedulerGridDataRowInfo;
            // The same delegate goes into the custom-draw event args, so a handler can run default
            // painting itself. It is also called directly below when no handler takes over the
            // drawing.
            DefaultDrawDelegate drawDelegate = (() => {
                base.DrawRow(e, ri);
                if (SchedulerControl.ActiveView.AppointmentDisplayOptions is AgendaViewAppointmentDisplayOptions options) {
                    if (options.StatusDisplayType != AppointmentStatusDisplayType.Never)
                        DrawStatusLine(ri, e.Cache);
                    if (options.ShowLabel)
                        DrawLabelCircle(ri, e.Cache);
                }
            });
            // True means the default delegate runs at the end. Rows that are not
            // SchedulerGridDataRowInfo keep it true, so they always get default drawing.
            bool customDrawn = true;
            if (srgr != null) {
                // The appointment covers both the row and its preview area.
                Rectangle bounds = RectUtils.UnionNonEmpty(srgr.Bounds, srgr.PreviewBounds);
                srgr.AppointmentViewInfo.Bounds = bounds;
                Rectangle appointmentMainBounds = RectUtils.CutFromLeft(bounds, SchedulerView.StatusLinePadding.Size.Width);
                System.Windows.Forms.Padding padding = SchedulerView.UserCellPadding;
                // Shrinks the area by the user cell padding: main bounds (10,0,190,40) with
                // padding left 4, top 2, right 4, bottom 2 become (14,2,182,36).
                appointmentMainBounds = new Rectangle(appointmentMainBounds.X + padding.Left, appointmentMainBounds.Y + padding.Top, appointmentMainBounds.Width - padding.Size.Width, appointmentMainBounds.Height - padding.Size.Height);
                srgr.AppointmentViewInfo.InnerBounds = appointmentMainBounds;
                // The return value is ignored. A handled background event only marks the view info
                // and does not stop default row drawing.
                RaiseCustomDrawAppointmentBackground(e.Cache, srgr.AppointmentViewInfo, bounds, drawDelegate, ri);
                customDrawn = !RaiseCustomDrawAppointment(e.Cache, srgr.AppointmentViewInfo, drawDelegate);
            }
            if (customDrawn)
                drawDelegate();
        }

        /// <summary>
        /// Returns the handler's Handled flag. A field value provider is passed only when the view
        /// info's HTML element has a client. The cache is cleared in finally even if a handler
        /// throws.
        /// </summary>
        protected internal virtual bool RaiseCustomDrawAppointment(GraphicsCache cache, CYMENEX.XtraScheduler.Drawing.AppointmentViewInfo viewInfo, DefaultDrawDelegate defaultDrawDelegate) {
            viewInfo.Cache = cache;
            try {
                FieldValueProvider fieldValueProvider = null;
                if (viewInfo?.HtmlElement?.Client != null) {
                    fieldValueProvider = new FieldValueProvider(viewInfo.HtmlElement.Client, viewInfo.HtmlElement);
                }
                CustomDrawObjectEventArgs e = new CustomDrawObjectEventArgs(viewInfo, viewInfo.Bounds, defaultDrawDelegate, fieldValueProvider, viewInfo.Appearance, SchedulerControl?.LookAndFeel, SchedulerControl?.HtmlImages);
                SchedulerControl.RaiseCustomDrawAppointment(e);
                return e.Handled;
            } finally {
                viewInfo.Cache = null;
            }
        }

        /// <summary>
        /// Unlike the appointment event, this one gets the explicit bounds, and no field value
        /// provider or appearance. Handling it sets BackgroundCustomized on the view info.
        /// </summary>
        bool RaiseCustomDrawAppointmentBackground(GraphicsCache cache, AgendaAppointmentViewInfo viewInfo, Rectangle bounds, DefaultDrawDelegate defaultDrawDelegate, GridRowInfo rowInfo) {
            viewInfo.Cache = cache;
            try {
                CustomDrawObjectEventArgs e = new CustomDrawObjectEventArgs(viewInfo, bounds, defaultDrawDelegate, null, null, SchedulerControl?.LookAndFeel, SchedulerControl?.HtmlImages);
                SchedulerControl.RaiseCustomDrawAppointmentBackground(e);
                if (e.Handled)
                    viewInfo.BackgroundCustomized = true;
                return e.Handled;
            } finally {
                viewInfo.Cache = null;
            }
        }
        /// <summary>
        /// Places the label circle to the left of the Subject cell's text, centred on one line of
        /// text. Nothing is drawn if the label is missing, has the none color, or the row has no
        /// Subject cell.
        /// </summary>
        void DrawLabelCircle(GridRowInfo ri, GraphicsCache cache) {
            SchedulerGridView schedulerView = View as SchedulerGridView;
            GridDataRowInfo srgr = ri as GridDataRowInfo;
            if (schedulerView == null || srgr == null)
                return;
            var appointmentViewInfo = View.GetRow(ri.RowHandle) as AgendaAppointmentViewInfo;
            GridCellInfo subjectCell = srgr.Cells.Find(c => c.Column.FieldName == "Subject");
            var scheduler = schedulerView.Scheduler;
            AppointmentLabel label = scheduler.GetLabel(appointmentViewInfo.Appointment.LabelKey);
            if (label == null || label.ColorId == SchedulerColorId.NoneLabel || subjectCell == null)
                return;

            var viewInfo = scheduler.ActiveView.ViewInfo;
            SkinElement skinElement;
            // The colored skin element cache is read under the global scheduler skin lock.
            lock (SchedulerSkinManager.GlobalLock) {
                skinElement = viewInfo.ColoredSkinElementCache.GetAppointmentSkinElement(SchedulerSkins.SkinLabelCircle, appointmentViewInfo.LabelColor, SchedulerView.Scheduler.LookAndFeel);
            }
            SchedulerCoordConverter coordConverter = CoordConverter;
            Rectangle cellValueRect = subjectCell.CellValueRect;
            // The height of a short sample string is used as the height of one text line.
            int textHeight = ri.Appearance.CalcTextSizeInt(cache, "sW", 0).Height;
            SkinImage image = skinElement.Image;
            // The skin image's own size is used only when the image does not stretch. Otherwise
            // the size is 12 by 12.
            Size imageSize = (image != null && image.Stretch == SkinImageStretch.None) ? image.GetImageBounds(0).Size : new Size(LabelCircleDiameter, LabelCircleDiameter);
            // Example: value rect X=100, Y=20, text height 16 and size 12 give X = 100-12-6 = 82
            // and Y = 20+(16-12)/2 = 22.
            Point labelLocation = new Point(cellValueRect.X - LabelCircleHorizontalIndent - imageSize.Width / 2, cellValueRect.Y + (textHeight - imageSize.Height) / 2);
            // The left-to-right rectangle is mapped relative to the cell value rect through the
            // converter built from the right-to-left flag.
            Rectangle resultBounds = coordConverter.Transform(cellValueRect, new Rectangle(labelLocation, imageSize));
            ObjectPainter.DrawObject(cache, SkinElementPainter.Default, new SkinElementInfo(skinElement, resultBounds));
        }

        /// <summary>
        /// Draws a strip StatusLineWidth wide inside the status line padding. Its height spans the
        /// row and preview minus the top and bottom padding: a row of 30, a preview of 20 and
        /// padding 2/2 give 46.
        /// </summary>
        void DrawStatusLine(GridRowInfo ri, GraphicsCache cache) {
            GridDataRowInfo srgr = ri as GridDataRowInfo;
            SchedulerGridView schedulerView = View as SchedulerGridView;
            if (srgr == null || schedulerView == null)
                return;
            var appointmentViewInfo = View.GetRow(ri.RowHandle) as AgendaAppointmentViewInfo;
            Rectangle bounds = srgr.Bounds;
            Point p = new Point(bounds.X + schedulerView.StatusLinePadding.Left, bounds.Y + schedulerView.StatusLinePadding.Top);
            Size s = new Size(schedulerView.StatusLineWidth, srgr.Bounds.Height + srgr.PreviewBounds.Height - schedulerView.StatusLinePadding.Bottom - schedulerView.StatusLinePadding.Top);

            System.Drawing.Brush brush = appointmentViewInfo.Status.GetBrush();
            // When the status supplies no brush, no line is drawn.
            if (brush != null)
                cache.FillRectangle(brush, CoordConverter.Transform(bounds, new Rectangle(p, s)));

        }
        public override void Draw(ViewDrawArgs ee) {
            // The right-to-left state is pushed into the paint appearance before the base drawing
            // uses it.
            ee.ViewInfo.PaintAppearance.UpdateRightToLeft(this.SchedulerView.Scheduler.IsRightToLeft);
            base.Draw(ee);
            if (SchedulerView == null)
                return;
            var viewInfo = SchedulerView.Scheduler.AgendaView.ViewInfo;
            (SchedulerView.Scheduler.AgendaView.ViewInfo.Painter as CYMENEX.XtraScheduler.Drawing.Internal.AgendaViewPainter).DrawAsAdorner(View.GridControl, ee, viewInfo);
        }
    }


    /// <summary>
    /// Its only change to the grid's element painting is to create a SchedulerGridGroupRowPainter
    /// for group rows.
    /// </summary>
    public class SchedulerGridElementsPainter : GridElementsPainter {
        public SchedulerGridElementsPainter(BaseView view)
            : base(view) {
        }
        protected override CYMENEX.XtraGrid.Drawing.GridGroupRowPainter CreateGroupRowPainter() {
            return new SchedulerGridGroupRowPainter(this);
        }
    }
}
