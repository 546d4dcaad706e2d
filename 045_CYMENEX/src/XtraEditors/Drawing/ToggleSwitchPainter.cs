/*
 * Paints a toggle switch: the base edit drawing runs first, then the check view info is handed to
 * its check painter. The parent background is painted over the whole edit bounds.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Drawing {
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using ViewInfo;
    using CYMENEX.Utils;
    using CYMENEX.Skins;
    using Utils.Drawing;
    using Utils.Drawing.Helpers;
    using XtraEditors.Repository;

    public class ToggleSwitchPainter : BaseEditPainter {
        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            base.DrawContent(info);
            this.DrawCheck(info);
        }

        public override void Draw(ControlGraphicsInfoArgs info) {
            base.Draw(info);
        }
        
        protected override void DrawParentBackground(BaseEditViewInfo vi, GraphicsCache cache) {
            DrawParentBackground(vi, cache, vi.Bounds);
        }
        /// <summary>
        /// The check info holds the current cache only for this call. The finally block clears it
        /// and restores CaptionRect even if drawing throws, so the painter's changes to it do not
        /// persist.
        /// </summary>
        protected virtual void DrawCheck(ControlGraphicsInfoArgs info){
            BaseCheckEditViewInfo checkViewInfo = info.ViewInfo as BaseCheckEditViewInfo;
            checkViewInfo.CheckInfo.Cache = info.Cache;
            checkViewInfo.CheckInfo.IsDrawOnGlass = info.IsDrawOnGlass;
            var rect = checkViewInfo.CheckInfo.CaptionRect;
            try {
                checkViewInfo.CheckPainter.DrawObject(checkViewInfo.CheckInfo);
            } finally {
                checkViewInfo.CheckInfo.Cache = null;
                checkViewInfo.CheckInfo.CaptionRect = rect;
            }
        }
    }
}

#pragma warning restore 1591
