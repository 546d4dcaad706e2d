/*
 * Paints a marker kind preview inside the property grid swatch, using the edited marker's star
 * point count and a black outline. If the grid instance is not a MarkerBase, nothing is drawn.
 */
namespace CYMENEX.XtraCharts.Design
{
    using System.Drawing;
    using System.Drawing.Design;
    using System.ComponentModel;
    using CYMENEX.XtraCharts.Native;

	[ToolboxItem(false)]
	public class MarkerKindEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			Rectangle rect = e.Bounds;
			// Shrinks the swatch by 2 pixels per side; a 20×14 bound becomes 16×10 at offset
			// (2,2).
			rect.Inflate(-2, -2);
			MarkerBase marker = e.Context.Instance as MarkerBase;
			if (marker != null)
			{
				ChartRenderer renderer = DrawingUtils.CreateChartRenderer(new GdiChartGraphics(e.Graphics, null));
				MarkerBase.Render(renderer, (MarkerKind)e.Value, marker.StarPointCount, rect, null, Color.Black, Color.Empty, Color.Empty, 1);
				renderer.Present();
			}
		}
	}
}
