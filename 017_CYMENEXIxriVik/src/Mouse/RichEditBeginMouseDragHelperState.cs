/*
 * A drag-begin helper state that keeps the press point and watches the document model while it is
 * active. Between Start and Finish it passes end-of-update notifications from the model on to the
 * drag state. A mouse-wheel event skips the wait and moves control to the drag state.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using System.Drawing;
namespace CYMENEX.IxriVik.Mouse
{
    public class RichEditBeginMouseDragHelperState : BeginMouseDragHelperState
    {
        Point initialPoint;
        public RichEditBeginMouseDragHelperState(RichEditMouseHandler mouseHandler, MouseHandlerState dragState, Point point) : base(mouseHandler, dragState, point)
        {
            this.initialPoint = point;
        }
        DocumentModel DocumentModel { get { return ((RichEditMouseHandler)MouseHandler).Control.InnerControl.DocumentModel; } }
        public override void Start()
        {
            base.Start();
            // This subscription is removed in Finish, so every Start needs a matching Finish or
            // the handler stays attached to the model.
            DocumentModel.EndDocumentUpdate += new DocumentUpdateCompleteEventHandler(this.OnEndDocumentUpdate);
        }
        public override void Finish()
        {
            base.Finish();
            // A new delegate instance works for removal because delegates compare equal by target
            // and method.
            DocumentModel.EndDocumentUpdate -= new DocumentUpdateCompleteEventHandler(this.OnEndDocumentUpdate);
        }
        void OnEndDocumentUpdate(object sender, DocumentUpdateCompleteEventArgs e)
        {
            // Only drag states that implement IEndDocumentUpdateHandler receive the notification;
            // any other drag state ignores it.
            IEndDocumentUpdateHandler updateHandler = DragState as IEndDocumentUpdateHandler;
            if (updateHandler != null)
                updateHandler.HandleEndDocumentUpdate(e);
        }
        public override void OnMouseWheel(PortableMouseEventArgs e)
        {
            // The switch uses the original press point, not the wheel position, and the wheel
            // event is then replayed to the drag state as a mouse move.
            MouseHandler.SwitchStateCore(DragState, initialPoint);
            DragState.OnMouseMove(e);
        }
    }
}
