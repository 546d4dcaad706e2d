/*
 * View info for a group box expand button that gets its bounds from the painter registered for the
 * button's runtime type. It also moves the layout origin onto the image area before the base class
 * places image and text.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ButtonPanel
{
    public class GroupExpandButtonViewInfo : GroupBoxButtonViewInfo
    {
        public GroupExpandButtonViewInfo(IBaseButton button)
            : base(button, true)
        { }

        protected override Size CalcBoundByClientRectangle(BaseButtonPainter painter, Rectangle client)
        {
            painter = painter.GetButtonPainter(Button.GetType());
            return painter.CalcBoundsByClientRectangle(this, client).Size;
        }

        protected override void CalcImageAndTextBounds(Point offset, Size textSize, Size imageSize, int interval, Rectangle content)
        {
            // Content becomes the rectangle that Arrange returns for imageSize with MiddleCenter
            // alignment. Offset is reset to its corner, so the offset passed in is discarded.
            content = PlacementHelper.Arrange(imageSize, content, ContentAlignment.MiddleCenter);
            offset = content.Location;
            base.CalcImageAndTextBounds(offset, textSize, imageSize, interval, content);
        }
    }
}
