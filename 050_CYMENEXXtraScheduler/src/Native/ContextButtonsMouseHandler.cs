/*
 * Routes scheduler mouse events to the context-button handler of the appointment under the
 * pointer. On each move it reads the view's hover hit info and resolves it to a
 * SupportContextItemObject only when the hit is appointment content. It then compares that object
 * with the stored one: the same object gets a move, while a change sends leave to the old one and
 * enter plus move to the new one before storing it. Mouse down and up are forwarded only for the
 * left button while an object is hovered.
 */
using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing;
using WinForms = System.Windows.Forms;

namespace CYMENEX.XtraScheduler.Native
{
    public class ContextButtonsMouseHandler
    {
        private readonly SchedulerControl control;
        private SupportContextItemObject hoverInfo;

        private ContextItemCollectionHandler ContextButtonsHandler =>
            hoverInfo?.ContextButtonsHandler;

        public ContextButtonsMouseHandler(SchedulerControl control) => this.control = control;

        public void OnMouseMove(PortableMouseEventArgs e)
        {
            SchedulerHitInfo hitInfo = control.ActiveView.ViewInfo.ContextItemHoverInfo;
            ISchedulerSupportContextItems objectInfo = hitInfo == null ||
                                                       hitInfo.HitTest !=
                                                       SchedulerHitTest.AppointmentContent ||
                                                       hitInfo.ViewInfo == null
                ? null
                : hitInfo.ViewInfo as ISchedulerSupportContextItems;
            SupportContextItemObject hoverInfo =
                objectInfo == null ? null : objectInfo.SupportContextItemObject;
            // Nothing was hovered before and nothing is hovered now, so no events are sent.
            if (this.hoverInfo == null && hoverInfo == null) return;

            WinForms.MouseEventArgs args = e.OriginalEventArgs as WinForms.MouseEventArgs;

            // Identity comparison: the pointer stayed over the same appointment's buttons.
            if (hoverInfo != null && this.hoverInfo == hoverInfo)
                hoverInfo.ContextButtonsHandler.OnMouseMove(args);
            else
            {
                // Leave must reach the old handler before UpdateHoverInfo replaces the field,
                // because ContextButtonsHandler reads the field.
                if (this.hoverInfo != null) ContextButtonsHandler.OnMouseLeave(e);
                if (hoverInfo != null)
                {
                    ContextItemCollectionHandler handler = hoverInfo.ContextButtonsHandler;
                    handler.OnMouseEnter(e);
                    handler.OnMouseMove(args);
                }

                UpdateHoverInfo(hoverInfo);
            }
        }

        private void UpdateHoverInfo(SupportContextItemObject newHoverInfo) =>
            hoverInfo = newHoverInfo;

        /// <summary>
        /// CheckMouseClick short-circuits first, so ContextButtonsHandler is never read while
        /// hoverInfo is null.
        /// </summary>
        public bool OnMouseDown(PortableMouseEventArgs e) =>
            CheckMouseClick(e) &&
            ContextButtonsHandler.OnMouseDown(e.OriginalEventArgs as WinForms.MouseEventArgs);

        public bool OnMouseUp(PortableMouseEventArgs e) =>
            CheckMouseClick(e) &&
            ContextButtonsHandler.OnMouseUp(e.OriginalEventArgs as WinForms.MouseEventArgs);

        /// <summary>
        /// The portable and WinForms button enums are compared through their integer values.
        /// </summary>
        private bool CheckMouseClick(PortableMouseEventArgs e) =>
            (int) e.Button == (int) WinForms.MouseButtons.Left && hoverInfo != null &&
            e.OriginalEventArgs is WinForms.MouseEventArgs;
    }
}
