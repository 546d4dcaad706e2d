/*
 * Paints day-view column parts from the active skin: the status line, the all-day area cells in
 * plain, selected, today and resource-colored variants, and the minor cell lines. The constructor
 * reads the skin once. It records whether a separate "today" all-day element exists and which
 * minor border style to use. Initialize then passes that style to the cell painter, so it has to
 * run after construction. PrepareCachedSkinElementInfo can store a color-specific element on a
 * cell, and DrawAllDayAreaCell uses it for unselected cells. When the skin has no time-line
 * element, DrawStatusLine falls back to the base painter.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System.Drawing;
    using System.Windows.Forms;

    using CYMENEX.XtraScheduler.Native;

    using CYMENEX.LookAndFeel;
    using CYMENEX.Skins;
    using CYMENEX.Utils.Drawing;

    public class DayViewColumnSkinPainter : DayViewColumnPainter {
        private UserLookAndFeel lookAndFeel;
        private bool hasTodayAllDayAreaState;
        /// <summary>
        /// Dash pattern of one unit drawn and two units skipped, used for minor cell lines when the
        /// skin's minor border style is 1.
        /// </summary>
        private static readonly float[] MinorCellPatterDotted = new float[] { 1, 2 };

        public DayViewColumnSkinPainter(bool isRightToLeft, UserLookAndFeel lookAndFeel)
            : base(isRightToLeft) {
            this.lookAndFeel = lookAndFeel;
            // Cached once: true only if the skin defines the all-day "today" element, which
            // DrawAllDayAreaCell requires before it highlights today.
            this.hasTodayAllDayAreaState = GetSkinElement(lookAndFeel, SchedulerSkins.SkinAllDayAreaToday) != null;
            this.CellMinorBorderStyle = SkinPainterHelper.GetSkinIntegerProperty(lookAndFeel, SchedulerSkins.CellMinorBorderStyle);
        }
        public override int AllDayAreaSeparatorVerticalMargin { get { return 0; } }
        public int CellMinorBorderStyle { get; }
        public override int StatusLineWidth {
            get {
                // The width is the minimum size of the skin's time-line element, measured without
                // a graphics object.
                SkinElementInfo skinElementInfo = GetSkinElementInfo(lookAndFeel, SchedulerSkins.SkinDefaultTimeLine);
                return ObjectPainter.CalcObjectMinBounds(null, SkinElementPainter.Default, skinElementInfo).Width;
            }
        }
        internal override bool HasTodayAllDayAreaState { get { return hasTodayAllDayAreaState; } }
        bool ShouldPaintAllDayAreaWithResourceColor {
            get {
                // Reads the skin's boolean option through SchedulerSkinManager, passing a lambda
                // that takes the value from the skin properties.
                return SchedulerSkinManager.GetOrLoadSkinValue(
                    lookAndFeel,
                    SchedulerSkins.OptPaintResourceHeaderWithResourceColor,
                    (skin => skin.Properties.GetBoolean(SchedulerSkins.OptPaintResourceHeaderWithResourceColor)));
            }
        }
        public override void Initialize() {
            base.Initialize();
            // Any style other than 1 sets the pattern to null, so minor lines get no dash pattern
            // from this painter.
            CellPainter.MinorLinePatter = (CellMinorBorderStyle == 1) ? DayViewColumnSkinPainter.MinorCellPatterDotted : null;
        }
        public override void DrawStatusLine(GraphicsCache cache, DayViewColumnsPaintArgs e) {
            // A zero-width status line draws nothing and skips the skin lookup.
            if (e.Column.StatusLineBounds.Width == 0)
                return;

            SkinElementInfo skinElementInfo = GetSkinElementInfo(lookAndFeel, SchedulerSkins.SkinDefaultTimeLine, e.Column.StatusLineBounds);
            // Only skins that provide the time-line element are drawn here; otherwise the base
            // painter draws the line.
            if (skinElementInfo.Element != null) {
                ObjectPainter.DrawObject(cache, SkinElementPainter.Default, skinElementInfo);
                return;
            }
            base.DrawStatusLine(cache, e);
        }

        protected internal override Brush GetStatusLineBorderBrush(GraphicsCache cache, DayViewColumn column) {
            // The status-line border uses the column color schema's dark cell border color.
            return cache.GetSolidBrush(column.ColorSchema.CellBorderDark);
        }

        protected internal override Brush GetStatusLineBrush(GraphicsCache cache, DayViewColumn column) {
            // The status-line fill uses the column color schema's cell color.
            return cache.GetSolidBrush(column.ColorSchema.Cell);
        }

        public override void DrawAllDayAreaCell(GraphicsCache cache, DayViewColumn column, AllDayAreaCell cell) {
            // Both conditions are needed: the cell has a header in the alternate state, and the
            // skin has a today element. A plain AllDayAreaCell or a null header gives false.
            bool isTodayHighlighted = (cell as AllDayAreaCellWithHeader)?.Header?.Alternate == true &&
                                      HasTodayAllDayAreaState;

            SkinElementInfo info;
            // Selection takes priority over the cached resource-colored element, so a selected
            // cell that has a tinted element cached is still drawn with the selected (or
            // today-selected) element.
            if (cell.Selected) {
                string skinName = isTodayHighlighted
                                ? SchedulerSkins.SkinAllDayAreaTodaySelected
                                : SchedulerSkins.SkinAllDayAreaSelected;
                info = GetSkinElementInfo(this.lookAndFeel, skinName, cell.Bounds);
            }
            else if (cell.CachedSkinElement != null) {
                info = GetSkinElementInfo(cell.CachedSkinElement, cell.Bounds);
            }
            else {
                string skinName = isTodayHighlighted
                                ? SchedulerSkins.SkinAllDayAreaToday
                                : SchedulerSkins.SkinAllDayArea;
                info = GetSkinElementInfo(this.lookAndFeel, skinName, cell.Bounds);
            }
            // The cell's border state is applied to whichever element info was chosen, before
            // drawing.
            SkinPainterHelper.UpdateBorderState(info, cell);
            ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
        }
        internal override void PrepareCachedSkinElementInfo(ColoredSkinElementCache skinElementCache, AllDayAreaCell cell, Color color) {
            // With the option off, the cell's CachedSkinElement is left unchanged.
            if (!ShouldPaintAllDayAreaWithResourceColor)
                return;
            // Gets the all-day area element for the given resource color from the shared cache and
            // stores it on the cell.
            cell.CachedSkinElement = skinElementCache.GetSkinElement(
                SchedulerSkins.SkinAllDayArea,
                color,
                this.lookAndFeel);
        }
    }
}
