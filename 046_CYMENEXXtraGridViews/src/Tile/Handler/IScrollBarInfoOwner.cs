/*
 * Contract for a scroll bar's host: point conversion, bounds, repaint, orientation, right-to-left
 * direction, look and feel, and a visibility mode.
 */
namespace CYMENEX.XtraGrid.Views.Tile.Handler {
	using System.Drawing;
	using CYMENEX.LookAndFeel;

	public interface IScrollBarInfoOwner {
		Point PointToClient(Point point);
		Rectangle Bounds { get; }
		void Invalidate();
		bool IsHorizontal { get; }
		bool IsRightToLeft { get; }
		UserLookAndFeel GetLookAndFeel();
		ScrollBarVisibility ScrollBarVisibility { get; }
	}
	public enum ScrollBarVisibility {
		Disabled,
		Hidden,
		Auto,
		Visible
	}
}
