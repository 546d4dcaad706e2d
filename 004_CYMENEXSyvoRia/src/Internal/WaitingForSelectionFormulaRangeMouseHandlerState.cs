/*
 * Handles the mouse while the in-place editor is picking a formula reference range, and puts the
 * editor into reference mode as soon as the state is created. On mouse down it either hands the
 * click back to the default state or hit-tests the point. It then moves to a column, row or cell
 * range-selection state, each given the cell being edited.
 */
using CYMENEX.Portable.Input;
using CYMENEX.Spreadsheet.Shared;
using CYMENEX.Utils.KeyboardHandler;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Mouse;
using CYMENEX.SyvoRia.Model;
using System.Drawing;

namespace CYMENEX.SyvoRia.Internal {
    public class WaitingForSelectionFormulaRangeMouseHandlerState : InplaceEditorDefaultMouseHandlerState {
        readonly CellPosition activeCell;

        public WaitingForSelectionFormulaRangeMouseHandlerState(InplaceEditorMouseHandler mouseHandler, CellPosition activeCell)
            : base(mouseHandler) {
            this.activeCell = activeCell;
            InplaceEditor.SetEditReferenceMode();
        }

        public override void OnMouseDown(PortableMouseEventArgs e) {
            // A modal message blocks all mouse input, and a click consumed by a hot zone goes no
            // further.
            if (IsModalMessageShown)
                return;

            if (HandleHotZoneMouseDown(e))
                return;
            // If reference mode has ended, the handler falls back to the default state and replays
            // the stored screen mouse arguments, so this click is still processed.
            if (!InplaceEditor.IsEditReferenceMode) {
                MouseHandler.SwitchToDefaultState();
                MouseHandler.OnMouseDown(MouseHandler.ScreenMouseEventArgs);
            }
            else {
                // Holding Ctrl starts a multi-selection before the hit test, so the next state
                // selects as part of it.
                if (KeyboardHandler.IsControlPressed)
                    InplaceEditor.BeginMultiSelection();

                var mousePosition = new Point(e.X, e.Y);
                SpreadsheetHitTestResult hitTestResult = CalculateHitTest(mousePosition);
                // If the hit-test result fails validation, the click is dropped and this state
                // stays active.
                if (ValidateHitTestResult(hitTestResult))
                    MouseHandler.SwitchStateCore(GetMouseHandlerState(hitTestResult), mousePosition);
            }
        }

        /// <summary>
        /// The three factory overrides all pass the active cell saved in the constructor to the new
        /// selection state.
        /// </summary>
        protected override SelectColumnsFormulaRangeMouseHandlerState GetColumnsMouseHandlerState(SpreadsheetHitTestResult hitTestResult) {
            return new SelectColumnsFormulaRangeMouseHandlerState((SpreadsheetMouseHandler)MouseHandler, hitTestResult, activeCell);
        }

        protected override SelectRowsFormulaRangeMouseHandlerState GetRowsMouseHandlerState(SpreadsheetHitTestResult hitTestResult) {
            return new SelectRowsFormulaRangeMouseHandlerState((SpreadsheetMouseHandler)MouseHandler, hitTestResult, activeCell);
        }

        protected override SelectCellsFormulaRangeMouseHandlerState GetCellsMouseHandlerState(SpreadsheetHitTestResult hitTestResult) {
            return new SelectCellsFormulaRangeMouseHandlerState((SpreadsheetMouseHandler)MouseHandler, hitTestResult, activeCell);
        }

    }
}
