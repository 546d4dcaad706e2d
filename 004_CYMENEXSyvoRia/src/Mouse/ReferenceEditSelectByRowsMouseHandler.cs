/*
 * Mouse handling for picking whole rows or columns while a reference is edited. The row and column
 * handlers differ only in the default state they create. The shared abstract state turns a hit
 * test into an index, taken from a matching header box or else from the hit cell. It shows the
 * interval cursor only over a valid index. On mouse down it selects that single row or column and
 * switches to a continue-selection state. Each concrete state supplies the cursor, header type,
 * index, interval and next state.
 */
using System.Drawing;
using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

using HeaderTextBox = CYMENEX.SyvoRia.Layout.HeaderTextBox;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.Mouse {
	#region ReferenceEditSelectByRowsMouseHandler
	public class ReferenceEditSelectByRowsMouseHandler : SpreadsheetMouseHandler {
		public ReferenceEditSelectByRowsMouseHandler(ISpreadsheetControl control)
			: base(control) {
		}
		protected internal override MouseHandlerState CreateDefaultState() {
			return new ReferenceEditSelectByRowsMouseHandlerState(this);
		}
	}
	#endregion
	#region ReferenceEditSelectByColumnsMouseHandler
	public class ReferenceEditSelectByColumnsMouseHandler : SpreadsheetMouseHandler {
		public ReferenceEditSelectByColumnsMouseHandler(ISpreadsheetControl control)
			: base(control) {
		}
		protected internal override MouseHandlerState CreateDefaultState() {
			return new ReferenceEditSelectByColumnsMouseHandlerState(this);
		}
	}
	#endregion
	#region ReferenceEditSelectByIntervalsMouseHandlerState (abstract class)
	public abstract class ReferenceEditSelectByIntervalsMouseHandlerState : SpreadsheetMouseHandlerState {
		/// <summary>
		/// Sentinel meaning the hit yields no row or column.
		/// </summary>
		protected static int InvalidIntervalIndex = -1;
		protected ReferenceEditSelectByIntervalsMouseHandlerState(SpreadsheetMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		protected override void OnMouseMoveCore(PortableMouseEventArgs e, Point physicalPoint, SpreadsheetHitTestResult hitTest) {
			base.OnMouseMoveCore(e, physicalPoint, hitTest);
			// Outside any usable header or cell the default cursor is shown, so the interval
			// cursor appears only where a click would select.
			if (CalculateIntervalIndex(hitTest) == InvalidIntervalIndex)
				SetMouseCursor(SpreadsheetCursors.Default);
			else
				SetMouseCursor(Cursor);
		}
		public override void OnMouseDown(PortableMouseEventArgs e) {
			// Mouse down runs its own page hit test on the event location.
			SpreadsheetHitTestResult hitTest = Control.InnerControl.ActiveView.CalculatePageHitTest(e.Location);
			int intervalIndex = CalculateIntervalIndex(hitTest);
			// A click that yields no interval is ignored; nothing is selected and the state stays.
			if (intervalIndex == InvalidIntervalIndex)
				return;
			// The selection change and the state switch share one model update. It is closed in
			// finally even if either throws.
			DocumentModel.BeginUpdate();
			try {
				Worksheet sheet = DocumentModel.ActiveSheet;
				CellIntervalRange interval = CreateInterval(sheet, intervalIndex);
				sheet.ReferenceEditSelection.SetSelection(interval);
				MouseHandlerState newState = CreateIntervalMouseHandlerState();
				// The click location goes to the state switch along with the new state.
				MouseHandler.SwitchStateCore(newState, e.Location);
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// A header box of the matching type supplies its ModelIndex. Otherwise a hit valid at cell
		/// level gives the cell's row or column: a cell at row 4, column 2 gives 4 for rows and 2
		/// for columns. A header of the wrong type falls through to this cell check. A null or
		/// invalid hit gives -1.
		/// </summary>
		int CalculateIntervalIndex(SpreadsheetHitTestResult hitTest) {
			if (hitTest == null)
				return InvalidIntervalIndex;
			HeaderTextBox headerBox = hitTest.HeaderBox;
			if (headerBox != null && IsValidHeaderBox(headerBox))
				return headerBox.ModelIndex;
			return hitTest.IsValid(DocumentLayoutDetailsLevel.Cell) ? GetIntervalIndex(hitTest.CellPosition) : InvalidIntervalIndex;
		}
		protected abstract IPortableCursor Cursor { get; }
		protected abstract bool IsValidHeaderBox(HeaderTextBox headerBox);
		protected abstract int GetIntervalIndex(CellPosition position);
		protected abstract CellIntervalRange CreateInterval(Worksheet sheet, int intervalIndex);
		protected abstract ContinueSelectionMouseHandlerStateBase CreateIntervalMouseHandlerState();
	}
	#endregion
	#region ReferenceEditSelectByRowsMouseHandlerState
	public class ReferenceEditSelectByRowsMouseHandlerState : ReferenceEditSelectByIntervalsMouseHandlerState {
		public ReferenceEditSelectByRowsMouseHandlerState(ReferenceEditSelectByRowsMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		protected override IPortableCursor Cursor {
			// The row cursor is loaded through SpreadsheetCursors with the owner control.
			get { return SpreadsheetCursors.LoadCursor(SpreadsheetCursorType.SelectRow, Control.InnerControl.Owner); }
		}
		protected override bool IsValidHeaderBox(HeaderTextBox headerBox) {
			return (headerBox.BoxType == HeaderBoxType.RowHeader);
		}
		protected override int GetIntervalIndex(CellPosition position) {
			return position.Row;
		}
		protected override CellIntervalRange CreateInterval(Worksheet sheet, int intervalIndex) {
			// Start and end are both the same absolute index, so the range is one row; index 4
			// gives rows 4 to 4.
			return CellIntervalRange.CreateRowInterval(sheet, intervalIndex, PositionType.Absolute, intervalIndex, PositionType.Absolute);
		}
		protected override ContinueSelectionMouseHandlerStateBase CreateIntervalMouseHandlerState() {
			// After the first row is picked, dragging continues in a row-selection state.
			return new ContinueSelectionByRowsMouseHandlerState(MouseHandler);
		}
	}
	#endregion
	#region ReferenceEditSelectByColumnsMouseHandlerState
	public class ReferenceEditSelectByColumnsMouseHandlerState : ReferenceEditSelectByIntervalsMouseHandlerState {
		public ReferenceEditSelectByColumnsMouseHandlerState(ReferenceEditSelectByColumnsMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		protected override IPortableCursor Cursor {
			get {
                // The column cursor is the down arrow from OfficeCursors, sized using the owner's
                // system and device DPI.
                var dpiProvider = Control.InnerControl.Owner;
                return OfficeCursors.LoadCursor(OfficeCursorType.DownArrow, dpiProvider.SystemDpi, dpiProvider.DeviceDpi);
			}
		}
		protected override bool IsValidHeaderBox(HeaderTextBox headerBox) {
			return (headerBox.BoxType == HeaderBoxType.ColumnHeader);
		}
		protected override int GetIntervalIndex(CellPosition position) {
			return position.Column;
		}
		protected override CellIntervalRange CreateInterval(Worksheet sheet, int intervalIndex) {
			// One absolute column, from intervalIndex to itself, like the row case.
			return CellIntervalRange.CreateColumnInterval(sheet, intervalIndex, PositionType.Absolute, intervalIndex, PositionType.Absolute);
		}
		protected override ContinueSelectionMouseHandlerStateBase CreateIntervalMouseHandlerState() {
			// Column picks continue in a column-selection state.
			return new ContinueSelectionByColumnsMouseHandlerState(MouseHandler);
		}
	}
	#endregion
}
