/*
 * Hot zone for drop-down-list content controls that inherits all list behaviour as is: the arrow
 * path, the editor toggling and the item list.
 */
using System.Drawing;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout
{
    public sealed class ContentControlDropDownListHotZone : ContentControlListHotZone
    {
        public ContentControlDropDownListHotZone(InnerRichEditControl richEditControl, ContentControlBase control, Color controlColor, Color backgroundColor, int parentWidth)
            :
            base(richEditControl, control, controlColor, backgroundColor, parentWidth)
        {
        }
    }
}
