/*
 * Paints the time cells of scrollable cell views, with borders one line wide on every side, scaled
 * for DPI. The first DrawCells overload paints every cell in the collection. The second uses the
 * paint arguments to set ScrollOffset on the visible range and paints only that range. It then
 * fills the space below the last visible cell down to the clip's maximum bounds.
 * DrawCellsBackground fills runs of adjacent cells that share colors with one fill each. A bottom
 * border that does not end an hour can be drawn dashed using MinorLinePatter.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;

    public class TimeCellPainter : SchedulerViewCellPainter {
        /// <summary>
        /// Gates the run-merged background pass in the paint-args DrawCells, which runs only when
        /// this reads false.
        /// </summary>
        protected virtual bool AllowDrawCellBackground { get; set; } = false;

        public TimeCellPainter(bool isRightToLeft)
            : base(isRightToLeft) {
        }

        public virtual int AllDayAreaTopBorderSize { get { return 1;} }
        protected override bool SupportTopHighlightTodayBorder { get { return false; } }
        protected override bool SupportBottomHighlightTodayBorder { get { return false; } }

        /// <summary>
        /// A dash pattern for minor bottom lines; null keeps every bottom border a solid fill.
        /// </summary>
        public float[] MinorLinePatter { get; set; }  = null;

        public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) {
            return ScaleDPI.ScaleHLine(1);
        }
        public override int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) {
            return ScaleDPI.ScaleVLine(1);
        }
        public override int GetRightBorderWidth(BorderObjectViewInfo viewInfo) {
            return ScaleDPI.ScaleHLine(1);
        }
        public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) {
            return ScaleDPI.ScaleVLine(1);
        }
        public virtual void DrawCells(GraphicsCache cache, SchedulerViewCellBaseCollection cells, ISupportCustomDraw customDrawProvider) {
            int count = cells.Count;
            AllowDrawCellBackground = true;
            for(int i = 0; i < count; i++) {
                DrawCell(cache, (TimeCell)cells[i], customDrawProvider);
            }
        }
        public void DrawCells(GraphicsCache cache, SchedulerViewCellBaseCollection cells, DayViewColumnsPaintArgs e, ISupportCustomDraw customDrawProvider) {
            AllowDrawCellBackground = true;
            // A first index of -1 means nothing is visible, and a first index past the end means
            // there is nothing to draw; both return before any cell is touched.
            if(e.FirstVisibleIndex == -1 || e.FirstVisibleIndex >= cells.Count)
                return;
            // Each visible cell gets the current scroll offset so its ScrollBounds match the
            // scrolled position before painting.
            for(int i = e.FirstVisibleIndex; i <= e.LastVisibleIndex; i++)
                ((TimeCell)cells[i]).ScrollOffset = e.ScrollOffset;
            if(!AllowDrawCellBackground)
                DrawCellsBackground(cache, cells, e);
            DrawCellsForeground(cache, cells, e, customDrawProvider);
        }

        protected virtual void DrawCellsForeground(GraphicsCache cache, SchedulerViewCellBaseCollection cells, DayViewColumnsPaintArgs e, ISupportCustomDraw customDrawProvider) {
            for(int i = e.FirstVisibleIndex; i <= e.LastVisibleIndex; i++) {
                DrawCell(cache, (TimeCell)cells[i], customDrawProvider);
            }
            var lastCell = (TimeCell)cells[e.LastVisibleIndex];
            // If the last cell ends above the clip area, a strip of the same width is filled with
            // that cell's normal appearance. For example, a bottom of 480 and a clip bottom of 500
            // give a strip 20 pixels high.
            if(lastCell.Bounds.Bottom < cache.ClipInfo.MaximumBounds.Bottom)
                DrawBackground(cache, lastCell.Appearance, new Rectangle(lastCell.Bounds.X, lastCell.Bounds.Bottom, lastCell.Bounds.Width, cache.ClipInfo.MaximumBounds.Bottom - lastCell.Bounds.Bottom));
        }

        protected void DrawCellsBackground(GraphicsCache cache, SchedulerViewCellBaseCollection cells, DayViewColumnsPaintArgs e) {
            // The run starts with the first visible cell's appearance and scrolled rectangle.
            AppearanceObject app = GetBackgroundAppearance((TimeCell)cells[e.FirstVisibleIndex]);

            Rectangle rect = cells[e.FirstVisibleIndex].ScrollBounds;
            for(int i = e.FirstVisibleIndex + 1; i <= e.LastVisibleIndex; i++) {
                AppearanceObject newApp = GetBackgroundAppearance((TimeCell)cells[i]);
                // A color change closes the current run. For cells with colors A, A, B, the first
                // two become one fill, and B starts a new run that is filled after the loop.
                if(newApp.BackColor != app.BackColor || newApp.BackColor2 != app.BackColor2) {
                    app.FillRectangle(cache, rect);
                    app = newApp;
                    rect = cells[i].ScrollBounds;
                }
                else {
                    // Vertical runs grow downward by each cell's height. Horizontal runs grow in
                    // width, and X moves left when a cell lies left of the run, so either cell
                    // order stays covered.
                    if(e.Orientation == Orientation.Vertical)
                        rect.Height += cells[i].ScrollBounds.Height;
                    else {
                        if(cells[i].ScrollBounds.X < rect.X) rect.X = cells[i].ScrollBounds.X;
                        rect.Width += cells[i].ScrollBounds.Width;
                    }
                }
            }
            app.FillRectangle(cache, rect);
            // The last run is extended to the viewport's bottom so no unpainted gap is left below
            // the cells.
            if(rect.Bottom < e.ViewPort.Bottom)
                app.FillRectangle(cache, new Rectangle(rect.X, rect.Bottom, rect.Width, e.ViewPort.Bottom - rect.Bottom));
        }

        protected override AppearanceObject GetBackgroundAppearance(SchedulerViewCellBase cell) {
            // The selection appearance is used only for selected cells while selection is not
            // hidden.
            if(!cell.Selected || HideSelection)
                return cell.Appearance;
            return cell.SelectionAppearance;
        }

        protected override void DrawBottomBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
            TimeCell cell = (TimeCell)viewInfo;
            Rectangle borderBounds = cell.ScrollBottomBorderBounds;
            // A dashed line is drawn only for cells that do not end an hour and only when a
            // pattern is set; all other cells get a solid border fill.
            if(!cell.EndOfHour && MinorLinePatter != null) {
                // The pen width equals the border height, and the line runs through its middle: a
                // Top of 59 and a Height of 2 give a y of 60.
                Pen pen = cache.GetPen(cell.Appearance.GetBorderColor(), borderBounds.Height);
                pen.DashStyle = DashStyle.Custom;
                pen.DashPattern = MinorLinePatter;

                int lineY = borderBounds.Top + borderBounds.Height / 2;
                cache.DrawLine(pen, new Point(borderBounds.Left, lineY), new Point(borderBounds.Right, lineY));
                // Sets the cached pen back to a solid style after use so later drawing with it is
                // not dashed.
                pen.DashStyle = DashStyle.Solid;
            } else {
                Brush brush = cell.Appearance.GetBorderBrush(cache);
                cache.FillRectangle(brush, borderBounds);
            }
        }
    }
}
