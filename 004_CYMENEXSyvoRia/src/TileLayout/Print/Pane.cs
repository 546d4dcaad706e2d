/*
 * A print pane whose border bounds add padding to the width of left panes and to X otherwise, and
 * to the height of top panes and to Y otherwise.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout.Print;

public class Pane : PaneBase
{
	public Pane(Rectangle bounds, CellRange range, LayoutPosition topLeft, LayoutPosition bottomRight, PanePosition position)
		: base(bounds, range, topLeft, bottomRight, position)
	{
	}

	public RectangleF GetBorderBounds(float padding)
	{
		RectangleF result = Bounds;
		if ((Position & PanePosition.Left) != 0)
			result.Width += padding;
		else
			result.X += padding;

		if ((Position & PanePosition.Top) != 0)
			result.Height += padding;
		else
			result.Y += padding;
		return result;
	}
}
