/*
 * Draws text on the overlay window, placed below the window's image area. Each paint measures the
 * text with the current font and computes its rectangle from the overlay bounds and the image
 * bounds. It then runs the default drawing and renders the string with anti-aliasing. When Font is
 * null, a shared default font, built once for the type, is used instead.
 */
namespace CYMENEX.XtraSplashScreen
{
    #region Using Directives
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Extensions;
    using System.Drawing;
    using System.Drawing.Text;
    #endregion
    ///<summary>
    ///Paints a text on the image area of the overlay window.
    ///</summary>
    public class OverlayTextPainter : OverlayWindowPainterBase
    {
        private string text;
        private Font font;
        private Color color;
        private Rectangle bounds;
        /// <summary>
        /// Shared by every instance whose Font is null. The static constructor builds it a single
        /// time.
        /// </summary>
        public static readonly Font DefaultFont;
        static OverlayTextPainter()
        {
            DefaultFont = CreateDefaultFont();
        }
        ///<summary>
        ///Initializes a new instance of the <see cref="OverlayTextPainter"/> class.
        ///</summary>
        public OverlayTextPainter() : this(string.Empty)
        {
        }
        ///<summary>
        ///Initializes a new instance of the <see cref="OverlayTextPainter"/> class.
        ///</summary>
        ///<param name="text">A string to draw.</param>
        public OverlayTextPainter(string text)
        {
            this.text = text;
            // Null makes GetFont fall back to DefaultFont.
            this.font = null;
            this.color = Color.Black;
            this.bounds = Rectangle.Empty;
        }
        /// <summary>
        /// Tries an 18-point Tahoma font. If that constructor throws, it falls back to
        /// AppearanceObject.DefaultFont so the type initializer itself does not fail.
        /// </summary>
        static Font CreateDefaultFont()
        {
            try
            {
                return new Font("Tahoma", 18);
            } catch
            {
                return AppearanceObject.DefaultFont;
            }
        }
        ///<summary>
        ///Gets or sets the text.
        ///</summary>
        public string Text
        {
            get { return text; }
            set
            {
                // String == compares by value, so setting equal text again skips
                // OnPropertyChanged.
                if (this.Text == value)
                    return;
                this.text = value;
                OnPropertyChanged();
            }
        }
        ///<summary>
        ///Gets or sets the text color.
        ///</summary>
        public Color Color
        {
            get { return color; }
            set
            {
                if (this.Color == value)
                    return;
                this.color = value;
                OnPropertyChanged();
            }
        }
        ///<summary>
        ///Gets or sets the text font.
        ///</summary>
        public Font Font
        {
            get { return font; }
            set
            {
                // Font has no == operator, so this compares references. An equal but distinct Font
                // object still counts as a change.
                if (this.Font == value)
                    return;
                this.font = value;
                OnPropertyChanged();
            }
        }
        ///<summary>
        ///Gets the text bounds.
        ///</summary>
        public Rectangle Bounds
        {
            get { return bounds; }
        }
        #region Protected Methods
        protected internal Font GetFont()
        {
            return this.Font ?? DefaultFont;
        }
        protected virtual void OnPropertyChanged()
        {
        }
        protected override void Draw(OverlayWindowCustomDrawContext context)
        {
            // With null or empty text nothing is drawn, DefaultDraw is not called and Handled is
            // left unchanged.
            if (string.IsNullOrEmpty(Text))
                return;
            // Unlike the image painter, this computes bounds before the default drawing. DrawText
            // reads Bounds, so this call must come before DrawCore.
            CalcRects(context.DrawArgs);
            context.DefaultDraw();
            DrawCore(context);
            context.Handled = true;
        }
        #endregion
        #region Virtual Methods
        protected virtual void DrawCore(OverlayWindowCustomDrawContext context)
        {
            GraphicsCache cache = context.DrawArgs.Cache;
            // The cache's previous hint is restored in finally, so an exception in DrawText does
            // not leave anti-aliasing switched on for later drawing through the same cache.
            TextRenderingHint hint = cache.TextRenderingHint;
            cache.TextRenderingHint = TextRenderingHint.AntiAlias;
            try
            {
                DrawText(cache);
            } finally
            {
                cache.TextRenderingHint = hint;
            }
        }
        protected virtual void DrawText(GraphicsCache cache)
        {
            // The point overload draws from the top-left of Bounds and does not clip or wrap to
            // the rectangle's size.
            cache.DrawString(Text, GetFont(), cache.GetSolidBrush(Color), Bounds.Location);
        }
        protected virtual void CalcRects(OverlayLayeredWindowObjectInfoArgs drawArgs)
        {
            this.bounds = CalcTextBounds(drawArgs);
        }
        protected virtual Rectangle CalcTextBounds(OverlayLayeredWindowObjectInfoArgs drawArgs)
        {
            Size @out = CalcTextSize(drawArgs);
            // The Y value passed is the image area's bottom plus one text height. For example,
            // ImageBounds.Bottom 200 and a measured height 30 pass 230.
            return @out.AlignWith(drawArgs.Bounds).WithY(drawArgs.ImageBounds.Bottom + @out.Height);
        }
        #endregion
        protected Size CalcTextSize(OverlayLayeredWindowObjectInfoArgs drawArgs)
        {
            // ToSize truncates the measured SizeF, so 120.7 x 28.4 becomes 120 x 28. Measurement
            // uses GetFont, the same font that DrawText uses.
            return drawArgs.Cache.CalcTextSize(Text, GetFont()).ToSize();
        }
    }
}
