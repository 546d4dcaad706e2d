/*
 * Hot zone for combo-box content controls that reuses every list behaviour unchanged: the downward
 * arrow path, the toggled inplace editor and the item list.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Layout
{
    public sealed class ContentControlComboBoxHotZone : ContentControlListHotZone
    {
        public ContentControlComboBoxHotZone(InnerRichEditControl richEditControl, ContentControlBase control, Color controlColor, Color backgroundColor, int parentWidth)
            :
            base(richEditControl, control, controlColor, backgroundColor, parentWidth)
        {
        }
    }
}
