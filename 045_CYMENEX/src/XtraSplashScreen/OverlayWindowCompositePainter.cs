namespace CYMENEX.XtraSplashScreen
{
    #region Using Directives
    using CYMENEX.Utils;
    using System.Windows.Forms;
    #endregion
    ///<summary>
    ///Represents a composite overlay window painter.
    ///</summary>
    public sealed class OverlayWindowCompositePainter : OverlayWindowPainterBase
    {
        private readonly IOverlayWindowPainter[] customPainters;
        ///<summary>
        ///Initializes a new instance of the <see cref="OverlayWindowCompositePainter"/> class.
        ///</summary>
        ///<param name="customPainters">An array of the <see cref="IOverlayWindowPainter"/> objects that represent the window painters.</param>
        public OverlayWindowCompositePainter(params IOverlayWindowPainter[] customPainters)
        {
            // The array itself must not be null. Its elements are not checked, so a null entry
            // fails when it is used.
            Guard.ArgumentNotNull(customPainters, "customPainters");
            this.customPainters = customPainters;
        }
        #region Overrides
        /// <summary>
        /// Painters are asked in array order, and the first one that returns true consumes the
        /// message; the painters after it never see it.
        /// </summary>
        protected override bool ProcessMessage(ref Message msg)
        {
            for (int i = 0; i < customPainters.Length; i++)
            {
                if (customPainters[i].ProcessMessage(ref msg))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// All painters draw in order on the same context. Because DefaultDraw runs only once per
        /// context, only the first painter to call it triggers the default drawing.
        /// </summary>
        protected override void Draw(OverlayWindowCustomDrawContext context)
        {
            for (int i = 0; i < customPainters.Length; i++)
            {
                customPainters[i].Draw(context);
            }
        }
        #endregion
    }
}
