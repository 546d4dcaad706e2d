/*
 * Draws an XP-themed thumb in two layers. The base painter draws the thumb body with part 2 or 3,
 * and a second part, 8 or 9, is then drawn over it.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class XPScrollBarThumbPainter : ScrollBarThumbPainterBase {
		public override void DrawObject(ObjectInfoArgs e) {
			base.DrawObject(e);
			ScrollBarThumbInfoArgs thumbInfoArgs = e as ScrollBarThumbInfoArgs;
			// Horizontal thumbs use part 8 for the overlay, vertical ones part 9.
			int partId = (thumbInfoArgs.ScrollBarType == ScrollBarType.Horizontal) ? 8 : 9;
			XPScrollBarPartInfoArgs partArgs = new XPScrollBarPartInfoArgs(e.Cache, e.Bounds, e.State, partId);
			Rectangle minrect = ButtonPainter.CalcObjectMinBounds(partArgs);
			// The overlay is skipped unless the thumb is larger than the part's minimum size in
			// both width and height.
			if (e.Bounds.Width <= minrect.Width) return;
			if (e.Bounds.Height <= minrect.Height) return;
			ButtonPainter.DrawObject(partArgs);
		}
		protected override ObjectPainter CreateButtonPainter() {
			return new XPScrollBarPartPainter();
		}
		protected override ObjectInfoArgs CreateInfoArgs(ObjectInfoArgs e) {
			ScrollBarThumbInfoArgs thumbInfoArgs = e as ScrollBarThumbInfoArgs;
			// Part id 2 for horizontal thumbs and 3 for vertical ones.
			int partId = (thumbInfoArgs.ScrollBarType == ScrollBarType.Horizontal) ? 2 : 3;
			return new XPScrollBarPartInfoArgs(e.Cache, e.Bounds, e.State, partId);
		}
		protected override bool CanBePressed { get { return true; } }
	}
}
