/*
 * Subclasses a native window handle to watch its messages during a drag and forwards them to an
 * IDragDropListener. A mouse move reports the window under the cursor, a left, right or middle
 * button release asks for a drop, and a key press asks whether to continue. Capture attaches to a
 * handle and Release detaches it. A message that the listener reports as handled never reaches the
 * window's own procedure.
 */
using CYMENEX.Utils.Drawing.Helpers;
using System;
using System.Windows.Forms;


namespace CYMENEX.Utils.DragDrop.Internal
{
    /// <summary>
    /// Intercepts the mouse and keyboard events for drag and drop management.
    /// </summary>
    internal class DragDrop_Interceptor : NativeWindow, IDisposable
    {
        IDragDropListener receiverCore;

        public DragDrop_Interceptor(IDragDropListener receiver)
        {
            receiverCore = receiver;
        }

        public void Release()
        {
            ReleaseHandle();
        }

        public bool Capture(IntPtr handle)
        {
            // Refuses a zero handle, and refuses a second capture while one is already attached.
            // Release must run before attaching to another window.
            if (handle == IntPtr.Zero || IsHandleCreated)
            {
                return false;
            }

            AssignHandle(handle);

            return true;
        }

        public bool IsHandleCreated
        {
            get { return Handle != IntPtr.Zero; }
        }

        protected sealed override void WndProc(ref Message m)
        {
            bool handled = WndProcCore(ref m);
            if (handled)
            {
                return;
            }

            // Only unhandled messages go on to the default processing of the subclassed window.
            base.WndProc(ref m);
        }

        protected virtual bool WndProcCore(ref Message m)
        {

            switch (m.Msg)
            {
                case (int) Messages.WM_MOUSEMOVE:
                    return OnMouseMove(ref m);

                case (int) Messages.WM_LBUTTONUP:
                    return OnMouseUp(ref m);

                case (int) Messages.WM_RBUTTONUP:
                    return OnMouseUp(ref m);
                case (int) Messages.WM_MBUTTONUP:
                    return OnMouseUp(ref m);
                case (int) Messages.WM_KEYDOWN:
                    {
                        return OnKeyDown(ref m);
                    }

                case (int) Messages.WM_KEYUP:
                    {
                        // Key releases are swallowed, so the window never sees them while it is
                        // attached.
                        return true;
                    }
                default:
                    return false;
            }

        }

        private bool OnKeyDown(ref Message m)
        {
            int iKeyPressed = NativeMethods.GetInt(m.WParam);
            return receiverCore.OnProcessContinue(iKeyPressed);
        }

        private bool OnMouseUp(ref Message m)
        {
            return receiverCore.OnProcessDrop();
        }

        private bool OnMouseMove(ref Message m)
        {
            // The window under the screen cursor is passed on, not the captured one, so the
            // listener can hit-test across windows.
            IntPtr intptr = NativeMethods.WindowFromPoint(Cursor.Position);
            return receiverCore.OnProcessDrag(intptr);
        }

        #region IDisposable

        bool isDisposing;

        void IDisposable.Dispose()
        {
            if (isDisposing)
            {
                return;
            }

            isDisposing = true;

            // Only the receiver reference is cleared here; the handle is detached by Release.
            this.receiverCore = null;
        }

        #endregion
    }
}
