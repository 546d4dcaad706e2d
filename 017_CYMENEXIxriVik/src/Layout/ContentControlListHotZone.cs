/*
 * Base for list-style content control zones. It draws a downward arrow, and a click toggles the
 * combo-box inplace editor through the editor control. The parameterless Activate then opens the
 * combo box at the stored click point, filled with a copy of the control's items.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout
{
    public abstract class ContentControlListHotZone : ContentControlHotZone
    {
        const int ArrowDefaultWidth = 52;

        /// <summary>
        /// Black arrow, unlike the empty colour the base class uses by default.
        /// </summary>
        public override Color PathColor { get { return Color.Black; } }

        protected ContentControlListHotZone(InnerRichEditControl richEditControl, ContentControlBase control, Color controlColor, Color backgroundColor, int parentWidth)
            :
            base(richEditControl, control, controlColor, backgroundColor, parentWidth)
        {
        }

        public override GraphicsPath GetPath()
        {
            int arrowWidth = ArrowDefaultWidth;
            // Half the arrow width, so with the default of 52 the arrow spans 104 by 52 units.
            int arrowHeight = arrowWidth / 2;
            Point center = RectangleUtils.CenterPoint(Bounds);
            GraphicsPath path = new GraphicsPath();
            // These points form a triangle: top edge from (cx-52, cy-26) to (cx+52, cy-26), down
            // to the tip (cx, cy+26), and CloseFigure draws the edge back to the start.
            path.AddLine(center.X - arrowWidth, center.Y - arrowHeight, center.X + arrowWidth, center.Y - arrowHeight);
            path.AddLine(center.X + arrowWidth, center.Y - arrowHeight, center.X, center.Y + arrowHeight);
            path.CloseFigure();
            return path;
        }

        public override void Activate(CYMENEX.IxriVik.Mouse.RichEditMouseHandler handler, RichEditHitTestResultCore result)
        {
            // The point must be stored before the toggle, because activating the editor can lead
            // to Activate(), which reads PhysicalPoint.
            PhysicalPoint = result.PhysicalPoint;
            if (RichEditControl.IsContentControlComboBoxInplaceEditorActive)
                RichEditControl.DeactivateContentControlComboBoxInplaceEditor();
            else
                RichEditControl.ActivateContentControlComboBoxInplaceEditor();
        }

        public override void Activate()
        {
            ContentControlComboBoxInplaceValueStorage storage = GetValuesStorage();
            RichEditControl.InnerContentControlInplaceEditor.ActivateComboBox(GetFullContentControlBounds(), PhysicalPoint, storage);
        }

        ContentControlComboBoxInplaceValueStorage GetValuesStorage()
        {
            ContentControlComboBoxInplaceValueStorage result = new ContentControlComboBoxInplaceValueStorage();
            ListContentControl list = (ListContentControl)Control;
            // Copying the items means the placeholder added below never reaches the control's own
            // item list.
            List<CYMENEX.IxriVik.Model.ContentControlListItem> values = new List<CYMENEX.IxriVik.Model.ContentControlListItem>(list.Items);
            result.ContentControlComboBoxInplaceAllowedValues = values;
            // An empty list gets a placeholder item, so the call to First() below always finds an
            // element instead of throwing.
            if (values.Count == 0)
                result.ContentControlComboBoxInplaceAllowedValues.Add(new CYMENEX.IxriVik.Model.ContentControlListItem(list, string.Empty, "(no entries)"));
            // The first allowed value starts out as the active value, whatever the control
            // currently shows.
            result.ContentControlComboBoxInplaceActiveValue = result.ContentControlComboBoxInplaceAllowedValues.First();
            return result;
        }
    }
}
