/*
 * A hook controller that only observes messages: the pre-filter returns false for every message
 * and stores in Control the window that received WM_PAINT or WM_NCPAINT.
 */
using System;
using CYMENEX.Utils.Win.Hook;
using System.Windows.Forms;

namespace CYMENEX.Skins {
    class SkinManagerHookController : IHookController {
        #region IHookController Members

        IntPtr IHookController.OwnerHandle {
            get { return IntPtr.Zero; }
        }

        bool IHookController.InternalPreFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam) {
            if(Msg == 0xF/*WM_PAINT*/ || Msg == 0x85/*WM_NCPAINT*/) {
                // This is overwritten on each paint message, so it holds the most recent one.
                Control = wnd;
            }
            return false;
        }

        bool IHookController.InternalPostFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam) {
            // Returns true for every message.
            return true;
        }
        public Control Control { get; private set; }
        #endregion
    }
}
