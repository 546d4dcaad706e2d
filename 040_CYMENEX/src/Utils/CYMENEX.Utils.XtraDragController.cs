/*
 * Runs a drag that the caller starts explicitly with DoDragDrop, with mouse capture on the given
 * control. While dragging, each mouse move has the client recompute the drag object from the
 * cursor position in control coordinates, give feedback and repaint. Mouse up releases capture,
 * restores the saved cursors and lets the client perform the drop if it allows it.
 */
using System.Windows.Forms;

namespace CYMENEX.Utils
{
    public class XtraDragController<TControl, TDragObject>
        where TControl : Control
        where TDragObject : class
    {
        TDragObject dragObject;
        bool isInDragging;

        Cursor cursor;
        Cursor controlCursor;

        readonly IXtraDragControllerClient<TDragObject> client;
        readonly TControl control;

        public XtraDragController(TControl control, IXtraDragControllerClient<TDragObject> client)
        {
            Guard.ArgumentNotNull(control, "control");
            Guard.ArgumentNotNull(client, "client");

            this.control = control;
            this.client = client;
            this.dragObject = null;
            this.isInDragging = false;
            this.cursor = this.controlCursor = null;
        }

        public void DoDragDrop(TDragObject dragObject)
        {
            this.dragObject = dragObject;
            this.isInDragging = true;
            // Capture keeps mouse moves and the final mouse up coming to this control even outside
            // its bounds; both cursors are saved so OnMouseUp can restore them.
            Control.Capture = true;

            this.cursor = Cursor.Current;
            this.controlCursor = Control.Cursor;
        }

        public void OnMouseDown(MouseEventArgs e)
        {
        }

        public void OnMouseMove(MouseEventArgs e)
        {
            if (!IsInDragging)
                return;
            // MousePosition is in screen coordinates, so it is converted to the control's client
            // coordinates first.
            client.CalcDragObject(Control.PointToClient(System.Windows.Forms.Control.MousePosition), DragObject);
            client.GiveFeedback(DragObject);

            InvalidateControls();
        }

        public void OnMouseUp(MouseEventArgs e)
        {
            if (!IsInDragging)
                return;
            Control.Capture = false;
            Cursor.Current = this.cursor;
            Control.Cursor = this.controlCursor;
            this.cursor = this.controlCursor = null;
            if (client.AllowDragDrop(DragObject))
            {
                client.DoDragDrop(DragObject);
            }
            // Cleared after the drop; DragObject keeps returning the last object.
            isInDragging = false;
        }
        protected virtual void InvalidateControls()
        {
            Control.Invalidate();
        }
        public bool IsDragDropAllowed()
        {
            return IsInDragging && client.AllowDragDrop(DragObject);
        }
        public bool IsInDragging { get { return isInDragging; } }
        public TControl Control { get { return control; } }
        public TDragObject DragObject { get { return dragObject; } }
    }
}
