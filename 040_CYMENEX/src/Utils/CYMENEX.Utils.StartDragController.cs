/*
 * Turns a left-button press on a draggable element into a drag once the pointer has moved far
 * enough. OnMouseDown stores the hit info and a threshold rectangle built from the press point and
 * SystemInformation.DragSize. OnMouseMove starts the drag when the pointer leaves that rectangle,
 * and OnMouseUp cancels it.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Extensions;

namespace CYMENEX.Utils
{
    public class StartDragController<THitInfo>
        where THitInfo : class
    {
        Rectangle dragBoundRect;
        THitInfo hitInfo;
        readonly IStartDragControllerClient<THitInfo> client;

        public StartDragController(IStartDragControllerClient<THitInfo> client)
        {
            this.dragBoundRect = Rectangle.Empty;
            this.hitInfo = null;
            this.client = client;
        }

        public void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            Point point = e.Location;
            if (client.IsDraggableElement(point))
            {
                dragBoundRect = point.CreateRect(SystemInformation.DragSize);
                hitInfo = client.CalcHitInfo(point);
            }
        }

        public void OnMouseMove(MouseEventArgs e)
        {
            if (this.hitInfo == null)
                return;
            if (!dragBoundRect.Contains(e.Location))
            {
                client.DoStartDragging(hitInfo);
                // Cleared so that one press starts at most one drag.
                this.hitInfo = null;
            }
        }

        public void OnMouseUp(MouseEventArgs e)
        {
            this.hitInfo = null;
        }
    }
}
