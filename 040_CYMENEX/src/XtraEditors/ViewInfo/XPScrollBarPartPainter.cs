/*
 * Draws one part of the "scrollbar" theme class. The part id comes from the arguments, and the
 * state is computed as for a button.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.WXPaint;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class XPScrollBarPartPainter : XPObjectPainter {
		public XPScrollBarPartPainter()
			: base() {
			DrawArgs = new WXPPainterArgs("scrollbar", 0, 0);
		}
		protected override void UpdateDrawArgs(ObjectInfoArgs e) {
			base.UpdateDrawArgs(e);
			// The arguments must be XPScrollBarPartInfoArgs; any other type fails here.
			DrawArgs.PartId = (e as XPScrollBarPartInfoArgs).PartId;
		}
		protected override int CalcThemeStateId(ObjectInfoArgs e) {
			return CalcButtonStateId(e);
		}
	}
}
