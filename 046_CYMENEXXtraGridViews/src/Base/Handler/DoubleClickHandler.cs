/*
 * Delegate type for double-click callbacks that get only the mouse event arguments and no sender.
 */
namespace CYMENEX.XtraGrid.Views.Base.Handler {
	using System.Windows.Forms;
	using CYMENEX.XtraGrid.Views.Grid.ViewInfo;

	public delegate void DoubleClickHandler(MouseEventArgs e);
}
