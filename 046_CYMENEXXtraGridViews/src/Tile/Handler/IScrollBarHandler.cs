/*
 * Input contract for a scroll bar: key down, mouse down, move, up and wheel, and mouse enter and
 * leave.
 */
namespace CYMENEX.XtraGrid.Views.Tile.Handler {
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using CYMENEX.LookAndFeel;

	public interface IScrollBarHandler {
		void OnKeyDown(KeyEventArgs e);
		void OnMouseDown(MouseEventArgs e);
		void OnMouseMove(MouseEventArgs e);
		void OnMouseUp(MouseEventArgs e);
		void OnMouseWheel(MouseEventArgs e);
		void OnMouseEnter();
		void OnMouseLeave();
	}
}
