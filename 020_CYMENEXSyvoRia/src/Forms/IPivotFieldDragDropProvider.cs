/*
 * Contract for dragging a pivot field item: start from a box type and position, report the drag
 * state and cursor at a screen point, and end the drag.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.DragDrop;

namespace CYMENEX.SyvoRia.Forms {
	public interface IPivotFieldDragDropProvider {
		void DoDragDrop(PivotFieldListPanelBoxType initialBoxType, int initialPosition, PivotFieldViewInfo selectedItem, Point screenPoint);
		void EndDrag(Point screenPoint);
		string DraggingItemCaption { get; }
		DragState GetDragState(Point screenPoint);
		Cursor GetDragCursor(DragState state);
	}
}
