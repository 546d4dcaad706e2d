/*
 * Draws a preview swatch for gradient mode values in a property grid. It asks the edited element's
 * gradient fill options for a painter for the mode. If that works, it fills the bounds black to
 * white; otherwise it falls back to the default painting.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts.Design {
	[ToolboxItem(false)]
	public abstract class GradientModeEditorBase<TGradientMode> : UITypeEditor {
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
			return true;
		}
		public override void PaintValue(PaintValueEventArgs e) {
			if(e.Value != null) {
				// Subclasses override GetChartElementInstance when the grid instance is not itself
				// the fill options object.
				IGradientFillOptions<TGradientMode> options = GetChartElementInstance(e.Context.Instance) as IGradientFillOptions<TGradientMode>;
				if(options != null) {
					IGradientPainter gradientFiller = options.GetPainter((TGradientMode)e.Value, null);
					if(gradientFiller != null) {
						gradientFiller.FillPolygon(e.Graphics, new RectanglePolygon(e.Bounds), Color.Black, Color.White);
						return;
					}
				}
			}
			base.PaintValue(e);
		}
		protected virtual object GetChartElementInstance(object designerInstance) {
			return designerInstance;
		}
	}
}
