/*
 * Paints the base control content first, then draws the slider image at the view info's
 * SliderBounds, skipping the image when none is set.
 */
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors.ColorWheel
{
    public class ColorSliderPainter : BaseControlPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            base.DrawContent(info);
            var viewInfo = (ColorSliderViewInfo)info.ViewInfo;
            if (viewInfo.SliderImage != null)
            {
                info.Graphics.DrawImage(viewInfo.SliderImage, viewInfo.SliderBounds);
            }
        }
    }
}
