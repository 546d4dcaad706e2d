/*
 * Paints progress bar editors. ProgressBarPainter runs the control-level pass: it decides whether
 * the background goes before the border, fills strips around the progress area, hands the bar
 * itself to the view info's ProgressPainter, and draws the title text in clipped pieces so that
 * text over the filled part uses a second fore color. SkinProgressBarObjectPainter draws chunks
 * and flow indicators from skin elements, and prefers the focused variants when
 * UseForeColorIfNecessary is set. Several methods point the shared ProgressInfo at the current
 * cache and bounds, then restore both in finally.
 */
using System.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Menu;
using CYMENEX.Skins;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Drawing {
    using CYMENEX.XtraEditors.Registrator;
    public class ProgressBarPainter : BaseEditPainter {
        /// <summary>
        /// A false result makes DrawBorder paint the progress background itself, before the border.
        /// </summary>
        protected override bool IsDrawBorderLast(ControlGraphicsInfoArgs info) {
            ProgressBarBaseViewInfo vi = info.ViewInfo as ProgressBarBaseViewInfo;
            if(vi.BorderPainter is WindowsXPProgressBarBorderPainter) return false;
            if(vi.ProgressPainter is SkinProgressBarObjectPainter) return false;
            return true;
        }

        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            ProgressBarBaseViewInfo vi = info.ViewInfo as ProgressBarBaseViewInfo;
            ProgressBarViewInfo simpleInfo = vi as ProgressBarViewInfo;
            if(simpleInfo != null) {
                // If the bar lies wholly outside the area being repainted, any running
                // value-change animation is stopped.
                if(!info.Graphics.ClipBounds.IntersectsWith(simpleInfo.Bounds)) {
                    simpleInfo.StopValueChangeAnimation();
                }
            }
            // Strips are left over only when the progress area is smaller than the content
            // rectangle.
            if(vi.ProgressBounds != vi.ContentRect)
                DrawProgressBarBackground(info);
            // This is copied before painting so that the skin painter can choose focused elements
            // and colors.
            vi.ProgressInfo.UseForeColorIfNecessary = vi.UseForeColorIfNecessary;
            DrawSkinInplaceBackground(info);
            // In a focused grid with this cell selected, the bar takes the cell's paint
            // appearance.
            if(vi.InplaceType == InplaceType.Grid && vi.IsCellSelected && vi.IsGridFocused)
                (vi.ProgressInfo as StyleObjectInfoArgs).SetAppearance(vi.PaintAppearance);
            ObjectPainter.DrawObject(info.Cache, vi.ProgressPainter, vi.ProgressInfo);
            if(vi.Item.ShowTitle)
                if(vi.DisplayText.Length > 0)
                    DrawString(info, vi.ProgressInfo.TextOrientation);
            // Records the percent that was just drawn on the view info.
            if(simpleInfo != null) simpleInfo.LastDrawPercents = simpleInfo.ProgressInfo.Percent;
        }
        /// <summary>
        /// Fills the band from the top of ContentRect to the top of ProgressBounds, then the band
        /// from the bottom of ProgressBounds to the bottom of ContentRect. For example, with
        /// ContentRect at Y=0, height 20, and ProgressBounds at Y=5, height 10, the bands are 0..5
        /// and 15..20.
        /// </summary>
        private void DrawProgressBarBackground(ControlGraphicsInfoArgs info) {
            ProgressBarBaseViewInfo vi = info.ViewInfo as ProgressBarBaseViewInfo;
            if(!vi.FillBackground) return;
            Rectangle bounds = vi.ContentRect;
            bounds.Height = vi.ProgressBounds.Y - vi.ContentRect.Y;
            vi.PaintAppearance.FillRectangle(info.Cache, bounds);
            bounds.Y = vi.ProgressBounds.Bottom;
            bounds.Height = vi.ContentRect.Bottom - bounds.Y;
            vi.PaintAppearance.FillRectangle(info.Cache, bounds);
        }
        /// <summary>
        /// Auto gives 270 only for vertical bars, Right gives 270, Left gives 90, and every other
        /// case gives 0 (no rotation).
        /// </summary>
        private int GetAngleByProgressBarObjectInfoArgs(ProgressBarObjectInfoArgs info) {
            switch(info.TextOrientation) {
                case TextOrientation.Auto:
                    if(info.IsVertical) return 270;
                    break;
                case TextOrientation.Right:
                    return 270;
                case TextOrientation.Left:
                    return 90;
            }
            return 0;
        }

        /// <summary>
        /// With a zero-height progress area the text is drawn once. Otherwise it is drawn clipped
        /// to each empty region with the fore brush and to the filled region with the Fore2 brush,
        /// so the text changes color where the bar covers it.
        /// </summary>
        protected virtual void DrawString(ControlGraphicsInfoArgs info, TextOrientation orientation) {
            ProgressBarBaseViewInfo vi = info.ViewInfo as ProgressBarBaseViewInfo;
            int rotateAngle = GetAngleByProgressBarObjectInfoArgs(vi.ProgressInfo);
            Brush foreBrush = vi.ProgressAppearance.GetForeBrush(info.Cache);
            Brush fore2Brush = vi.ProgressAppearance.GetFore2Brush(info.Cache);
            
            RectangleF fClipBounds = info.Cache.ClipInfo.Graphics.ClipBounds;
            // The casts truncate the fractional clip bounds to whole pixels.
            Rectangle newClipBounds = new Rectangle((int)fClipBounds.X, (int)fClipBounds.Y, (int)fClipBounds.Width, (int)fClipBounds.Height);
            GraphicsClipState clipState = info.Cache.ClipInfo.SaveAndSetClip(newClipBounds);
            try {
                if(vi.ProgressInfo.ProgressBounds.Height == 0) {
                    info.Cache.DrawVString(vi.DisplayText, vi.PaintAppearance.Font, foreBrush, vi.ContentRect, vi.StrFormat, rotateAngle);
                    return;
                }
                Rectangle clipRect = newClipBounds;
                clipRect.Intersect(vi.ProgressInfo.ProgressBounds);
                // Progress and empty regions are recalculated here so that the clips below match
                // the current value.
                vi.ProgressPainter.CalcProgressBounds(vi.ProgressInfo);
                vi.ProgressPainter.CalcEmptyBounds(vi.ProgressInfo);
                vi.ProgressPainter.CalcEmptyBounds2(vi.ProgressInfo);
                // Each piece is drawn only if its region has width and SetClip reports success.
                if(vi.ProgressInfo.EmptyBounds.Width > 0 && info.Cache.ClipInfo.SetClip(vi.ProgressInfo.EmptyBounds)) {
                    info.Cache.DrawVString(vi.DisplayText, vi.PaintAppearance.Font, foreBrush, vi.ContentRect, vi.StrFormat, rotateAngle);
                }
                if(vi.ProgressInfo.EmptyBounds2.Width > 0 && info.Cache.ClipInfo.SetClip(vi.ProgressInfo.EmptyBounds2)) {
                    info.Cache.DrawVString(vi.DisplayText, vi.PaintAppearance.Font, foreBrush, vi.ContentRect, vi.StrFormat, rotateAngle);
                }
                if(vi.ProgressInfo.ProgressBounds.Width > 0 && info.Cache.ClipInfo.SetClip(vi.ProgressInfo.ProgressBounds)) {
                    info.Cache.DrawVString(vi.DisplayText, vi.PaintAppearance.Font, fore2Brush, vi.ContentRect, vi.StrFormat, rotateAngle);
                }
            }
            finally {
                // Restores the saved clip on every path, including the early return.
                info.Cache.ClipInfo.RestoreClipRelease(clipState);
            }
        }

        /// <summary>
        /// When the background is not filled, only the error icon is drawn, over a background
        /// painted by the owner edit; without icon bounds nothing is drawn.
        /// </summary>
        protected override void DrawAdornments(ControlGraphicsInfoArgs info) {
            ProgressBarBaseViewInfo vi = info.ViewInfo as ProgressBarBaseViewInfo;
            if (vi.FillBackground) {
                base.DrawAdornments(info);
            } else {
                if(vi.ErrorIconBounds.IsEmpty) return;
                if(vi.OwnerEdit != null) vi.OwnerEdit.PaintErrorIconBackground(info.Graphics, vi.ErrorIconBounds);
                DrawErrorIcon(info);
            }
        }
        /// <summary>
        /// ProgressInfo is pointed at the whole control bounds for this call, and its own bounds
        /// are restored afterwards. The cache is cleared so that ProgressInfo keeps no reference to
        /// it.
        /// </summary>
        protected virtual void DrawBackground(ControlGraphicsInfoArgs info) {
            ProgressBarBaseViewInfo vi = info.ViewInfo as ProgressBarBaseViewInfo;
            Rectangle oldProsBounds = vi.ProgressInfo.Bounds;
            try {
                vi.ProgressInfo.Cache = info.Cache;
                vi.ProgressInfo.Bounds = info.Bounds;
                vi.ProgressPainter.DrawBackground(vi.ProgressInfo);
            }
            finally {
                vi.ProgressInfo.Cache = null;
                vi.ProgressInfo.Bounds = oldProsBounds;
            }
        }

        protected override void DrawBorder(ControlGraphicsInfoArgs info) {
            ProgressBarBaseViewInfo vi = info.ViewInfo as ProgressBarBaseViewInfo;
            Rectangle oldProsBounds = vi.ProgressInfo.Bounds;
            // When the border is not drawn last, the background must go down here, before the
            // border covers its edge.
            if (!IsDrawBorderLast(info)) DrawBackground(info);
            // The XP border painter draws through ProgressInfo, so it gets the same temporary
            // cache and bounds as DrawBackground.
            if (vi.BorderPainter is WindowsXPProgressBarBorderPainter) {
                try {
                    vi.ProgressInfo.Cache = info.Cache;
                    vi.ProgressInfo.Bounds = info.Bounds;
                    vi.BorderPainter.DrawObject(vi.ProgressInfo);
                }
                finally {
                    vi.ProgressInfo.Cache = null;
                    vi.ProgressInfo.Bounds = oldProsBounds;
                }

            }
            else base.DrawBorder(info);
        }
    }

    public class SkinProgressBarObjectPainter : ProgressBarObjectPainter {
        public SkinProgressBarObjectPainter(ISkinProvider provider)
            : base() {
            this.provider = provider;
        }

        /// <summary>
        /// Skin source for every element lookup in this painter and its subclasses.
        /// </summary>
        private ISkinProvider provider;

        /// <summary>
        /// Without a chunk image, the base size is used. A stretched image returns 0, giving one
        /// continuous bar. Otherwise the result is the width (horizontal) or height (vertical) of
        /// image frame 0.
        /// </summary>
        protected override int GetChunkSize(ProgressBarObjectInfoArgs e) {
            SkinElement el = EditorsSkins.GetSkin(provider)[e.IsVertical ? EditorsSkins.SkinProgressChunkVert : EditorsSkins.SkinProgressChunk];
            if (el.Image == null || el.Image.Image == null) return base.GetChunkSize(e);
            if (el.Image.Stretch == SkinImageStretch.Stretch) return 0;
            Rectangle bounds = el.Image.GetImageBounds(0);
            if (!e.IsVertical) return bounds.Width;
            return bounds.Height;
        }

        protected override void DrawBroken(ProgressBarObjectInfoArgs e, Rectangle pb) {
            DrawSkinnedBar(e, pb);
        }

        protected override void DrawSolid(ProgressBarObjectInfoArgs e, Rectangle pb) {
            DrawSkinnedBar(e, pb);
        }

        /// <summary>
        /// The focused chunk is tried first. If it is missing, the normal chunk is used, tinted
        /// with the appearance fore color when the skin sets OptUseForeColorInFocusedRow.
        /// </summary>
        protected virtual void DrawSkinnedBar(ProgressBarObjectInfoArgs e, Rectangle progressBarRect) {
            e.ProgressBounds = progressBarRect;
            bool handleFocusedState = e.UseForeColorIfNecessary;
            SkinElementInfo info = null;
            if(handleFocusedState) {
                SkinElement el = EditorsSkins.GetSkin(provider)[e.IsVertical ? EditorsSkins.SkinFocusedProgressChunkVert : EditorsSkins.SkinFocusedProgressChunk];
                if(el != null) info = new SkinElementInfo(el, e.Bounds);
            }
            if(info == null) {
                SkinElement el = EditorsSkins.GetSkin(provider)[e.IsVertical ? EditorsSkins.SkinProgressChunkVert : EditorsSkins.SkinProgressChunk];
                info = new SkinElementInfo(el, e.Bounds);
                if(handleFocusedState && el != null && el.Properties.GetBoolean(EditorsSkins.OptUseForeColorInFocusedRow, false))
                    info.ColorMatrix = ImageColorizer.GetColorMatrix(e.Appearance.ForeColor, 255);
            }
            info.BackAppearance = e.BackAppearance;
            // The element spans the full bounds but is clipped to the bar rectangle. For example,
            // with a 40 px bar in 100 px bounds, only the left 40 px of the element show.
            info.Bounds = e.Bounds;
            GraphicsClipState state = e.Cache.SaveAndSetClip(progressBarRect, false);
            ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
            e.Cache.RestoreClipRelease(state);            
        }

        /// <summary>
        /// Nothing is painted unless FillBackground is set.
        /// </summary>
        public override void DrawBackground(ProgressBarObjectInfoArgs ee) {
            if(ee.FillBackground)
                ee.BackAppearance.DrawBackground(ee.Cache, ee.Bounds);
        }

        public override void DrawObject(ObjectInfoArgs e) {
            ProgressBarObjectInfoArgs info = e as ProgressBarObjectInfoArgs;
            DrawBar(info);
        }

        /// <summary>
        /// Broken mode is turned off; DrawBroken still routes to the skinned bar.
        /// </summary>
        protected override bool AllowBroken { get { return false; } }

        /// <summary>
        /// Reads the chunk element's minimum size inside a forced DPI change scope for the cache's
        /// scale factor.
        /// </summary>
        public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
            ProgressBarObjectInfoArgs info = e as ProgressBarObjectInfoArgs;
            SkinElement el = EditorsSkins.GetSkin(provider)[info.IsVertical ? EditorsSkins.SkinProgressChunkVert : EditorsSkins.SkinProgressChunk];
            using(SafeForcedSkinElementDpiChange dpiChange = SafeForcedSkinElementDpiChange.Create(el, ((GraphicsInfoArgs)info).Cache?.ScaleFactor, false)) {
                return new Rectangle(Point.Empty, el.Size.MinSize);
            }
        }

        /// <summary>
        /// The focused flow indicator is preferred, then the normal one; if neither exists, nothing
        /// is drawn.
        /// </summary>
        protected override void DrawAnimation(ProgressBarObjectInfoArgs e, Rectangle pb) {
            SkinElement el = null;
            if(e.UseForeColorIfNecessary) el = EditorsSkins.GetSkin(provider)[e.IsVertical ? EditorsSkins.SkinFocusedProgressFlowIndicatorVert : EditorsSkins.SkinFocusedProgressFlowIndicator];
            if(el == null)
                el = EditorsSkins.GetSkin(provider)[e.IsVertical ? EditorsSkins.SkinProgressFlowIndicatorVert : EditorsSkins.SkinProgressFlowIndicator];
            if(el == null) return;
            Rectangle calculatedFlowBounds = CalcAnimation(e, pb);
            SkinElementInfo info = new SkinElementInfo(el, calculatedFlowBounds);
            info.BackAppearance = e.BackAppearance;
            info.Bounds = calculatedFlowBounds;
            ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
        }
        /// <summary>
        /// The flow indicator length is the minimum height of its skin element for vertical bars
        /// and its minimum width otherwise.
        /// </summary>
        protected override int CalcFlowIndicatorLength(ProgressBarObjectInfoArgs e, Rectangle pb) {
            SkinElementInfo info = new SkinElementInfo(EditorsSkins.GetSkin(provider)[e.IsVertical ? EditorsSkins.SkinProgressFlowIndicatorVert : EditorsSkins.SkinProgressFlowIndicator], Rectangle.Empty);
            using(SafeForcedSkinElementDpiChange dpiAwareHelper = SafeForcedSkinElementDpiChange.Create(info.Element, ((GraphicsInfoArgs)e).Cache?.ScaleFactor, false)) {
                if(e.IsVertical) return info.Element.Size.MinSize.Height;
                else return info.Element.Size.MinSize.Width;
            }
        }
    }
    public class SkinMarqueeProgressBarObjectPainter : SkinProgressBarObjectPainter {
        public SkinMarqueeProgressBarObjectPainter(ISkinProvider provider)
            : base(provider) {
        }
        /// <summary>
        /// Args that are not marquee args give an empty rectangle.
        /// </summary>
        public override Rectangle CalcProgressBounds(ProgressBarObjectInfoArgs e) {
            MarqueeProgressBarObjectInfoArgs mpe = e as MarqueeProgressBarObjectInfoArgs;
            if(mpe == null) return Rectangle.Empty;
            return CalcMarqueProgressBounds(mpe);
        }
    }

    public class SkinProgressBorderPainter : SkinBorderPainter {
        bool horz;
        /// <summary>
        /// Each call creates a new painter; horz selects the horizontal or vertical skin border
        /// element.
        /// </summary>
        public static SkinProgressBorderPainter GetHorz(ISkinProvider provider) { return new SkinProgressBorderPainter(provider, true); }
        public static SkinProgressBorderPainter GetVert(ISkinProvider provider) { return new SkinProgressBorderPainter(provider, false); }

        public SkinProgressBorderPainter(ISkinProvider provider, bool horz)
            : base(provider) {
            this.horz = horz;
        }

        protected bool IsHorz { get { return horz; } }

        protected override SkinElementInfo CreateInfo(ObjectInfoArgs e) {
            return new SkinElementInfo(EditorsSkins.GetSkin(Provider)[IsHorz ? EditorsSkins.SkinProgressBorder : EditorsSkins.SkinProgressBorderVert]);
        }
    }
}
