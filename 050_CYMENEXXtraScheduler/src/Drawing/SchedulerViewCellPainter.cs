/*
 * Paints scheduler view cells. DrawCell wraps the default painting, the background step and the
 * border step in delegates and passes them to the cell's custom-draw event; the default painting
 * runs only when that call returns false. The default painting has three steps. For a cell with
 * translucent colors, it first fills the bounds with the provider's background color. It then
 * fills the background using the appearance that the subclass picks, and finally draws the
 * borders. Each border side is filled as a rectangle with the appearance's border brush, at the
 * cell's scroll-adjusted border bounds for that side.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Native;

    public abstract class SchedulerViewCellPainter : BorderObjectPainter {
        bool hideSelection = false;
        protected SchedulerViewCellPainter(bool isRightToLeft) : base(isRightToLeft) { }
        /// <summary>
        /// Read by subclasses when they pick a background appearance; when true, selected cells are
        /// painted with their normal appearance.
        /// </summary>
        public bool HideSelection { get { return hideSelection; } set { hideSelection = value; } }
        public virtual void DrawCell(GraphicsCache cache, SchedulerViewCellBase cell, ISupportCustomDraw customDrawProvider) {
            DefaultDrawDelegate paint = delegate {
                DrawCellCore(cache, cell, customDrawProvider);
            };

            System.Windows.Forms.MethodInvoker background = delegate {
                DrawBackground(cache, cell);
            };

            System.Windows.Forms.MethodInvoker border = delegate {
                DrawBorders(cache, cell);
            };

            // A true result means the custom-draw handler has painted the cell itself, possibly by
            // calling the three delegates, so the default painting is skipped.
            if(cell.RaiseCustomDrawCellEvent(cache, customDrawProvider, paint, background, border)) return;

            paint();
        }
        protected override void DrawLeftBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
            SchedulerViewCellBase cell = (SchedulerViewCellBase)viewInfo;
            Brush brush = cell.Appearance.GetBorderBrush(cache);
            cache.FillRectangle(brush, cell.ScrollLeftBorderBounds);
        }
        protected override void DrawTopBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
            SchedulerViewCellBase cell = (SchedulerViewCellBase)viewInfo;
            Brush brush = cell.Appearance.GetBorderBrush(cache);
            cache.FillRectangle(brush, cell.ScrollTopBorderBounds);
        }
        protected override void DrawRightBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
            SchedulerViewCellBase cell = (SchedulerViewCellBase)viewInfo;
            Brush brush = cell.Appearance.GetBorderBrush(cache);
            cache.FillRectangle(brush, cell.ScrollRightBorderBounds);
        }
        protected override void DrawBottomBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
            SchedulerViewCellBase cell = (SchedulerViewCellBase)viewInfo;
            Brush brush = cell.Appearance.GetBorderBrush(cache);
            cache.FillRectangle(brush, cell.ScrollBottomBorderBounds);
        }
        protected void DrawBackgroundForTransparentCell(GraphicsCache cache, Rectangle bounds, ISupportCustomDraw supportCustomDraw) {
            cache.FillRectangle(supportCustomDraw.BackgroundColor, bounds);
        }
        /// <summary>
        /// The second color is tested only when it is set. Color.Empty has alpha 0, so without that
        /// check an unused gradient color would count as transparent and trigger the backdrop fill.
        /// </summary>
        protected bool IsBackTransparent(AppearanceObject cellAppearance) {
            Color backColor2 = cellAppearance.GetBackColor2();
            return IsColorTransparent(cellAppearance.GetBackColor()) || (backColor2 != Color.Empty && IsColorTransparent(backColor2));
        }


        protected virtual void DrawCellCore(GraphicsCache cache, SchedulerViewCellBase cell, ISupportCustomDraw customDrawProvider) {
            // The backdrop must go down before the appearance fill so that a translucent back
            // color blends over the provider's color instead of whatever was drawn before.
            if(IsBackTransparent(cell.Appearance))
                DrawBackgroundForTransparentCell(cache, cell.Bounds, customDrawProvider);
            DrawBackground(cache, cell);
            DrawBorders(cache, cell);
        }
        protected virtual void DrawBackground(GraphicsCache cache, SchedulerViewCellBase cell) {
            AppearanceObject backColorAppearance = GetBackgroundAppearance(cell);
            DrawBackground(cache, backColorAppearance, cell.Bounds);
        }
        protected void DrawBackground(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds) {
            appearance.FillRectangle(cache, bounds);
        }
        protected abstract AppearanceObject GetBackgroundAppearance(SchedulerViewCellBase cell);
        /// <summary>
        /// Any alpha below 255 counts as transparent: an alpha of 128 is transparent, and only a
        /// fully opaque 255 is not.
        /// </summary>
        bool IsColorTransparent(Color color) {
            return color.A < 255;
        }
    }
}
