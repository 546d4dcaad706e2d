/*
 * Fill style that paints the bounds with the single color passed at render time.
 */
using System.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;
namespace CYMENEX.XtraTreeMap {
	public class SolidFillStyle : FillStyleBase {
		protected internal override void Render(IRenderer renderer, Rectangle bounds, Color color) {
			renderer.FillRectangle(bounds, color);
		}
	}
}
