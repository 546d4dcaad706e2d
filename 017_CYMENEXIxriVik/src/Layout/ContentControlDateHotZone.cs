/*
 * Hot zone for date content controls that keeps the list zone's arrow path and toggle handling but
 * opens a date editor instead of a combo box.
 */
using System.Drawing;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout
{
    public sealed class ContentControlDateHotZone : ContentControlListHotZone
    {
        public ContentControlDateHotZone(InnerRichEditControl richEditControl, ContentControlBase control, Color controlColor, Color backgroundColor, int parentWidth)
            :
            base(richEditControl, control, controlColor, backgroundColor, parentWidth)
        {
        }

        public override void Activate()
        {
            // The editor gets the control's full width, including the parent width left of the
            // zone, plus the point of the last click recorded by the inherited toggle handler.
            RichEditControl.InnerContentControlInplaceEditor.ActivateDate(GetFullContentControlBounds(), PhysicalPoint);
        }
    }
}
