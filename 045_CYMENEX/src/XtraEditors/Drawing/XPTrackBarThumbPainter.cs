/*
 * Themed painter for a track bar thumb that picks its theme part from orientation and tick style
 * before each draw, and maps the object state to a theme state.
 */
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraEditors.Drawing
{
    public class XPTrackBarThumbPainter : XPObjectPainter
    {
        public XPTrackBarThumbPainter()
        {
            DrawArgs = new CYMENEX.Utils.WXPaint.WXPPainterArgs("trackbar", 0, 0);
        }
        protected override void UpdateDrawArgs(CYMENEX.Utils.Drawing.ObjectInfoArgs e)
        {
            base.UpdateDrawArgs(e);
            // e must be a TrackBarObjectInfoArgs, because the cast result is used without a null
            // check.
            TrackBarObjectInfoArgs args = e as TrackBarObjectInfoArgs;
            if (args.ViewInfo.Orientation == Orientation.Horizontal)
            {
                if (args.ViewInfo.TickStyle == TickStyle.Both)
                {
                    DrawArgs.PartId = 3;
                    return;
                }
                // With ticks on one side only, TopLeft selects one part, and any other style, such
                // as BottomRight or None, selects the other.
                DrawArgs.PartId = args.ViewInfo.TickStyle == TickStyle.TopLeft ? 5 : 4;
                return;
            }
            else
            {
                if (args.ViewInfo.TickStyle == TickStyle.Both)
                {
                    DrawArgs.PartId = 6;
                    return;
                }
                DrawArgs.PartId = (args.ViewInfo.TickStyle == TickStyle.TopLeft) ? 7 : 8;
            }
        }
        protected override int CalcThemeStateId(ObjectInfoArgs e)
        {
            if (e.State == CYMENEX.Utils.Drawing.ObjectState.Disabled)
            {
                return 5;
            }
            // Disabled and Focused are matched by equality, but Pressed and Hot are tested as
            // flags in this order. So Pressed|Hot gives 3 and Focused|Hot gives 2.
            if ((e.State & ObjectState.Pressed) != 0)
            {
                return 3;
            }
            if ((e.State & ObjectState.Hot) != 0)
            {
                return 2;
            }
            if (e.State == ObjectState.Focused)
            {
                return 4;
            }
            return 1;
        }
    }
}
