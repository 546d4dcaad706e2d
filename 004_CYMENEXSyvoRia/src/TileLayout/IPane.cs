/*
 * Declares a pane with bounds, a cell range, top-left and bottom-right layout positions, and
 * border bounds for a given padding.
 */
namespace CYMENEX.SyvoRia.TileLayout {
	using System;
	using System.Drawing;
	using CYMENEX.SyvoRia.Model;

	public interface IPane {
		Rectangle Bounds { get; }
		CellRange Range { get; }
		LayoutPosition TopLeft { get;}
		LayoutPosition BottomRight { get; }
		Rectangle GetBorderBounds(int padding);
	}
}
