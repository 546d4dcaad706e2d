/*
 * Draws the scroll bar thumb from the current skin. UpdateInfo picks a skin element by
 * orientation, or by touch state in touch mode, and fills a SkinElementInfo. DrawObject paints
 * that element, optionally with a translucent overlay. When the skin lacks a touch element,
 * drawing falls back to built-in thumbs: a thin grey bar for the collapsed state, or a nine-slice
 * stretch of a bundled SVG for other states. The skin comes from an assigned value or, failing
 * that, from the provider.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Svg;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class SkinScrollBarThumbPainter : SkinButtonObjectPainter {
        /// <summary>
        /// Width in pixels of the fixed corners and edges in the nine-slice drawing of the SVG
        /// thumb.
        /// </summary>
        static readonly int FluentMargins = 2;
        /// <summary>
        /// Thread-static, so each thread lazily builds and keeps its own rendered SVG.
        /// </summary>
        [ThreadStatic] static SvgBitmap svgThumb;

        public SkinScrollBarThumbPainter(ISkinProvider provider) : base(provider) {
        }
        /// <summary>
        /// Returns the info with a null Element when touch mode finds no matching element. In that
        /// case state, cache and image index are left unset.
        /// </summary>
        protected override SkinElementInfo UpdateInfo(ObjectInfoArgs e) {
            ScrollBarThumbInfoArgs info = e as ScrollBarThumbInfoArgs;
            bool hor = info.ScrollBarType == ScrollBarType.Horizontal;
            SkinElementInfo info2;
            if (info.ScrollBehavior == ScrollBarDrawMode.TouchMode) {
                info2 = new SkinElementInfo(GetTouchModeElement(info.TouchScrollState, hor), e.Bounds);
                // A missing touch element is handled by DrawObject, which switches to the built-in
                // thumb.
                if (info2.Element == null) return info2;
            } else
                info2 = new SkinElementInfo(Skin[hor ? CommonSkins.SkinScrollButtonThumb : CommonSkins.SkinScrollButtonThumbVert], e.Bounds);
            // Lets the skin element cache its rendered image.
            info2.Element.AllowCacheRenderImage = true;
            info2.State = e.State;
            info2.Cache = e.Cache;
            // The image index is derived from the element image and the object state.
            info2.ImageIndex = SkinElementPainter.Default.CalcDefaultImageIndex(info2.Element.Image, e.State);
            return info2;
        }
        /// <summary>
        /// Expanded and Collapsed states look up their own named elements; any other touch state
        /// uses the common touch thumb. Each has a horizontal and a vertical variant.
        /// </summary>
        SkinElement GetTouchModeElement(TouchScrollBarState mode, bool isHorizontal) {
            Skin skin = Skin;
            if (mode == TouchScrollBarState.Expanded) return skin[isHorizontal ? "TouchScrollExpandedThumb" : "TouchScrollExpandedThumbVert"];
            if (mode == TouchScrollBarState.Collapsed) return skin[isHorizontal ? "TouchScrollCollapsedThumb" : "TouchScrollCollapsedThumbVert"];
            return skin[isHorizontal ? CommonSkins.SkinScrollButtonTouchThumb : CommonSkins.SkinScrollButtonTouchThumbVert];
        }
        /// <summary>
        /// Exposes the same element info that drawing uses, for callers that need the skin element
        /// outside DrawObject.
        /// </summary>
        public SkinElementInfo GetSkinInfo(ObjectInfoArgs e) {
            return UpdateInfo(e);
        }
        public override void DrawObject(ObjectInfoArgs e) {
            ScrollBarThumbInfoArgs info = e as ScrollBarThumbInfoArgs;
            SkinElementInfo element = UpdateInfo(e);
            // No skin element means the skin has no touch thumb for this state.
            if (element.Element == null) {
                DrawTouchDefaultThumb(e);
                return;
            }
            SkinImage image = element.Element.Image;
            // With partial opacity and more than four frames, frame 4 is first drawn at full
            // opacity. The original frame is then restored and drawn over it, with its alpha
            // scaled by Opacity through a color matrix. For example, Opacity 0.5 blends the state
            // frame at half strength over frame 4.
            if (info.Opacity != 1 && image != null && image.ImageCount > 4) {
                int imageIndex = element.ImageIndex;
                element.ImageIndex = 4;
                SkinElementPainter.Default.DrawObject(element);
                element.ImageIndex = imageIndex;

                element.ColorMatrix = new ColorMatrix() { Matrix33 = info.Opacity };
            }
            SkinElementPainter.Default.DrawObject(element);
        }
        /// <summary>
        /// Draws a simple built-in thumb when the skin supplies none.
        /// </summary>
        protected virtual void DrawTouchDefaultThumb(ObjectInfoArgs e) {
            ScrollBarThumbInfoArgs e1 = e as ScrollBarThumbInfoArgs;
            Rectangle thumbRect = e.Bounds;
            // Empty bounds draw nothing.
            if(thumbRect.Width == 0 || thumbRect.Height == 0) return;
            // Only the collapsed state gets the thin bar; every other state uses the SVG thumb.
            if(e1.TouchScrollState != TouchScrollBarState.Collapsed) {
                DrawFluentDefaultThumb(e1);
                return;
            }
            // The bar is a third of the cross size plus one, centred across the thumb. For
            // example, a vertical thumb 12 wide gives 12/3+1 = 5, shifted right by (12-5)/2 = 3.
            int width = e1.ScrollBarType == ScrollBarType.Horizontal ? thumbRect.Height / 3 : thumbRect.Width / 3;
            ++width;
            if(e1.ScrollBarType == ScrollBarType.Horizontal) {
                thumbRect.Y += (thumbRect.Height - width) / 2;
                thumbRect.Height = width;
            } else {
                thumbRect.X += (thumbRect.Width - width) / 2;
                thumbRect.Width = width;
            }
            // Both colors are translucent: the fill is dark grey at alpha 150, the outline white
            // at alpha 200.
            Brush br = e.Cache.GetSolidBrush(Color.FromArgb(150, Color.DarkGray));
            Pen p = e.Cache.GetPen(Color.FromArgb(200, Color.White));
            e.Cache.DrawRectangle(p, thumbRect);
            // Shrinks by one pixel so the fill stays inside the outline.
            thumbRect.Inflate(-1, -1);
            e.Cache.FillRectangle(br, thumbRect);
        }
        /// <summary>
        /// Loads the SVG from the embedded resources on first use per thread and reuses it after
        /// that.
        /// </summary>
        SvgBitmap SvgThumb {
            get {
                if(svgThumb == null) {
                    svgThumb = new SvgBitmap(ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.Utils.Images.ScrollBar.FluentThumb.svg", typeof(SkinScrollBarPainter).Assembly));
                }
                return svgThumb;
            }
        }
        /// <summary>
        /// An assigned skin wins. Otherwise the common skin is looked up from Provider on each get,
        /// without being stored.
        /// </summary>
        public Skin Skin {
            get {
                if(skin == null) {
                    return CommonSkins.GetSkin(Provider);
                }
                else {
                    return skin;
                }
            }
            set {
                skin = value;
            }
        }
        Skin skin;

        /// <summary>
        /// Nine-slice drawing of the rendered SVG. The 2-pixel corners are copied unscaled, the
        /// edges are stretched along their length, and the middle is stretched both ways to fill
        /// the thumb bounds.
        /// </summary>
        void DrawFluentDefaultThumb(ScrollBarThumbInfoArgs e) {
            Image svgBitMap = SvgThumb.Render(null);
            Rectangle thumbRect = e.Bounds;

            #region Calculated Bounds
            // Right and bottom are the origins of the far corner and edge strips, not the thumb's
            // outer edges.
            int right = thumbRect.Right - FluentMargins;
            int left = thumbRect.Left + FluentMargins;
            int top = thumbRect.Top + FluentMargins;
            int bottom = thumbRect.Bottom - FluentMargins;

            // Matching origins of the far strips inside the SVG image.
            int svgRight = svgBitMap.Width - FluentMargins;
            int svgBottom = svgBitMap.Height - FluentMargins;

            int thumbRectAvailableWidth = thumbRect.Width - 2 * FluentMargins;
            int thumbRectAvailableHeight = thumbRect.Height - 2 * FluentMargins;

            int svgWidthAvailable = svgBitMap.Width - 2 * FluentMargins;
            int svgHeightAvailable = svgBitMap.Height - 2 * FluentMargins;
            #endregion

            // When the target is larger than the source's inner area and that area is over one
            // pixel, one pixel less of the source is sampled. For example, a 10x40 thumb with an
            // 8x8 SVG has a 6x36 target and 4x4 source, which becomes 3x3.
            if (thumbRectAvailableHeight > svgHeightAvailable
                && svgHeightAvailable > 1) {
                svgHeightAvailable--;
            }
            if(thumbRectAvailableWidth > svgWidthAvailable
                && svgWidthAvailable > 1) {
                svgWidthAvailable--;
            }

            //Left Top
            e.Cache.DrawImage(
                svgBitMap,
                new Rectangle(thumbRect.Left, thumbRect.Top, FluentMargins, FluentMargins),
                new Rectangle(0, 0, FluentMargins, FluentMargins),
                GraphicsUnit.Pixel);

            //Top
            e.Cache.DrawImage(
                svgBitMap,
                new Rectangle(left, thumbRect.Top, thumbRectAvailableWidth, FluentMargins),
                new Rectangle(FluentMargins, 0, svgWidthAvailable, FluentMargins),
                GraphicsUnit.Pixel);

            //Right Top
            e.Cache.DrawImage(
                svgBitMap,
                new Rectangle(right, thumbRect.Top, FluentMargins, FluentMargins),
                new Rectangle(svgRight, 0, FluentMargins, FluentMargins),
                GraphicsUnit.Pixel);

            //Left
            e.Cache.DrawImage(
                svgBitMap,
                new Rectangle(thumbRect.Left, top, FluentMargins, thumbRectAvailableHeight),
                new Rectangle(0, FluentMargins, FluentMargins, svgHeightAvailable),
                GraphicsUnit.Pixel);

            //Middle
            e.Cache.DrawImage(
                svgBitMap,
                new Rectangle(left, top, thumbRectAvailableWidth, thumbRectAvailableHeight),
                new Rectangle(FluentMargins, FluentMargins, svgWidthAvailable, svgHeightAvailable),
                GraphicsUnit.Pixel);

            //Right
            e.Cache.DrawImage(
                svgBitMap,
                new Rectangle(right, top, FluentMargins, thumbRectAvailableHeight),
                new Rectangle(svgRight, FluentMargins, FluentMargins, svgHeightAvailable),
                GraphicsUnit.Pixel);

            //Left Bottom
            e.Cache.DrawImage(
                svgBitMap,
                new Rectangle(thumbRect.Left, bottom, FluentMargins, FluentMargins),
                new Rectangle(0, svgBottom, FluentMargins, FluentMargins),
                GraphicsUnit.Pixel);

            //Bottom
            e.Cache.DrawImage(
                svgBitMap,
                new Rectangle(left, bottom, thumbRectAvailableWidth, FluentMargins),
                new Rectangle(FluentMargins, svgBottom, svgWidthAvailable, FluentMargins),
                GraphicsUnit.Pixel);

            //Right Bottom
            e.Cache.DrawImage(
                svgBitMap,
                new Rectangle(right, bottom, FluentMargins, FluentMargins),
                new Rectangle(svgRight, svgBottom, FluentMargins, FluentMargins),
                GraphicsUnit.Pixel);
        }
    }
}
