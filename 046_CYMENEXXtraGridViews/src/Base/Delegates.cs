/*
 * Declares the event-handler delegate types the base view layer uses. Each one takes the sender
 * and a matching event-args object that carries the event's data.
 */
namespace CYMENEX.XtraGrid.Views.Base {
	public delegate void RowGroupRowCellEventHandler(object sender, RowGroupRowCellEventArgs e);
	public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
	public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
	public delegate void UnboundExpressionEditorEventHandler(object sender, UnboundExpressionEditorEventArgs e);
	public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
}
