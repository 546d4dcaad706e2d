/*
 * A mouse-handler state for the moment before a content drag starts. When the button is released
 * without a drag, it can collapse the selection to a caret at the release point. To do so it
 * clears any multi-selection and then runs a caret-placement command built from the mouse
 * coordinates.
 */
using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Commands.Internal;
using System.Drawing;
namespace CYMENEX.IxriVik.Mouse
{
    public class BeginContentDragHelperState : RichEditBeginMouseDragHelperState
    {
        /// <summary>
        /// Starts as true, so the default is to collapse the selection on release; set it to false
        /// to keep the current selection.
        /// </summary>
        bool resetSelectionOnMouseUp = true;
        public BeginContentDragHelperState(RichEditMouseHandler mouseHandler, MouseHandlerState dragState, Point point)
            : base(mouseHandler, dragState, point)
        {
        }
        public bool ResetSelectionOnMouseUp
        {
            get { return resetSelectionOnMouseUp; }
            set { resetSelectionOnMouseUp = value; }
        }
        public override void OnMouseUp(PortableMouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (ResetSelectionOnMouseUp)
            {
                RichEditMouseHandler mouseHandler = (RichEditMouseHandler)MouseHandler;
                PlaceCaretToPhysicalPointCommand command = new PlaceCaretToPhysicalPointCommand2(mouseHandler.Control);
                command.PhysicalPoint = new Point(e.X, e.Y);
                // Extra selection ranges are dropped before the caret command runs, so the caret
                // lands in a single selection.
                mouseHandler.Control.InnerControl.DocumentModel.Selection.ClearMultiSelection();
                command.ExecuteCore();
            }
        }
    }
}
