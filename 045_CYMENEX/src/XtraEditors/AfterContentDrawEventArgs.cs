/*
 * Carries the graphics arguments and picture-edit view info to handlers once content has been
 * drawn; both are set only in the constructor and are read-only afterward.
 */
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using System;

namespace CYMENEX.XtraEditors
{
    public class AfterContentDrawEventArgs : EventArgs
    {
        public AfterContentDrawEventArgs(ControlGraphicsInfoArgs graphicsInfo, PictureEditViewInfo vi)
        {
            this.GraphicsInfo = graphicsInfo;
            this.ViewInfo = vi;
        }

        public PictureEditViewInfo ViewInfo { get; private set; }
        public ControlGraphicsInfoArgs GraphicsInfo { get; private set; }
    }
}
