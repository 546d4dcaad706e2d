/*
 * Provides three pieces of editor view info: a cross-fade animation that swaps a text editor's
 * displayed text from a previous value to a new one, a holder for a raster or SVG context image,
 * and a time editor view info. The animation has two drawing paths. When the cache paints through
 * DirectX, it draws both strings directly with alpha-blended fore colors. Otherwise it renders
 * each string once into a bitmap and blends the two bitmaps by opacity. The old text is weighted
 * by 1 - Value and the new text by Value. The bitmaps are created on the first draw and disposed
 * on the final frame.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.ViewInfo
{
    public class TextEditValueAnimationInfo : FloatAnimationInfo
    {
        public TextEditValueAnimationInfo(TextEditViewInfo viewInfo, int duration, string prev, string current) : base(viewInfo, viewInfo.ValueChangeAnimationId, duration, 0, 1, true)
        {
            ViewInfo = viewInfo;
            PrevDisplayText = prev;
            DisplayText = current;
            // RunThread is true only when the owner control is an IDirectXClient with DirectX
            // painting turned on; any other owner, including null, gives false.
            RunThread = ((ISupportXtraAnimation)ViewInfo).OwnerControl is CYMENEX.Utils.DirectXPaint.IDirectXClient client && client.UseDirectXPaint;
        }

        public TextEditViewInfo ViewInfo { get; protected set; }
        public string PrevDisplayText { get; protected set; }
        public string DisplayText { get; protected set; }
        /// <summary>
        /// These two colors are refreshed on every frame by FrameStepCore as blends between the
        /// paint back color and fore color.
        /// </summary>
        public Color PrevDisplayTextForeColor { get; protected set; }
        public Color DisplayTextForeColor { get; protected set; }
        public Image PrevImage { get; protected set; }
        public Image CurrImage { get; protected set; }

        /// <summary>
        /// Each image is built only once. If the bounds are empty, CreateTextImage returns null and
        /// the build is tried again on the next call.
        /// </summary>
        public void CheckImages(CYMENEX.XtraEditors.Drawing.TextEditPainter painter, AppearanceObject app, CYMENEX.XtraEditors.Drawing.ControlGraphicsInfoArgs e, Rectangle bounds)
        {
            if (PrevImage == null)
                PrevImage = CreateTextImage(painter, e, app, PrevDisplayText, bounds);
            if (CurrImage == null)
                CurrImage = CreateTextImage(painter, e, app, DisplayText, bounds);
        }

        /// <summary>
        /// Draws the appearance background and the text into a new bitmap the size of bounds. It
        /// points e.Graphics at an off-screen buffer so that painter.DrawString, which draws
        /// through e, lands in that buffer.
        /// </summary>
        Image CreateTextImage(CYMENEX.XtraEditors.Drawing.TextEditPainter painter, CYMENEX.XtraEditors.Drawing.ControlGraphicsInfoArgs e, AppearanceObject app, string text, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return null;
            // The caller's graphics and paint objects are saved here so they can be put back after
            // drawing into the bitmap.
            var savedGraphics = e.Graphics;
            var paint = e.Cache.Paint;
            Image image = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics imageGraphics = Graphics.FromImage(image))
            {
                using (BufferedGraphics bufferGraphics = BufferedGraphicsManager.Current.Allocate(imageGraphics, new Rectangle(Point.Empty, bounds.Size))) 
                {
                    Graphics graphics = bufferGraphics.Graphics;
                    using (GraphicsCache cache = new GraphicsCache(graphics, e.Cache.ScaleDPI))
                    {
                        cache.SetActiveSkinInfo(((IServiceProvider)ViewInfo).GetLookAndFeel().ActiveLookAndFeel);
                        // painter.DrawString draws through e, so e.Graphics must point at the
                        // buffer or the text would go to the caller's surface.
                        e.Graphics = graphics;
                        // Clearing to transparent keeps any pixel left unpainted see-through when
                        // the bitmap is later blended.
                        cache.Graphics.Clear(Color.Transparent);

                        // Shifts drawing so that the corner of bounds maps to the bitmap origin;
                        // with bounds at (10,5), a point at (10,5) is drawn at (0,0).
                        cache.Graphics.TranslateTransform(-bounds.X, -bounds.Y);
                        app.DrawBackground(cache, bounds);
                        cache.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias; 
                        painter.DrawString(e, bounds, text, app, app.ForeColor);
                        // Copies the buffer onto the bitmap's graphics; without this call the
                        // returned bitmap would stay blank.
                        bufferGraphics.Render();
                    }
                }
            }
            // Restores what was saved above, so the caller's paint pass continues on its own
            // surface.
            e.Cache.Paint = paint;
            e.Graphics = savedGraphics;
            return image;
        }
        protected override void FrameStepCore(float k)
        {
            base.FrameStepCore(k);
            // With Value at 0.25, the previous text sits 75% of the way from back color to fore
            // color, and the new text 25%.
            PrevDisplayTextForeColor = CalcColor(1 - Value);
            DisplayTextForeColor = CalcColor(Value);
        }
        public override void FrameStep()
        {
            base.FrameStep();
            // On the last frame the string colors are marked dirty, so the view info works out its
            // normal text colors again, and both cached bitmaps are released.
            if (IsFinalFrame)    
            {
                ViewInfo.IsStringInfoColorsDirty = true;
                if (PrevImage != null)
                    PrevImage.Dispose();
                if (CurrImage != null)
                    CurrImage.Dispose();
            }
        }
        /// <summary>
        /// Interpolates each RGB channel linearly from back color to fore color, with alpha fixed
        /// at 255. For example, back R 255, fore R 0 and val 0.5 give 127.5, which truncates to
        /// 127. Values of exactly 0 and 1 return the two colors unchanged.
        /// </summary>
        protected Color CalcColor(float val)
        {
            if (val == 0) return ViewInfo.PaintAppearance.BackColor;
            if (val == 1) return ViewInfo.PaintAppearance.ForeColor;
            float r = ViewInfo.PaintAppearance.BackColor.R + (ViewInfo.PaintAppearance.ForeColor.R - ViewInfo.PaintAppearance.BackColor.R) * val;
            float g = ViewInfo.PaintAppearance.BackColor.G + (ViewInfo.PaintAppearance.ForeColor.G - ViewInfo.PaintAppearance.BackColor.G) * val;
            float b = ViewInfo.PaintAppearance.BackColor.B + (ViewInfo.PaintAppearance.ForeColor.B - ViewInfo.PaintAppearance.BackColor.B) * val;
            return Color.FromArgb(255, (int)r, (int)g, (int)b);
        }
        protected Color CalcTransparentColor(float opaticy)
        {
            // Alpha is 255 times the factor, truncated, so 0.5 gives 127. Draw skips a string
            // whose alpha comes out as 0.
            return Color.FromArgb((int)(255 * opaticy), ViewInfo.PaintAppearance.ForeColor);
        }
        /// <summary>
        /// A standalone editor repaints its whole Bounds. An in-place editor repaints only
        /// InplaceAnimationBounds, and nothing when those are empty or when there is no owner
        /// control.
        /// </summary>
        protected override void Invalidate()
        {
            System.Windows.Forms.Control owner = ((ISupportXtraAnimation)ViewInfo).OwnerControl;
            if (owner == null) return;
            if (ViewInfo.InplaceType == InplaceType.Standalone || !ViewInfo.InplaceAnimationBounds.IsEmpty)
            {
                Rectangle invalidateBounds = ViewInfo.InplaceType == InplaceType.Standalone ? ViewInfo.Bounds : ViewInfo.InplaceAnimationBounds;
                XtraAnimator.Current.Invalidate(owner, invalidateBounds);
            }
        }
        public void Draw(GraphicsCache cache, CYMENEX.XtraEditors.Drawing.ControlGraphicsInfoArgs e, Rectangle r)
        {
            // The view info and painter come from e, not from the ViewInfo property.
            var viewInfo = (TextEditViewInfo)e.ViewInfo;
            var painter = (CYMENEX.XtraEditors.Drawing.TextEditPainter)viewInfo.Painter;
            // The DirectX path draws text directly with translucent colors. The other path goes
            // through the cached bitmaps and an opacity color matrix.
            if (cache.UseDirectXPaint)
            {
                Color tmp = CalcTransparentColor(1 - Value);
                if (tmp.A > 0)
                    painter.DrawString(e, r, PrevDisplayText, viewInfo.PaintAppearance, tmp);
                tmp = CalcTransparentColor(Value);
                if (tmp.A > 0)
                    painter.DrawString(e, r, DisplayText, viewInfo.PaintAppearance, tmp);
            }
            else
            {
                // The bitmaps are sized from r on the first call and reused unchanged on later
                // calls.
                CheckImages(painter, viewInfo.PaintAppearance, e, r);
                if (PrevImage != null)
                    e.Cache.Paint.DrawImageWithColorMatrix(e.Graphics, PrevImage, r, 0, 0, r.Width, r.Height, ImageColorizer.GetOpacityColorMatrix(1 - Value));
                if (CurrImage != null)
                    e.Cache.Paint.DrawImageWithColorMatrix(e.Graphics, CurrImage, r, 0, 0, r.Width, r.Height, ImageColorizer.GetOpacityColorMatrix(Value));
            }
        }
    }

    /// <summary>
    /// Holds either a raster image or an SvgBitmap plus an optional explicit SVG size. When an
    /// SvgBitmap is present it takes precedence over the raster image.
    /// </summary>
    public class TextEditViewInfoContextImageContainer
    {
        Image image;
        SvgBitmap svgBitmap;
        Size svgImageSize;
        FormatRuleAnimationInfo animationInfo;

        public TextEditViewInfoContextImageContainer(Image image, SvgBitmap svgBitmap, Size svgImageSize, FormatRuleAnimationInfo animationInfo = null)
        {
            this.image = image;
            this.svgBitmap = svgBitmap;
            this.svgImageSize = svgImageSize;
            this.animationInfo = animationInfo;
        }
        public FormatRuleAnimationInfo AnimationInfo
        {
            get { return animationInfo; }
            set { animationInfo = value; }
        }
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
            }
        }
        public Size SvgImageSize
        {
            get
            {
                return svgImageSize;
            }
            set
            {
                svgImageSize = value;
            }
        }
        public SvgBitmap SvgBitmap
        {
            get
            {
                return svgBitmap;
            }
            set
            {
                svgBitmap = value;
            }
        }
        /// <summary>
        /// Copies the image fields, and the animation info only when assignAnimation is set, and
        /// shares the same image objects rather than duplicating them.
        /// </summary>
        public void Assign(TextEditViewInfoContextImageContainer container, bool assignAnimation = false)
        {                
            image = container.image;
            svgBitmap = container.svgBitmap;
            svgImageSize = container.svgImageSize;
            if (assignAnimation)
                animationInfo = container.animationInfo;            
        }

        public Image GetImage(ISkinProvider provider, ObjectState state, float? scaleFactor)
        {
            // A skin palette is looked up for the given state only when there is an SVG to render;
            // otherwise null is passed.
            return GetImage(HasSvgBitmap ? SvgPaletteHelper.GetSvgPalette(provider, state) : null, scaleFactor);
        }

        [Browsable(false)]
        public virtual bool HasImage { get { return Image != null || SvgBitmap != null; } }
        [Browsable(false)]
        public virtual bool HasSvgBitmap { get { return SvgBitmap != null; } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Image GetImage(ISvgPaletteProvider palette, float? scaleFactor)
        {
            // An SVG, when set, is rendered and returned even if a raster Image is also set.
            if (HasSvgBitmap)
                return GetImageFromSvg(scaleFactor, palette);
            return Image;
        }

        protected virtual Image GetImageFromSvg(float? scaleFactor, ISvgPaletteProvider palette)
        {
            return svgBitmap.Render(GetSvgImageSize(scaleFactor, svgBitmap, SvgImageSize), palette, DefaultBoolean.Default, DefaultBoolean.Default);
        }

        /// <summary>
        /// An explicit non-empty svgImageSize wins. Otherwise the SVG's own width and height are
        /// used, truncated to int, and Size.Empty is used when there is no SVG. The result is then
        /// scaled by scaleFactor, or by the default DPI factor when scaleFactor is null.
        /// </summary>
        protected static Size GetSvgImageSize(float? scaleFactor, SvgBitmap svgBitmap, Size svgImageSize)
        {
            float fScaleFactor = scaleFactor ?? DpiProvider.Default.DpiScaleFactor;
            var size = Size.Empty;
            if (svgImageSize != Size.Empty)
                size = svgImageSize;
            if (size == Size.Empty && svgBitmap != null)
                size = new Size((int)svgBitmap.SvgImage.Width, (int)svgBitmap.SvgImage.Height);
            return ScaleUtils.ScaleSize(new System.Drawing.Size(size.Width, size.Height), false, fScaleFactor, 2d);
        }
    }

    public class TimeEditViewInfo : BaseSpinEditViewInfo
    {
        public TimeEditViewInfo(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }
        protected override CYMENEX.XtraEditors.Drawing.EditorButtonObjectInfoArgs CreateButtonInfo(CYMENEX.XtraEditors.Controls.EditorButton button, int index)
        {
            // In touch UI style, the first button gets a plain info object built with
            // PaintAppearance instead of the one the base class would create.
            if (((CYMENEX.XtraEditors.Repository.RepositoryItemTimeEdit)Item).TimeEditStyle == CYMENEX.XtraEditors.Repository.TimeEditStyle.TouchUI && index == 0)
                return new CYMENEX.XtraEditors.Drawing.EditorButtonObjectInfoArgs(button, PaintAppearance);
            return base.CreateButtonInfo(button, index);
        }
        /// <summary>
        /// True only for an exact TimeEditViewInfo instance; any subclass gets false.
        /// </summary>
        protected override bool IsTryGetThreadSafeFuncValid { get { return typeof(TimeEditViewInfo) == GetType(); } }
    }
}
