/*
 * Draws an image over the overlay window and turns left clicks on it into a callback. Each paint
 * first runs the default drawing, then recomputes the image rectangle and samples the owner's
 * mouse position, then draws the normal or hover image into that rectangle. The hit-test and click
 * handlers reuse the rectangle and position stored by the last paint. Before the first Draw the
 * rectangle is empty, so no click is recognised.
 */
namespace CYMENEX.XtraSplashScreen
{
    #region Using Directives
    using System;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Extensions;
    using System.Drawing;
    using Message = System.Windows.Forms.Message;
    #endregion
    ///<summary>
    ///Paints an image on the image area of the overlay window.
    ///</summary>
    public class OverlayImagePainter : OverlayWindowPainterBase
    {
        private Image image;
        private Image hoverImage;
        /// <summary>
        /// Cursor position sampled from the owner in CalcRects during the last paint; the mouse
        /// messages handled here do not update it.
        /// </summary>
        private Point mousePosition;
        /// <summary>
        /// Image rectangle from the last paint. It is Rectangle.Empty until the first Draw, and
        /// Contains returns false for every point while its size is zero.
        /// </summary>
        private Rectangle bounds;
        private Action clickAction;
        ///<summary>
        ///Initializes a new instance of the <see cref="OverlayImagePainter"/> class.
        ///</summary>
        ///<param name="image">An image to draw.</param>
        public OverlayImagePainter(Image image) : this(image, null, null)
        {
        }
        ///<summary>
        ///Initializes a new instance of the <see cref="OverlayImagePainter"/> class.
        ///</summary>
        ///<param name="image">An image to draw.</param>
        ///<param name="hoverImage">An image to draw when a mouse cursor is over the image area.</param>
        public OverlayImagePainter(Image image, Image hoverImage = null, Action clickAction = null)
        {
            Guard.ArgumentNotNull(image, "image");
            this.image = image;
            this.hoverImage = hoverImage;
            this.clickAction = clickAction;
            this.bounds = Rectangle.Empty;
        }
        ///<summary>
        ///Gets or sets the image.
        ///</summary>
        public Image Image
        {
            get { return image; }
            set
            {
                // Reference comparison, so reassigning the same Image object does not call
                // OnPropertyChanged.
                if (this.Image == value)
                    return;
                this.image = value;
                OnPropertyChanged();
            }
        }
        ///<summary>
        ///Gets or sets the hover image.
        ///</summary>
        public Image HoverImage
        {
            get { return hoverImage; }
            set
            {
                if (this.HoverImage == value)
                    return;
                this.hoverImage = value;
                OnPropertyChanged();
            }
        }
        ///<summary>
        ///Gets or sets the click action.
        ///</summary>
        public Action ClickAction
        {
            get { return clickAction; }
            set
            {
                if (this.ClickAction == value)
                    return;
                this.clickAction = value;
                OnPropertyChanged();
            }
        }
        ///<summary>
        ///Gets the actual image area.
        ///</summary>
        public Rectangle Bounds
        {
            get { return bounds; }
        }
        protected internal Point MousePosition
        {
            get { return mousePosition; }
        }
        /// <summary>
        /// Called only after Image, HoverImage or ClickAction actually changes. It is empty here,
        /// and Draw reads the fields on every paint.
        /// </summary>
        protected virtual void OnPropertyChanged()
        {
        }
        /// <summary>
        /// Returns the hover image only when one is set and the stored mouse position lies inside
        /// the stored bounds. For example, bounds (100,50,32,32) with mouse (110,60) give
        /// hoverImage, and mouse (10,10) gives image.
        /// </summary>
        protected Image GetImage()
        {
            if (hoverImage == null || !bounds.Contains(mousePosition))
                return image;
   
            return hoverImage;
        }
        #region Overrides
        protected override bool ProcessMessage(ref Message msg)
        {
            const int WM_NCHITTEST = 0x0084;
            const int WM_LBUTTONDOWN = 0x0201;
            switch (msg.Msg)
            {
                case WM_NCHITTEST: return OnWmNcHitTest(ref msg);
                case WM_LBUTTONDOWN: return OnWmLButtonDown(ref msg); 
                // The base returns false, so every other message stays unhandled.
                default: return base.ProcessMessage(ref msg);
            }
        }
        #endregion
        #region Virtual Methods
        protected virtual bool OnWmNcHitTest(ref Message msg)
        {
            // Answers HTCLIENT (1) for every point, so the whole window counts as client area.
            msg.Result = new IntPtr(1);
            return true;
        }
        protected virtual bool OnWmLButtonDown(ref Message msg)
        {
            // Tests the position sampled during the last paint, not the coordinates carried in the
            // message. A click outside the image returns false and stays unhandled.
            if (Bounds.Contains(mousePosition))
            {
                OnImageClick();
                return true;
            }
            return false;
        }
        protected virtual void OnImageClick()
        {
            if (clickAction != null)
                clickAction();
        }
        protected override void Draw(OverlayWindowCustomDrawContext context)
        {
            // DefaultDraw sets Handled. Once it has run, later DefaultDraw calls on the same
            // context, for example from other painters in a composite, draw nothing.
            context.DefaultDraw();
            // GetImage reads both bounds and mousePosition, so they must be refreshed before
            // DrawCore.
            CalcRects(context.DrawArgs);
            DrawCore(context);
            context.Handled = true;
        }
        protected virtual void DrawCore(OverlayWindowCustomDrawContext context)
        {
            context.DrawArgs.Cache.DrawImage(GetImage(), bounds);
        }
        protected virtual void CalcRects(OverlayLayeredWindowObjectInfoArgs drawArgs)
        {
            bounds = CalcImageBounds(drawArgs);
            mousePosition = drawArgs.ViewInfo.Owner.GetMousePosition();
        }
        protected virtual Rectangle CalcImageBounds(OverlayLayeredWindowObjectInfoArgs drawArgs)
        {
            // Uses the normal image's size even when the hover image is drawn, so a hover image of
            // a different size is scaled into this rectangle.
            return image.Size.AlignWith(drawArgs.Bounds).WithY(image.Height / 2);
        }
        #endregion
    }
}
