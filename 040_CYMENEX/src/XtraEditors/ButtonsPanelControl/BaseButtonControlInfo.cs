/*
 * Layout info for one button of the buttons panel control, built on the shared button info with
 * false passed to its base constructor.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonPanel;
using System.Drawing;

namespace CYMENEX.XtraEditors.ButtonsPanelControl
{
    public class BaseButtonControlInfo : BaseButtonInfo
    {
        public BaseButtonControlInfo(IBaseButton button)
            : base(button, false)
        {

        }

        public override void Calc(GraphicsCache cache, BaseButtonPainter painter, Point offset, Rectangle maxRect, bool isHorizontal)
        {
            // Forwards to the six-argument overload with true as the last argument, so every
            // five-argument call gets that fixed setting.
            Calc(cache, painter, offset, maxRect, isHorizontal, true);
        }
    }
}
