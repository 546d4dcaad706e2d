/*
 * Supplies dialog presenters with one fixed WinForms control as the owner window, without any
 * window notifier.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.XtraDialogs.Adapters {
    class ControlPresenterProvider : IWindowPresenterProvider {
        private readonly Control control;
        public ControlPresenterProvider(Control control) {
            this.control = control;
        }

        /// <summary>
        /// The realOwnerHandle flag is ignored; reading Handle creates the control's native window
        /// if it does not exist yet.
        /// </summary>
        public IntPtr GetOwnerHwnd(bool realOwnerHandle = false) {
            return control.Handle;
        }
        public IWindowNotifier GetWindowNotifier() {
            return null;
        }
    }
}
