using CYMENEX.XtraEditors;
namespace CYMENEX.XtraSplashScreen
{
    #region Using Directives
    #endregion
    ///<summary>
    ///Provides information about the current custom draw context.
    ///</summary>
    public class OverlayWindowCustomDrawContext
    {
        private readonly OverlayLayeredWindowObjectInfoArgs drawArgs;
        private readonly OverlayLayeredWindowDrawEventHandler draw;
        private readonly OverlayLayeredWindowDrawEventHandler drawBackground;
        private readonly OverlayLayeredWindowDrawEventHandler drawImage;
        private bool handled;
        /// <summary>
        /// The three delegates are supplied by the caller and stored as given; DrawBackground and
        /// DrawImage invoke theirs without a null check.
        /// </summary>
        internal OverlayWindowCustomDrawContext(OverlayLayeredWindowDrawEventHandler draw, OverlayLayeredWindowDrawEventHandler drawBackground,
            OverlayLayeredWindowDrawEventHandler drawImage, OverlayLayeredWindowObjectInfoArgs drawArgs)
        {
            this.drawArgs = drawArgs;
            this.handled = false;
            this.draw = draw;
            this.drawBackground = drawBackground;
            this.drawImage = drawImage;
        }
        ///<summary>
        /// Gets or sets whether the OverlayWindow is painted or not.
        ///</summary>
        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }
        ///<summary>
        /// Invokes the default draw action.
        ///</summary>
        public void DefaultDraw()
        {
            // Runs the default drawing at most once per context: the first call sets Handled, so
            // later calls from other painters do nothing.
            if (draw != null && !Handled)
            {
                // Handled is set before drawing, so a re-entrant DefaultDraw from inside the
                // delegate returns at once.
                Handled = true;
                draw(DrawArgs);
            }
        }
        ///<summary>
        /// Draws default background.
        ///</summary>
        public void DrawBackground()
        {
            drawBackground(DrawArgs);
        }
        ///<summary>
        /// Draws default image.
        ///</summary>
        public void DrawImage()
        {
            drawImage(DrawArgs);
        }
        ///<summary>
        /// Gets the overlay window draw arguments.
        ///</summary>
        public OverlayLayeredWindowObjectInfoArgs DrawArgs
        {
            get { return drawArgs; }
        }
    }
}
