/*
 * Handles a drag whose data comes from outside the editor, tracking the pointer and deciding
 * whether the drop can be taken. During drag-over it hit-tests the nearest character, stores the
 * table under the pointer on the mouse handler and, when hover is on, refreshes hover and the
 * table controller. ContinueDrag and CommitDrag try the base class first and fall back to a
 * paste-load-from-file command only when the base rejects the data.
 */
using CYMENEX.Office.Commands.Internal;
using CYMENEX.Portable.Input;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Layout;
using System.Drawing;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Layout.TableLayout;
namespace CYMENEX.IxriVik.Mouse {
    #region DragExternalContentMouseHandlerState
    public class DragExternalContentMouseHandlerState : DragContentStandardMouseHandlerStateBase {
        public DragExternalContentMouseHandlerState(RichEditMouseHandler mouseHandler)
            : base(mouseHandler) {
        }
        public override void OnDragOver(PortableDragEventArgs e) {
            base.OnDragOver(e);
            Point point = new Point(e.X, e.Y);
            RichEditHitTestResultCore hitTestResult = CalculateNearestCharacterHitTest(point, ActivePieceTable);
            // The table info is set here but not cleared, so it keeps the last table passed over
            // until OnDragLeave resets it.
            if (hitTestResult != null && hitTestResult.TableCell != null)
                MouseHandler.TableViewInfo = hitTestResult.TableCell.TableViewInfo;
            if (UseHover) {
                UpdateHover(hitTestResult);
                UpdateTableViewInfoController(point, hitTestResult);
            }
        }
        protected internal virtual void UpdateTableViewInfoController(Point physicalPoint, RichEditHitTestResultCore hitTestResult) {
            TableViewInfoController tableController = Control.InnerControl.ActiveView.TableController;
            // When the active view has no table controller, the update is skipped.
            if (tableController != null)
                tableController.Update(physicalPoint, hitTestResult);
        }
        public override void OnDragLeave() {
            MouseHandler.SwitchToDefaultState();
            MouseHandler.TableViewInfo = null;
        }
        protected internal override PortableDragDropEffects CalculateDragDropEffects() {
            // External data is always offered as a copy, never a move.
            return PortableDragDropEffects.Copy;
        }
        protected internal override IPortableDataObject GetDataObject(PortableDragEventArgs e) {
            return e.Data;
        }
        /// <summary>
        /// The data object comes from the drag event through GetDataObject, so none is built here.
        /// </summary>
        protected internal override PortableDataObject CreateDataObject() {
            return null;
        }
        protected internal override PortableDragDropEffects ContinueDrag(Point point, PortableDragDropEffects allowedEffects, IPortableDataObject dataObject) {
            PortableDragDropEffects effects = base.ContinueDrag(point, allowedEffects, dataObject);
            // For example, when the base gives None but the load-from-file command can execute on
            // the data, Copy is reported instead.
            if (effects == PortableDragDropEffects.None) {
                PasteLoadDocumentFromFileCommand command = new PasteLoadDocumentFromFileCommand(Control);
                command.PasteSource = new PortableDataObjectPasteSource(dataObject);
                if (command.CanExecute())
                    effects = CalculateDragDropEffects();
            }
            return effects;
        }
        protected internal override bool CommitDrag(Point point, IPortableDataObject dataObject) {
            bool result = base.CommitDrag(point, dataObject);
            if (!result) {
                PasteLoadDocumentFromFileCommand command = new PasteLoadDocumentFromFileCommand(Control);
                command.PasteSource = new PortableDataObjectPasteSource(dataObject);
                command.Execute();
            }
            // The base result is returned even when the fallback command ran, so a file drop
            // reports false.
            return result;
        }
    }
    #endregion
}
