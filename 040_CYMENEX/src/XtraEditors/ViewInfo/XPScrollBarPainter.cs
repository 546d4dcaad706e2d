/*
 * Paints a scroll bar through the XP theme. Button and thumb painting go to the XP button and
 * thumb painters. The track areas before and after the thumb are drawn by one shared part painter,
 * which receives a theme part id chosen from orientation and side.
 */
using CYMENEX.Utils.Drawing;
using System.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class XPScrollBarPainter : ScrollBarPainterBase {
		/// <summary>
		/// Created once in the constructor and reused for every track-area draw.
		/// </summary>
		XPScrollBarPartPainter partPainter;
		public XPScrollBarPainter()
			: base() {
			partPainter = new XPScrollBarPartPainter();
		}
		protected override ObjectPainter CreateScrollBarButtonPainter() {
			return new XPScrollBarButtonPainter();
		}
		protected override ObjectPainter CreateScrollBarThumbPainter() {
			return new XPScrollBarThumbPainter();
		}
		/// <summary>
		/// Normal track areas are drawn with ObjectState.Normal; only the part id differs between
		/// the increase and decrease sides.
		/// </summary>
		protected override void DrawNormalScrollArea(ScrollBarInfoArgs e, Rectangle bounds, bool isInc) {
			if (isInc) {
				XPScrollBarPartInfoArgs xpInfoArgs = new XPScrollBarPartInfoArgs(e.Cache, bounds, ObjectState.Normal,
					GetScrollBarPartId(e, true));
				partPainter.DrawObject(xpInfoArgs);
				return;
			}
			XPScrollBarPartInfoArgs xpInfoArgs2 = new XPScrollBarPartInfoArgs(e.Cache, bounds, ObjectState.Normal,
				GetScrollBarPartId(e, false));
			partPainter.DrawObject(xpInfoArgs2);
		}
		/// <summary>
		/// Same as the normal case, but the state is Pressed.
		/// </summary>
		protected override void DrawPressedScrollArea(ScrollBarInfoArgs e, Rectangle bounds, bool isInc) {
			if (isInc) {
				XPScrollBarPartInfoArgs xpInfoArgs = new XPScrollBarPartInfoArgs(e.Cache, bounds, ObjectState.Pressed,
					GetScrollBarPartId(e, true));
				partPainter.DrawObject(xpInfoArgs);
				return;
			}
			XPScrollBarPartInfoArgs xpInfoArgs2 = new XPScrollBarPartInfoArgs(e.Cache, bounds, ObjectState.Pressed,
				GetScrollBarPartId(e, false));
			partPainter.DrawObject(xpInfoArgs2);
		}
		/// <summary>
		/// Horizontal bars use part id 4 for the increase side and 5 for the decrease side.
		/// Vertical bars use 6 and 7.
		/// </summary>
		private int GetScrollBarPartId(ScrollBarInfoArgs e, bool isInc) {
			if (e.ScrollBar.ScrollBarType == ScrollBarType.Horizontal) {
				if (isInc)
					return 4;
				return 5;
			}
			if (isInc)
				return 6;
			return 7;
		}
	}
}
