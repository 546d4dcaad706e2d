/*
 * Paints a picture editor in this order: background, image, scroll corner square, caption and
 * context buttons. The background comes from a skin element when the view info asks for it;
 * otherwise the base draws it, with a DirectX fill first for translucent colors. When no image can
 * be shown, empty text is drawn instead. Otherwise the current image is drawn, cross-fading from
 * the previous one while a value-change animation runs. Each image pass sets interpolation and
 * clip, raises the owner's before and after draw events, and restores graphics state in finally
 * blocks, branching on thumbnail, disabled state, metafile, SVG, zoom and opacity.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Extensions;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;

using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Drawing {
    public class PictureEditPainter : BaseEditPainter {
        /// <summary>
        /// This is the longest side, in pixels, that a masked SVG is rendered at; larger sizes are
        /// shrunk proportionally in DrawSvgImage.
        /// </summary>
        const int MaxSvgImageSize = 1536;
        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            base.DrawContent(info);
            // The image is drawn after the background and before the caption and context buttons,
            // so those appear over it.
            DrawImage(info);
            DrawSkinInplaceBackground(info);
            DrawScrollSquareRectangle(info);
            DrawCaption(info);
            DrawContextButtons(info);
        }
        protected override void DrawParentBackground(BaseEditViewInfo vi, GraphicsCache cache) {
            // The editor's full bounds are used as the parent-background area.
            DrawParentBackground(vi, cache, vi.Bounds);
        }
        protected override void DrawBackgroundCore(ControlGraphicsInfoArgs info) {
            // When the skin background is drawn, the rest of the background pass is skipped.
            if (DrawAdvancedModeBackground(info)) return;
            PictureEditViewInfo vi = (PictureEditViewInfo)info.ViewInfo;
            // Only a translucent back color with a look-and-feel lets an enabled DirectX provider
            // paint the control background first, and base drawing follows in every case.
            if (vi.PaintAppearance.BackColor.A != 255 && vi.LookAndFeel != null) {
                System.Windows.Forms.Control owner = vi.OwnerControl;
                IDirectXClient dxClient = owner as IDirectXClient;
                if (dxClient != null && dxClient.DirectXProvider.Enabled) {
                    dxClient.DirectXProvider.DrawControlBackground(owner, vi.ClientRect, vi.LookAndFeel);
                }
            }
            base.DrawBackgroundCore(info);
        }
        protected virtual bool DrawAdvancedModeBackground(ControlGraphicsInfoArgs info) {
            PictureEditViewInfo vi = (PictureEditViewInfo)info.ViewInfo;
            // Returning false makes the caller fall back to the ordinary background when skin
            // background is off or no element exists.
            if (!vi.GetDrawSkinBackground()) return false;
            SkinElement el = vi.GetBackgroundSkinElement();
            if (el == null) return false;
            // The transparent back color is filled first so the skin element draws over it.
            Color bColor = LookAndFeelHelper.GetTransparentBackColor(vi.LookAndFeel, vi.OwnerEdit);
            info.Cache.FillRectangle(bColor, info.Bounds);
            SkinElementInfo skinInfo = new SkinElementInfo(el, info.Bounds);
            ObjectState state = vi.State;
            skinInfo.State = state;
            // The skin frame index is chosen by state, tested in the order disabled, selected,
            // pressed: disabled gives 3, selected gives 4 (or 6 in a grid), pressed gives 2, and
            // anything else 0. For example, a selected and pressed grid cell yields 6 because
            // Selected is tested first.
            int index = 0;
            if ((state & ObjectState.Disabled) != 0) index = 3;
            else if ((state & ObjectState.Selected) != 0) {
                if (vi.InplaceType != InplaceType.Grid)
                    index = 4;
                else index = 6;
            }
            else if ((state & ObjectState.Pressed) != 0) index = 2;
            skinInfo.ImageIndex = index;
            ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, skinInfo);
            return true;
        }
        protected override void DrawBorder(ControlGraphicsInfoArgs info) {
            // No border is drawn when the skin background is drawn.
            if (((PictureEditViewInfo)info.ViewInfo).GetDrawSkinBackground()) return;
            base.DrawBorder(info);
        }
        protected virtual void DrawCaption(ControlGraphicsInfoArgs info) {
            PictureEditViewInfo vi = (PictureEditViewInfo)info.ViewInfo;
            // Caption info is built on demand, and when none results there is nothing to draw.
            vi.EnsureCaptionInfo();
            if (vi.CaptionInfo == null) return;
            ObjectPainter.DrawObject(info.Cache, vi.CaptionPainter, vi.CaptionInfo);
        }
        private void DrawContextButtons(ControlGraphicsInfoArgs info) {
            PictureEditViewInfo vi = (PictureEditViewInfo)info.ViewInfo;
            // A new context-button painter is created on every pass.
            ContextItemCollectionPainter painter = new ContextItemCollectionPainter();
            painter.Draw(new ContextItemCollectionInfoArgs(vi.ContextButtonsViewInfo, info.Cache, info.Bounds));
        }
        protected virtual bool ShouldDrawThumbnailImage(ImageLoadInfo imageInfo) {
            // Thumbnail rendering applies only when the load info has finished loading and holds
            // render data.
            return imageInfo != null && imageInfo.IsLoaded && imageInfo.RenderImageInfo != null;
        }
        protected virtual void DrawImage(ControlGraphicsInfoArgs info) {
            var vi = info.ViewInfo as PictureEditViewInfo;
            Size actualPictureSize = Size.Empty;
            // Any failure while measuring leaves the size empty, which leads to the empty-text
            // path below.
            try {
                actualPictureSize = vi.GetImageSize();
            } catch { }
            // With no SVG to render, a missing image or an empty size shows text: the item's
            // NullText if it is non-empty, else EmptyImageText, else the localized empty-data
            // string.
            if (!vi.ShouldCreateImageFromSvgImage && (vi.GetImageInternal() == null || actualPictureSize.IsEmpty)) {
                string text = vi.EmptyImageText == null ? Localizer.Active.GetLocalizedString(StringId.DataEmpty) : vi.EmptyImageText;
                if (vi.Item.NullText != null && vi.Item.NullText.Length > 0) text = vi.Item.NullText;
                vi.PaintAppearance.DrawString(info.Cache, text, vi.ClientRect, vi.PaintAppearance.GetStringFormat(vi.DefaultTextOptions));
                return;
            }
            RectangleF screen = vi.PictureScreenBounds;
            RectangleF source = vi.GetActualPictureSourceBounds();
            Image image = vi.GetActualImage();
            bool suppressAnimation = false;
            PictureEditGraphicsInfoArgs peInfo = info as PictureEditGraphicsInfoArgs;
            if (peInfo != null) {
                suppressAnimation = peInfo.SuppressAnimation;
            }
            // Animation is ignored when the args suppress it or the change animation is not a
            // float animation, and then the new image draws fully opaque.
            FloatAnimationInfo animInfo = suppressAnimation ? null : vi.GetValueChangeAnimation() as FloatAnimationInfo;
            // Opacity is capped at 1; for example, an animation value of 0.3 draws the previous
            // image at 0.7 and the new one at 0.3.
            float animValue = animInfo == null ? 1f : Math.Min(1f, animInfo.Value);
            // The previous image is drawn first, so the new image lands on top of it.
            if (animInfo != null && vi.PrevImage != null) {
                DrawImageCore(info, vi, vi.PrevPictureScreenBounds, vi.PrevPictureSourceBounds, vi.PrevImage, true, 1f - animValue);
            }
            DrawImageCore(info, vi, screen, source, image, false, animValue);
        }
        void DrawImageCore(ControlGraphicsInfoArgs info, PictureEditViewInfo vi, RectangleF screen, RectangleF source, Image image, bool prevImage, float opacity) {
            bool isDisabled = vi.ShouldDrawImageDisabled;
            // The interpolation mode is saved here and restored in the outer finally block,
            // whatever branch runs or throws.
            InterpolationMode oldInterpolationMode = info.Cache.InterpolationMode;
            try {
                info.Cache.InterpolationMode = vi.Item.PictureInterpolationMode;
                Rectangle contentClipRect = vi.ContentRect;
                Size sz = vi.GetImageSize();
                // When the source is smaller than the content area and the image and content sizes
                // differ in parity, the screen position shifts by half a pixel; for example, an
                // image 101 wide in a 200-wide area moves X by -0.5.
                if (source.Width < contentClipRect.Width) { if (sz.Width % 2 != contentClipRect.Width % 2) screen.X -= 0.5f; }
                if (source.Height < contentClipRect.Height) { if (sz.Height % 2 != contentClipRect.Height % 2) screen.Y -= 0.5f; }
                Rectangle clipRect = contentClipRect;
                // Intersecting clipping narrows the clip to the current graphics clip instead of
                // replacing it.
                if (vi.UseIntersectingClipping) {
                    Rectangle gphClipBounds = info.Cache.ClipInfo.GetClipBounds().ToRectangle();
                    clipRect.Intersect(gphClipBounds);
                }
                GraphicsClipState exemption = info.Cache.ClipInfo.SaveAndSetClip(clipRect);
                ColorMatrix beforeDrawMatrix = null;
                // BeforeDraw runs after the clip is set and may return the owner handler's custom
                // color matrix, while AfterDraw and the clip restore run in the finally block.
                BeforeDraw(info, vi, screen, source, out beforeDrawMatrix);
                try {
                    // A loaded thumbnail wins; otherwise disabled images get the disabled color
                    // matrix (metafiles are drawn without it), and enabled images choose among
                    // metafile, SVG and bitmap with zoom and opacity handling.
                    if (ShouldDrawThumbnailImage(vi.ImageInfo)) {
                        Color bkColor = vi.ImageInfo.BackColor;
                        ImageLoaderPaintHelper.DrawRenderImage(info.Cache, vi.ImageInfo, ToRectangle(screen), bkColor, !isDisabled);
                    }
                    else if (isDisabled) {
                        // Metafiles are drawn over the rect that the whole image maps to, not
                        // through a source crop.
                        if (image is Metafile) {
                            PictureEditImagePaintHelper.DrawImage(info.Cache, vi, image, ScaleRect(screen, source, sz), prevImage);
                        }
                        else if (vi.SvgBitmap != null) {
                            DrawSvgImage(info, vi, screen, source, ImageColorizer.GetDisabledImageColorMatrix(1f), prevImage);
                        }
                        else {
                            PictureEditImagePaintHelper.DrawImage(info.Cache, vi, image, ToRectangle(screen), source, ImageColorizer.GetDisabledImageColorMatrix(1f), prevImage);
                        }
                    }
                    else {
                        if (image is Metafile) {
                            PictureEditImagePaintHelper.DrawImage(info.Cache, vi, image, ScaleRect(screen, source, sz), prevImage);
                        }
                        else if (vi.SvgBitmap != null) {
                            DrawSvgImage(info, vi, screen, source, null, prevImage);
                        }
                        else {
                            // At zoom 1 the current image uses GetPictureScreenBounds, which may
                            // be a loading-image rect, while the previous image keeps its own
                            // screen rect.
                            if (vi.Item.ZoomFactorCore == 1) {
                                var bounds = prevImage ? ToRectangle(screen) : GetPictureScreenBounds(vi, source.Size);
                                // A plain draw is used only when fully opaque with no custom
                                // matrix; otherwise the opacity matrix is combined with the custom
                                // one.
                                if (opacity == 1f && beforeDrawMatrix == null) {
                                    PictureEditImagePaintHelper.DrawImage(info.Cache, vi, image, bounds, ToRectangle(source), prevImage);
                                }
                                else {
                                    PictureEditImagePaintHelper.DrawImage(info.Cache, vi, image, bounds, source, MultiplyMatrices(ImageColorizer.GetOpacityColorMatrix(opacity), beforeDrawMatrix), prevImage);
                                }
                            }
                            else {
                                if (opacity == 1f && beforeDrawMatrix == null) {
                                    // Zoomed opaque draws keep float screen bounds, while the
                                    // matrix path truncates them to integers.
                                    PictureEditImagePaintHelper.DrawImage(info.Cache, vi, image, screen, source, prevImage);
                                }
                                else {
                                    PictureEditImagePaintHelper.DrawImage(info.Cache, vi, image, ToRectangle(screen), source, MultiplyMatrices(ImageColorizer.GetOpacityColorMatrix(opacity), beforeDrawMatrix), prevImage);
                                }
                            }
                        }
                    }
                }
                finally {
                    AfterDraw(info, vi);
                    info.Cache.ClipInfo.RestoreClipRelease(exemption);
                }
            }
            finally {
                info.Cache.InterpolationMode = oldInterpolationMode;
            }
        }
        /// <summary>
        /// Returns the other matrix when one is null and null when both are null; otherwise copies
        /// both 5x5 matrices into arrays and multiplies them in the order cm1, cm2.
        /// </summary>
        ColorMatrix MultiplyMatrices(ColorMatrix cm1, ColorMatrix cm2) {
            if (cm1 != null && cm2 == null) return cm1;
            if (cm2 != null && cm1 == null) return cm2;
            if (cm1 == cm2 && cm1 == null) return null;
            float[][] m1 = new float[][] { 
                    new float[]{ cm1.Matrix00, cm1.Matrix01, cm1.Matrix02, cm1.Matrix03, cm1.Matrix04 }, 
                    new float[]{ cm1.Matrix10, cm1.Matrix11, cm1.Matrix12, cm1.Matrix13, cm1.Matrix14 }, 
                    new float[]{ cm1.Matrix20, cm1.Matrix21, cm1.Matrix22, cm1.Matrix23, cm1.Matrix24 }, 
                    new float[]{ cm1.Matrix30, cm1.Matrix31, cm1.Matrix32, cm1.Matrix33, cm1.Matrix34 }, 
                    new float[]{ cm1.Matrix40, cm1.Matrix41, cm1.Matrix42, cm1.Matrix43, cm1.Matrix44 }
                    };
            float[][] m2 = new float[][] { 
                    new float[]{ cm2.Matrix00, cm2.Matrix01, cm2.Matrix02, cm2.Matrix03, cm2.Matrix04 }, 
                    new float[]{ cm2.Matrix10, cm2.Matrix11, cm2.Matrix12, cm2.Matrix13, cm2.Matrix14 }, 
                    new float[]{ cm2.Matrix20, cm2.Matrix21, cm2.Matrix22, cm2.Matrix23, cm2.Matrix24 }, 
                    new float[]{ cm2.Matrix30, cm2.Matrix31, cm2.Matrix32, cm2.Matrix33, cm2.Matrix34 }, 
                    new float[]{ cm2.Matrix40, cm2.Matrix41, cm2.Matrix42, cm2.Matrix43, cm2.Matrix44 }
                    };
            return new ColorMatrix(CYMENEX.Utils.Drawing.ImageColorizer.MultiplyMatrices(m1, m2));
        }
        void BeforeDraw(ControlGraphicsInfoArgs info, PictureEditViewInfo vi, RectangleF screen, RectangleF source, out ColorMatrix colorMatrix) {
            colorMatrix = null;
            // Events fire only when the owner control is a PictureEdit; otherwise no custom matrix
            // is returned.
            PictureEdit owner = vi.OwnerControl as PictureEdit;
            if (owner != null) {
                BeforeContentDrawEventArgs args = new BeforeContentDrawEventArgs(info, vi, screen, source);
                owner.RaiseBeforeDraw(args);
                colorMatrix = args.CustomColorMatrix;
            }
        }
        void AfterDraw(ControlGraphicsInfoArgs info, PictureEditViewInfo vi) {
            PictureEdit owner = vi.OwnerControl as PictureEdit;
            if (owner != null) {
                owner.RaiseAfterDraw(new AfterContentDrawEventArgs(info, vi));
            }
        }
        /// <summary>
        /// Maps the whole image into screen space: scale is screen size over source size, and each
        /// edge is pushed out by the cropped part of the source. For example, screen
        /// (10,10,100,100) with source (50,0,50,100) in a 200x100 image gives a horizontal scale of
        /// 2, left -90 and right 310.
        /// </summary>
        RectangleF ScaleRect(RectangleF screen, RectangleF source, Size imageSize) {
            float hor = screen.Width / source.Width;
            float vert = screen.Height / source.Height;
            float newX = screen.X - source.X * hor;
            float newY = screen.Y - source.Y * vert;
            float newR = screen.Right - (source.Right - imageSize.Width) * hor;
            float newB = screen.Bottom - (source.Bottom- imageSize.Height) * vert;
            return RectangleF.FromLTRB(newX, newY, newR, newB);
        }
        void DrawSvgImage(ControlGraphicsInfoArgs info, PictureEditViewInfo vi, RectangleF screen, RectangleF source, ColorMatrix matrix, bool prevImage) {
            RectangleF scalledRect = ScaleRect(screen, source, vi.SvgImageSize);
            // The scaled size is rounded to the nearest pixel by adding 0.5 before truncation.
            Size newSize = new Size((int)(scalledRect.Width + 0.5f), (int)(scalledRect.Height + 0.5f));
            bool useMask = vi.Item.OptionsMask.MaskType != PictureEditMaskType.None;
            // GDI painting without a mask renders straight to Graphics; masked or DirectX painting
            // takes the paths below.
            if (info.Cache.UseDirectXPaint == false && !useMask) {
                DrawSvgImageToGraphics(info.Cache.Graphics, vi, scalledRect, newSize);
                return;
            }
            if (useMask) {
                // An oversized masked render shrinks by the larger ratio to keep its aspect; for
                // example, 3072x1536 has factor 2 and becomes 1536x768.
                if (newSize.Width > MaxSvgImageSize || newSize.Height > MaxSvgImageSize) {
                    var factor = Math.Max((float)newSize.Width / MaxSvgImageSize, (float)newSize.Height / MaxSvgImageSize);
                    newSize.Width = (int)((float)newSize.Width / factor);
                    newSize.Height = (int)((float)newSize.Height / factor);
                }
                Image newImg = vi.GetRenderedSvgImage(newSize); 
                var newImgRect = new Rectangle(Point.Empty, newSize);
                // The matrix draw uses the rounded integer rect, and the plain draw uses float
                // bounds.
                if (matrix != null) {
                    PictureEditImagePaintHelper.DrawImage(info.Cache, vi, newImg, Rectangle.Round(scalledRect), newImgRect, matrix, prevImage);
                }
                else {
                    PictureEditImagePaintHelper.DrawImage(info.Cache, vi, newImg, scalledRect, newImgRect, prevImage);
                }
            }
            else {
                // DirectX without a mask renders the vector content through a wrapper, translating
                // to the target origin and back, with the wrapper state restored in the finally
                // block.
                var clonedGraphicsSvg = new GraphicsCacheSvgWrapper(info.Cache);
                var save = clonedGraphicsSvg.Save();
                try {
                    // The scale comes from height alone; for example, a 64-high SVG rendered 128
                    // high gives factor 2.
                    double scaleFactor = (double)newSize.Height / vi.SvgBitmap.SvgImage.Height;
                    info.Cache.TranslateTransform(scalledRect.X, scalledRect.Y, MatrixOrder.Prepend);
                    vi.SvgBitmap.RenderToSvgGraphics(clonedGraphicsSvg, vi.GetSvgPalette(), scaleFactor);
                    info.Cache.TranslateTransform(-scalledRect.X, -scalledRect.Y, MatrixOrder.Prepend);
                }
                finally {
                    clonedGraphicsSvg.Restore(save);
                    clonedGraphicsSvg.Dispose();
                }
            }
        }
        void DrawSvgImageToGraphics(Graphics g, PictureEditViewInfo vi, RectangleF bounds, Size svgImageSize) {
            // Nothing is drawn for a zero or negative size.
            if (svgImageSize.Width <= 0 || svgImageSize.Height <= 0) return;
            Matrix prevTransform = g.Transform;
            g.TranslateTransform(bounds.X, bounds.Y);
            double xScaleFactor = (double)svgImageSize.Width / vi.SvgBitmap.SvgImage.Width;
            double yScaleFactor = (double)svgImageSize.Height / vi.SvgBitmap.SvgImage.Height;
            // Renders at the larger axis scale and squashes the other axis by the ratio; for
            // example, x 2 and y 1 scales Y by 0.5 and renders at 2, which yields the target size.
            if (xScaleFactor > yScaleFactor) {
                g.ScaleTransform(1, (float)(yScaleFactor / xScaleFactor));
            }
            else if (xScaleFactor < yScaleFactor) {
                g.ScaleTransform((float)(xScaleFactor / yScaleFactor), 1);
            }
            try {
                // Disabled images use the look-and-feel's disabled palette instead of the view
                // info's palette.
                CYMENEX.Utils.Design.ISvgPaletteProvider paletteProvider = vi.ShouldDrawImageDisabled ? CYMENEX.Utils.Svg.SvgPaletteHelper.GetSvgPalette(vi.LookAndFeel, CYMENEX.Utils.Drawing.ObjectState.Disabled) :  vi.GetSvgPalette();
                vi.SvgBitmap.RenderToGraphics(g, paletteProvider, Math.Max(xScaleFactor, yScaleFactor), CYMENEX.Utils.DefaultBoolean.True);
            }
            finally {
                // The previous transform is restored even when rendering throws.
                g.Transform = prevTransform;
            }
        }
        protected Rectangle GetPictureScreenBounds(PictureEditViewInfo vi, SizeF size) {
            // With no load info or a finished load the view info's screen bounds apply; while
            // loading, bounds are computed for the loading image at the truncated source size.
            if (vi.ImageInfo == null || vi.ImageInfo.IsLoaded)
                return ToRectangle(vi.PictureScreenBounds);
            return vi.CalcLoadingImageBounds(new Size((int)size.Width, (int)size.Height));
        }
        Rectangle ToRectangle(RectangleF rect) {
            // Each component is truncated toward zero rather than rounded; for example, (1.7, 2.9,
            // 10.5, 4.4) becomes (1, 2, 10, 4).
            return new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }
        protected override void DrawFocusRect(ControlGraphicsInfoArgs info) {
            var vi = info.ViewInfo as BaseEditViewInfo;
            // Nothing is drawn when focus drawing is off or the focus rect is empty.
            if (!vi.AllowDrawFocusRect || vi.FocusRect.IsEmpty)
                return;
            var foreBrush = vi.PaintAppearance.GetBackBrush(info.Cache);
            Rectangle focusRectBounds = vi.FocusRect;
            // The standard focus rectangle is drawn one pixel inside, in the fore color.
            if (vi.DrawFocusRect) {
                focusRectBounds.Inflate(-1, -1);
                info.Cache.DrawFocusRectangle(focusRectBounds, info.ViewInfo.PaintAppearance.ForeColor, Color.Empty);
                return;
            } 
            // Otherwise a one-pixel frame is drawn with the back brush, unless the parent
            // background is used or the content fills the background.
            if (vi.Item.UseParentBackground || (vi.AllowDrawContent && vi.FillBackground))
                return;
            DrawRectangle(info, foreBrush, focusRectBounds, 1);
        }
        public virtual void DrawScrollSquareRectangle(ControlGraphicsInfoArgs info) {
            var vi = info.ViewInfo as PictureEditViewInfo;
            // When present, the scroll corner square is filled with the appearance background.
            if (vi.ScrollSquareRectangle.IsEmpty)
                return;
            info.ViewInfo.PaintAppearance.FillRectangle(info.Cache, vi.ScrollSquareRectangle);
        }
    }
    /// <summary>
    /// Paint args that let a caller turn off the value-change cross-fade; DrawImage reads
    /// SuppressAnimation only when the args are of this type.
    /// </summary>
    class PictureEditGraphicsInfoArgs : ControlGraphicsInfoArgs {
        public PictureEditGraphicsInfoArgs(BaseControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
            : base(viewInfo, cache, bounds) {
        }
        /// <summary>
        /// Hides the base ViewInfo behind a typed cast.
        /// </summary>
        public new PictureEditViewInfo ViewInfo { get { return (PictureEditViewInfo)base.ViewInfo; } }
        public bool SuppressAnimation { get; set; }
    }
}
