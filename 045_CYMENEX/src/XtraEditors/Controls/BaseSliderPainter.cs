/*
 * Paints a slider by drawing the base content, then the items, then the left and right arrows. The
 * items step is empty here and is filled in by subclasses. Each arrow is faded by the view info's
 * current opacity for that arrow.
 */
using System.Drawing.Imaging;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors.Controls {
	public class BaseSliderPainter : BaseControlPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			base.DrawContent(info);
			DrawItems(info);
			DrawArrows(info);
		}
		protected virtual void DrawArrows(ControlGraphicsInfoArgs info) {
			BaseSliderViewInfo vi = (BaseSliderViewInfo)info.ViewInfo;
			SkinElementInfo leftInfo = vi.GetLeftArrowInfo();
			// One ColorMatrix is shared: its alpha entry Matrix33 is set to the left opacity and
			// the left arrow is drawn before the value is overwritten for the right arrow.
			ColorMatrix cm = new ColorMatrix();
			cm.Matrix33 = vi.LeftArrowCurrentOpacity;
			leftInfo.ColorMatrix = cm;
			ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, leftInfo);
			SkinElementInfo rightInfo = vi.GetRightArrowInfo();
			cm.Matrix33 = vi.RightArrowCurrentOpacity;
			rightInfo.ColorMatrix = cm;
			ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, rightInfo);
		}
		protected virtual void DrawItems(ControlGraphicsInfoArgs info) {
		}
	}
}
