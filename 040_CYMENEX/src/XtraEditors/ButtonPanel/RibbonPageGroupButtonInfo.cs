/*
 * Ribbon page group button view info that reads its state from the button's group object info args
 * and lays out through the painter for the button's runtime type. Calc and CalcMinSize repeat the
 * same measuring steps: appearance and image update, then text and image sizes, interval, minimum
 * and content size. Calc then stretches one axis of the content to the painter's client rectangle
 * and places the bounds at the computed offset. CalcMinSize returns the bounds size for the
 * unstretched content.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonsPanelControl;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ButtonPanel
{
    public class RibbonPageGroupButtonInfo : GroupBoxButtonViewInfo
    {
        public RibbonPageGroupButtonInfo(IBaseButton button)
            : base(button, false)
        { }
        public override ObjectState State
        {
            get
            {
                var button = Button as RibbonPageGroupButton;
                if (button != null && button.GroupObjectInfoArgs != null)
                {
                    return button.GroupObjectInfoArgs.ButtonState;
                }
                return ObjectState.Normal;
            }
            // Assignments are ignored, and Normal is reported when the button or its group args
            // are missing.
            set { }
        }

        public override void Calc(GraphicsCache cache, BaseButtonPainter painter, Point offset, Rectangle maxRect, bool isHorizontal, bool calcIsLeft)
        {
            painter = painter.GetButtonPainter(Button.GetType());
            // Clearing these first means a hidden button, which returns on the next line, is left
            // with empty content, image and text rectangles.
            Content = ImageBounds = TextBounds = Rectangle.Empty;
            if (!Button.Properties.Visible) return;
            UpdatePaintAppearance(painter);
            UpdateActualImage(painter);
            bool hasText = CheckCaption(Button.Properties);
            bool hasImage = CheckImage(Button.Properties);
            Size textSize = GetTextSize(cache, hasText);
            Size imageSize = GetImageSize(hasImage);
            // Spacing is added only when both text and image have size; for example, a caption
            // with no image gives an interval of 0.
            int interval = (textSize.IsEmpty || imageSize.IsEmpty) ? 0 : GetImageToTextInterval(painter);
            Size minSize = GetMinSize(painter, hasText, hasImage);
            Size contSize = GetContentSize(textSize, imageSize, interval, minSize);
            // Bounds is set to maxRect before the client rectangle is requested, so the client
            // reflects the full available area.
            Bounds = maxRect;
            // Horizontal layout takes the client height and vertical layout takes the client
            // width; the other dimension keeps the measured content size.
            if (isHorizontal)
            {
                Rectangle client = painter.GetObjectClientRectangle(this);
                contSize.Height = client.Height;
            }
            else
            {
                Rectangle client = painter.GetObjectClientRectangle(this);
                contSize.Width = client.Width;
            }
            // Only the size of this result is used; the position comes from UpdateOffset on the
            // next line.
            Rectangle re = painter.CalcBoundsByClientRectangle(this, new Rectangle(Point.Empty, contSize));
            offset = UpdateOffset(offset, contSize, isHorizontal, calcIsLeft);
            Bounds = new Rectangle(offset, re.Size);
            // Content is read back after Bounds is final, so image and text are placed inside the
            // button's actual client area.
            Content = painter.GetObjectClientRectangle(this);
            CalcImageAndTextBounds(Content.Location, textSize, imageSize, interval, Content);
        }

        public override Size CalcMinSize(GraphicsCache cache, BaseButtonPainter painter)
        {
            painter = painter.GetButtonPainter(Button.GetType());
            UpdatePaintAppearance(painter);
            UpdateActualImage(painter);
            bool hasText = CheckCaption(Button.Properties);
            bool hasImage = CheckImage(Button.Properties);
            Size textSize = GetTextSize(cache, hasText);
            Size imageSize = GetImageSize(hasImage);
            int interval = (textSize.IsEmpty || imageSize.IsEmpty) ? 0 : GetImageToTextInterval(painter);
            Size minSize = GetMinSize(painter, hasText, hasImage);
            Size contSize = GetContentSize(textSize, imageSize, interval, minSize);
            // Unlike Calc, no axis is stretched here, so the result is the smallest bounds around
            // the measured content.
            Rectangle re = new Rectangle(Point.Empty, contSize);
            return painter.CalcBoundsByClientRectangle(this, re).Size;
        }
    }
}
