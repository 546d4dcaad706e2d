/*
 * Shows a hatch style value as a black-on-white hatched swatch; null or non-HatchStyle values get
 * the default painting.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace CYMENEX.XtraCharts.Design {
	[ToolboxItem(false)]
	public class HatchStyleTypeEditor : UITypeEditor {
		public override bool GetPaintValueSupported(ITypeDescriptorContext context) {
			return true;
		}
		public override void PaintValue(PaintValueEventArgs e) {
			if(e.Value == null || !(e.Value is HatchStyle)) {
				base.PaintValue(e);
				return;
			}
			using(Brush brush = new HatchBrush((HatchStyle)e.Value, Color.Black, Color.White))
				e.Graphics.FillRectangle(brush, e.Bounds);
		}
	}
}
