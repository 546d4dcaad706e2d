/*
 * Declares Windows message-hook contracts. A controller receives a message's code, control, handle
 * and parameters in pre-filter and post-filter calls that return bool. One derived contract also
 * takes messages by reference, so it can change them, and another carries a settable HookResult.
 */
using System;
using System.Windows.Forms;


namespace CYMENEX.Utils.Win.Hook {

    public interface IHookController {
        IntPtr OwnerHandle { get; }
        bool InternalPreFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam);
        bool InternalPostFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam);
    }

    public interface IHookController2 : IHookController {
        void WndGetMessage(ref Message msg);
    }

    public interface IMessageRedirector {
        bool AllowRedirect(int msg);
        Control MessageTarget { get; }
    }

    public delegate void MsgEventHandler(object sender, ref Message msg);

    public interface IPopupForm {
        Control OwnerControl { get; }
    }

    /// <summary>
    /// Unknown is 0, the value of an unset result.
    /// </summary>
    public enum HookResult {
        Unknown,
        NotProcessed,
        Processed,
        ProcessedExit
    }

    public interface IHookControllerWithResult : IHookController {
        HookResult Result { get; set; }
    }
}
