/*
 * Paints a sparkline inside an editor after the base content. It first makes sure the view's
 * appearance provider matches the active skin, and for line views it sets the DPI scale. It then
 * updates the colors for cell selection, takes the cached painter for the view, gives it the
 * animated points and the client rectangle, and draws.
 */
using CYMENEX.Skins;
using CYMENEX.Sparkline;
using CYMENEX.Sparkline.Core;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Native;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Drawing
{

    public class SparklineEditPainter : BaseEditPainter
    {
        /// <summary>
        /// Each painter instance has its own cache; GetPainter and DrawContent both look it up by
        /// the sparkline item's view.
        /// </summary>
        public readonly SparklinePaintersCache PaintersCache = new SparklinePaintersCache();

        /// <summary>
        /// gets a renderer for drawing a sparkline item
        /// </summary>
        public BaseSparklinePainter GetPainter(SparklineEditViewInfo vi) => PaintersCache.GetPainter(vi.SparklineItem.View);

        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            base.DrawContent(info);
            if (info.ViewInfo is SparklineEditViewInfo vi)
            {
                var lookAndFeel = vi.LookAndFeel.ActiveLookAndFeel;
                var view = vi.SparklineItem.View;
                var palette = SparklineAppearanceHelper.GetSparklineAppearanceProvider(view) as SparklineEditAppearanceProvider;
                // The provider is rebuilt when it is missing, of another type, or made for a
                // different skin, so a skin change shows on the next paint.
                if (palette == null || palette.SkinName != lookAndFeel.SkinName)
                {
                    palette = new SparklineEditAppearanceProvider(lookAndFeel);
                    SparklineAppearanceHelper.SetSparklineAppearanceProvider(view, palette);
                }
                if (view is LineSparklineView lineSparklineView)
                {
                    // Uses the graphics cache's scale factor when there is a cache; without one,
                    // it falls back to the skin's DPI scale factor.
                    lineSparklineView.ScaleFactor = info.Cache?.ScaleFactor ?? CommonSkins.GetSkin(lookAndFeel).DpiScaleFactor;
                }
                palette.UpdateColor(vi.IsCellSelected);
                var viewInfo = info.ViewInfo;
                var painter = PaintersCache.GetPainter(vi.SparklineItem.View);
                // The points come from the view info's animation state and are assigned before
                // Initialize and Draw run.
                painter.MappedPoints = vi.GetAnimatedPoints();
                painter.Initialize(vi, vi.SparklineItem, viewInfo.ClientRect);
                painter.Draw(info.Graphics, info.Cache);
            }
        }
    }
}
