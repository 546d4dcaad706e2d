/*
 * Gives handlers the graphics arguments, view info, and the screen and source rectangles before
 * content is drawn; handlers cannot reassign any of these, since their setters are private.
 */
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace CYMENEX.XtraEditors
{
    public class BeforeContentDrawEventArgs : EventArgs
    {
        public BeforeContentDrawEventArgs(ControlGraphicsInfoArgs graphicsInfo, PictureEditViewInfo vi, RectangleF screen, RectangleF source)
        {
            this.GraphicsInfo = graphicsInfo;
            this.ScreenRect = screen;
            this.SourceRect = source;
            this.ViewInfo = vi;
        }

        public PictureEditViewInfo ViewInfo { get; private set; }
        public RectangleF ScreenRect { get; private set; }
        public RectangleF SourceRect { get; private set; }
        public ControlGraphicsInfoArgs GraphicsInfo { get; private set; }
        /// <summary>
        /// This is the only property with a public setter, so handlers can assign it; it stays null
        /// until one does.
        /// </summary>
        public ColorMatrix CustomColorMatrix { get; set; }
    }
}
