/*
 * Connects an adorner manager to window message delivery for the form that hosts its owner.
 * CaptureHandle resolves that form's handle and registers this object as an application message
 * filter and as a controller with the default hook manager. Both routes pass each message and its
 * target control to the manager, but only the hook route delivers post-filter messages.
 * ReleaseHandle or Dispose removes both registrations.
 */
using CYMENEX.Utils.Win.Hook;
using System;
using System.Windows.Forms;

namespace CYMENEX.Utils.VisualEffects
{
    internal sealed class AdornerUIHook : IHookController, IMessageFilter, IDisposable
    {
        private IntPtr formHandleCore;
        private IAdornerUIManagerListener managerCore;
        /// <summary>
        /// Set by Dispose; it also blocks any later re-registration.
        /// </summary>
        private bool isDisposing;
        public AdornerUIHook(IAdornerUIManagerListener manager)
        {
            this.managerCore = manager;
        }

        #region method
        public void Dispose()
        {
            if (!isDisposing)
            {
                this.isDisposing = true;
                Application.RemoveMessageFilter(this);
                HookManager.DefaultManager.RemoveController(this);
                this.formHandleCore = IntPtr.Zero;
                this.managerCore = null;
            }
            GC.SuppressFinalize(this);
        }
        #endregion

        private ContainerControl Owner { get { return managerCore.Owner; } }

        #region handle control
        public bool CaptureHandle()
        {
            if (Owner == null) return false;
            if (Owner.IsHandleCreated == false) return false;
            // An unchanged handle returns false without registering again.
            if (formHandleCore == Owner.Handle) return false;

            // The old registration is removed first, so the filter and controller are never added
            // twice.
            if (formHandleCore != IntPtr.Zero) UnhookMessages();
            formHandleCore = GetFormHandle();
            if (formHandleCore != IntPtr.Zero) HookMessages();
            // True only when a form handle was found and hooked.
            return formHandleCore != IntPtr.Zero;
        }
        public void ReleaseHandle()
        {
            UnhookMessages();
            formHandleCore = IntPtr.Zero;
        }

        private void HookMessages()
        {
            // A disposed hook never registers again.
            if (isDisposing) return;
            Application.AddMessageFilter(this);
            HookManager.DefaultManager.AddController(this);
        }

        private void UnhookMessages()
        {
            Application.RemoveMessageFilter(this);
            HookManager.DefaultManager.RemoveController(this);
        }

        private IntPtr GetFormHandle()
        {
            Form ownerForm = FindForm(Owner);
            return ownerForm != null && ownerForm.IsHandleCreated ? ownerForm.Handle : IntPtr.Zero;
        }

        private Form FindForm(Control owner)
        {
            if (owner == null) return null;
            Form ownerForm = owner as Form;
            // Example: a panel inside an MDI child resolves to that child through FindForm, and
            // the recursion then returns the child's MdiParent.
            return ownerForm != null ? ownerForm.IsMdiChild ? ownerForm.MdiParent : ownerForm : FindForm(owner.FindForm());
        }
        #endregion

        #region implementing IHookController 

        IntPtr IHookController.OwnerHandle { get { return formHandleCore; } }
        bool IHookController.InternalPreFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam)
        {
            Message message = Message.Create(HWnd, Msg, WParam, LParam);
            return InternalPreFilterMessageCore(message, wnd);
        }

        bool IHookController.InternalPostFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam)
        {
            Message message = Message.Create(HWnd, Msg, WParam, LParam);
            return InternalPostFilterMessageCore(message, wnd);
        }
        #endregion

        #region implementing IMessageFilter

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            // The target control is looked up from the message's window handle and is null for
            // windows that no WinForms control owns.
            return InternalPreFilterMessageCore(m, Control.FromHandle(m.HWnd));
        }
        #endregion

        #region manager message
        private bool InternalPreFilterMessageCore(Message m, Control control)
        {
            return managerCore.PreFilterMessage(m, control);
        }

        private bool InternalPostFilterMessageCore(Message m, Control control)
        {
            return managerCore.PostFilterMessage(m, control);
        }
        #endregion
    }
}
