/*
 * Paints skinned scroll bars. The shaft, the touch backgrounds and the annotations area come from
 * skin elements chosen by orientation, while arrow buttons and the thumb go to two companion
 * painters built from the same provider. Before each draw the painter fetches the skin again and
 * hands it to those companion painters, so every part uses one skin. UpdateThumbBounds clears the
 * cached skin and passes the fresh one on, and in touch mode it reshapes the thumb rectangle from
 * the thumb element's offset and minimum size. CalcConstants must run for ThumbMinWidth to follow
 * the skin; until then it reports 2.
 */
using CYMENEX.Diagnostics;
using CYMENEX.Drawing;
using CYMENEX.EventHandlingCore;
using CYMENEX.Skins;
using CYMENEX.Skins.Xml;
using CYMENEX.UI;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.Xml;
using System;
using System.Drawing;
using CYMENEX.LookAndFeel;
using SvgPaletteHelper = CYMENEX.Utils.Design.ISvgPaletteProvider;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class SkinScrollBarPainter : ScrollBarPainterBase {
        ISkinProvider provider;
        Skin skin;
        
        /// <summary>
        /// Stays null until CalcConstants stores the measured minimum.
        /// </summary>
        int? thumbMinWidth;  
        public SkinScrollBarPainter(ISkinProvider provider) {
            this.provider = provider;
        }
        public ISkinProvider Provider { get { return provider; } }
        public Skin Skin {
            get {
                if (skin == null)
                    skin = CommonSkins.GetSkin(Provider);
                return skin;
            }
            set {
                skin = value;
            }
        }
        /// <summary>
        /// Clamped to at least 2: a measured 0 or an unset value gives 2, a measured 9 gives 9.
        /// </summary>
        public override int ThumbMinWidth {
            get {
                return Math.Max(2, thumbMinWidth ?? 2);
            }
        }
        public override void CalcConstants() {
            thumbMinWidth = CalcThumbMinWidth();
        }
        protected virtual int CalcThumbMinWidth() {
            // Only the vertical thumb element is measured, and its minimum Height serves both
            // orientations.
            SkinElement element = Skin[CommonSkins.SkinScrollButtonThumbVert];
            return ObjectPainter.CalcObjectMinBounds(null, SkinElementPainter.Default, new SkinElementInfo(element, Rectangle.Empty)).Height;
        }
        /// <summary>
        /// A touch scroll state other than None takes precedence and draws the fluent background.
        /// Otherwise nothing is drawn unless the bar is Selected, and a skin without the touch
        /// background element falls back to the base drawing.
        /// </summary>
        protected override void DrawScrollTouchBackground(ScrollBarInfoArgs e) {
            if (e.TouchScrollState != TouchScrollBarState.None) {
                DrawFluentScrollBackground(e);
                return;
            }
            if ((e.State & ObjectState.Selected) == 0) return;
            SkinElementInfo info = new SkinElementInfo(GetSkinElementTouchBackground(e), e.Bounds);
            if (info.Element == null) {
                base.DrawScrollTouchBackground(e);
                return;
            }
            info.State = e.State;
            info.ImageIndex = -1;
            ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
        }
        /// <summary>
        /// Outside touch mode the bounds pass through unchanged. In touch mode they shrink by the
        /// thumb element's ContentMargins, read while the element's DPI is forced to the horizontal
        /// scale factor; the using block ends that change before returning.
        /// </summary>
        public override Rectangle GetAnnotationsBounds(ScrollBarInfoArgs e, Rectangle bounds) {
            if (e.ScrollBar.DrawMode != ScrollBarDrawMode.TouchMode) {
                return bounds;
            }
            var element = ThumbPainter.GetSkinInfo(CreateThumbInfo(e));
            if (element != null && element.Element != null) {
                using (var safeSkinElementDpiChange = SafeForcedSkinElementDpiChange.Create(element.Element, e.Cache.ScaleDPI.ScaleFactorHorz, false)) {
                    return element.Element.ContentMargins.Deflate(bounds);
                }
            }
            return bounds;
        }

        /// <summary>
        /// Picks the expanded or collapsed background element for the orientation. If the skin
        /// lacks it, the collapsed state draws nothing and the expanded state stretches the
        /// fallback SVG image over the bounds.
        /// </summary>
        void DrawFluentScrollBackground(ScrollBarInfoArgs e) {
            Skin skin = Skin;
            bool isHorizontal = e.ScrollBar.ScrollBarType == ScrollBarType.Horizontal;
            SkinElement element;
            if(e.TouchScrollState == TouchScrollBarState.Expanded) {
                element = skin[isHorizontal ? "TouchScrollExpandedBackground" : "TouchScrollExpandedBackgroundVert"];
            } else {
                element = skin[isHorizontal ? "TouchScrollCollapsedBackground" : "TouchScrollCollapsedBackgroundVert"];
            }
            if(element == null) {
                if(e.TouchScrollState == TouchScrollBarState.Collapsed) return;
                Image image = SvgBackground.Render((SvgPaletteHelper)null, 1d, DefaultBoolean.Default, DefaultBoolean.Default);
                e.Cache.DrawImage(image, e.Bounds, 0, 0, image.Width - 1, image.Height - 1, GraphicsUnit.Pixel);
            } else {
                var info = new SkinElementInfo(element, e.Bounds);
                info.State = e.State;
                info.ImageIndex = -1;
                ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
            }
        }
        SvgBitmap SvgBackground {
            get {
                if(svgBackground == null)
                    svgBackground = new SvgBitmap(ResourceImageHelperCore.CreateSvgImageFromResources("CYMENEX.Utils.Images.ScrollBar.FluentBackground.svg", typeof(SkinScrollBarPainter).Assembly));
                return svgBackground;
            }
        }
        /// <summary>
        /// ThreadStatic gives each thread its own lazily created SvgBitmap, shared by all painters
        /// on that thread.
        /// </summary>
        [ThreadStatic]
        static SvgBitmap svgBackground;
        /// <summary>
        /// The skin is fetched again on every draw, so changes to the provider's skin are picked up
        /// before the base painter draws the parts.
        /// </summary>
        public override void DrawObject(ObjectInfoArgs e) {
            Skin = CommonSkins.GetSkin(Provider);
            base.DrawObject(e);
        }
        protected override void DrawArrowButtons(ScrollBarInfoArgs e) {
            ((SkinScrollBarButtonPainter)ButtonPainter).Skin = Skin;
            base.DrawArrowButtons(e);
        }
        protected override void DrawThumbButton(ScrollBarInfoArgs e) {
            ThumbPainter.Skin = Skin;
            base.DrawThumbButton(e);
        }
        SkinElement GetSkinElementTouchBackground(ScrollBarInfoArgs e) {
            return Skin[e.ScrollBar.ScrollBarType == ScrollBarType.Horizontal ? CommonSkins.SkinScrollTouchBackground : CommonSkins.SkinScrollTouchBackgroundVert];
        }
        protected override ObjectPainter CreateScrollBarButtonPainter() {
            return new SkinScrollBarButtonPainter(Provider);
        }
        protected override ObjectPainter CreateScrollBarThumbPainter() {
            return new SkinScrollBarThumbPainter(Provider);
        }
        SkinElement GetSkinElement(ScrollBarInfoArgs e) {
            return Skin[e.ScrollBar.ScrollBarType == ScrollBarType.Horizontal ? CommonSkins.SkinScrollShaft : CommonSkins.SkinScrollShaftVert];
        }
        /// <summary>
        /// This cast holds only because CreateScrollBarThumbPainter supplies a
        /// SkinScrollBarThumbPainter.
        /// </summary>
        protected SkinScrollBarThumbPainter ThumbPainter { get { return (SkinScrollBarThumbPainter)base.ThumbPainter; } }
        protected internal override void UpdateThumbBounds(ScrollBarInfoArgs e) {
            // Clearing the field makes the lazy getter reload the skin from the provider, so both
            // child painters receive the current skin.
            Skin = null;
            ThumbPainter.Skin = Skin;
            ((SkinScrollBarButtonPainter)ButtonPainter).Skin = Skin;
            // Outside touch mode the thumb keeps the bounds already in e.
            if (e.ScrollBar.DrawMode != ScrollBarDrawMode.TouchMode) return;
            
            Rectangle bounds = e.Bounds;
            Rectangle baseBounds = e.ViewInfo.ThumbButtonBounds;
            var element = ThumbPainter.GetSkinInfo(CreateThumbInfo(e));
            if (element == null || element.Element == null) return;
            // Starts from the base thumb rectangle shifted by the element's offset, anchored Near.
            Rectangle r = element.Element.Offset.GetBounds(baseBounds, baseBounds.Size, SkinOffsetKind.Near);
            // Only in the None touch state does a thumb whose element cannot grow across the bar
            // shrink to its minimum thickness and get centred. For example, bounds.Height 20 and
            // MinSize.Height 6 give r.Height 6 and add 7 to r.Y on top of the offset.
            if (e.TouchScrollState == TouchScrollBarState.None) {
                if (e.ScrollBar.ScrollBarType == ScrollBarType.Horizontal) {
                    if (!element.Element.Size.AllowVGrow) {
                        r.Height = element.Element.Size.MinSize.Height;
                        r.Y += (bounds.Height - r.Height) / 2;
                    }
                } else {
                    if (!element.Element.Size.AllowHGrow) {
                        r.Width = element.Element.Size.MinSize.Width;
                        r.X += (bounds.Width - r.Width) / 2;
                    }
                }
            }
            e.ThumbButtonBounds = r;
        }
        protected override void DrawNormalScrollArea(ScrollBarInfoArgs e, Rectangle bounds, bool isInc) {
            SkinElementInfo info = new SkinElementInfo(GetSkinElement(e), bounds);
            info.State = e.State;
            info.ImageIndex = -1;
            ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
        }
        protected override void DrawPressedScrollArea(ScrollBarInfoArgs e, Rectangle bounds, bool isInc) {
            SkinElementInfo info = new SkinElementInfo(GetSkinElement(e), bounds);
            info.State = ObjectState.Pressed;
            info.ImageIndex = -1;
            ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
        }
        /// <summary>
        /// Reads the corner size as an integer property of the thumb element for the given
        /// orientation.
        /// </summary>
        protected internal override int GetButtonCornerSize(ScrollBarType scrollType) {
            return Skin[scrollType == ScrollBarType.Horizontal ? CommonSkins.SkinScrollButtonThumb : CommonSkins.SkinScrollButtonThumbVert].Properties.GetInteger(CommonSkins.OptScrollButtonCorner);
        }
    }
    public class SkinScrollBarButtonPainter : SkinButtonObjectPainter {
        Skin skin;
        /// <summary>
        /// Without an explicit skin, each read asks the provider again and caches nothing.
        /// </summary>
        public Skin Skin {
            get {
                if(skin == null)
                    return CommonSkins.GetSkin(Provider);
                return skin;
            }
            set {
                skin = value;
            }
        }
        public SkinScrollBarButtonPainter(ISkinProvider provider) : base(provider) {
        }
        /// <summary>
        /// Builds element info for one arrow button, with the image index taken from the state's
        /// default index.
        /// </summary>
        protected override SkinElementInfo UpdateInfo(ObjectInfoArgs e) {
            ScrollBarButtonInfoArgs arrowButton = e as ScrollBarButtonInfoArgs;
            SkinElementInfo info = new SkinElementInfo(Skin[CommonSkins.SkinScrollButton], e.Bounds);
            // These caching flags are set on the skin element itself, so they affect every user of
            // that element.
            info.Element.AllowCacheRenderImage = true;
            info.Element.AllowCacheForeground = true;
            info.State = e.State;
            info.Cache = e.Cache;
            info.ImageIndex = SkinElementPainter.Default.CalcDefaultImageIndex(info.Element.Image, e.State);
            // An opacity other than 1 is applied through the colour matrix alpha entry, Matrix33.
            if(arrowButton.Opacity != 1f) {
                info.ColorMatrix = new System.Drawing.Imaging.ColorMatrix() { Matrix33 = arrowButton.Opacity };
            }
            // The image index moves in steps of four per direction: Up adds 0, Down 4, Left 8 and
            // Right 12. For example, a state index of 2 on a Down button becomes 6.
            switch (arrowButton.ScrollButton) {
                case System.Windows.Forms.ScrollButton.Down:
                    info.ImageIndex += 4;
                    break;
                case System.Windows.Forms.ScrollButton.Left:
                    info.ImageIndex += 8;
                    break;
                case System.Windows.Forms.ScrollButton.Right:
                    info.ImageIndex += 12;
                    break;
            }
            return info;
        }
        /// <summary>
        /// Fills the button rectangle with the skin's Control colour before the base painter draws
        /// the element on top.
        /// </summary>
        public override void DrawObject(ObjectInfoArgs e) {
            ScrollBarButtonInfoArgs arrowButton = (ScrollBarButtonInfoArgs)e;
            Color backgroundColor = LookAndFeelHelper.GetSystemColorEx(Skin, SystemColors.Control);
            // The alpha is the button Opacity times SkinElementPainter.Opacity, truncated. For
            // example, 0.5 with a factor of 200 gives 100, while a product of exactly 255 leaves
            // the colour unchanged.
            var opacity = (int)(arrowButton.Opacity * SkinElementPainter.Opacity);
            if (opacity != 255)
                backgroundColor = Color.FromArgb(opacity, backgroundColor);
            e.Cache.FillRectangle(e.Cache.GetSolidBrush(backgroundColor), e.Bounds);
            base.DrawObject(e);
        }
    }
}
