/*
 * Holds an immutable pane: its pixel bounds, cell range, corner layout positions and pane position
 * flags. GetBorderBounds returns a copy of the bounds, grown by padding on the right or bottom
 * edge only when the pane sits there.
 */
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using System;
using System.Drawing;

namespace CYMENEX.SyvoRia.TileLayout {
	public class PaneBase : IPane {
		public PaneBase(Rectangle bounds, CellRange range, LayoutPosition topLeft, LayoutPosition bottomRight, PanePosition position) {
			this.Bounds = bounds;
			this.Range = range;
			this.TopLeft = topLeft;
			this.BottomRight = bottomRight;
			this.Position = position;
		}

		#region Properties
		public Rectangle Bounds { get; }
		public CellRange Range { get; }
		public LayoutPosition TopLeft { get; }
		public LayoutPosition BottomRight { get; }
		public PanePosition Position { get; }

		/// <summary>
		/// Rectangle is a struct, so the local copy is changed and Bounds stays as it was.
		/// </summary>
		public Rectangle GetBorderBounds(int padding) {
			Rectangle bounds = Bounds;
			if ((Position & PanePosition.Right) > 0)
				bounds.Width += padding;
			if ((Position & PanePosition.Bottom) > 0)
				bounds.Height += padding;
			return bounds;
		}
		#endregion
	}
}
