/*
 * Lists spreadsheet cursor kinds, covering selection, range dragging, diagonal resizing, item
 * dragging and unhiding.
 */
namespace CYMENEX.SyvoRia.Utils {
	public enum SpreadsheetCursorType {
		SmallCross,
		SelectRow,
		DragRange,
		ResizeNWSE,
		ResizeNESW,
		DragItemNone,
		DragItemMove,
		DragItemRemove,
		UnhideColumn,
		UnhideRow
	}
}
