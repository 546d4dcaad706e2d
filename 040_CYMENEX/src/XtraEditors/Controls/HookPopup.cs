/*
 * Watches window messages for an open popup through the default HookManager and closes it on an
 * outside click, on application deactivation, or when activation moves to a window that is not a
 * child popup. The constructor registers the controller and Dispose unregisters it, so an
 * undisposed instance keeps receiving messages. Messages flow from InternalPreFilterMessage into
 * PreFilterMessageCore, and mouse-button messages continue to CheckMouseDown. A per-thread
 * registry of popup handles lets IsPopupMenu recognise windows that have no managed control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors;
using CYMENEX.Skins;
using CYMENEX.Data.Utils.Design;
using CYMENEX.Utils.Win.Hook;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.XtraEditors.Controls {
    public class HookPopup : IHookController, IDisposable {
        IPopupControl popup;
        /// <summary>
        /// Messages listed here fall inside the button ranges tested in PreFilterMessageCore but
        /// return false there instead of reaching CheckMouseDown.
        /// </summary>
        static int[] upMessages = new int[] { 0x0202, 0x0205, 0x0208, 0xa2, 0xa5, 0xa8 };
        public static bool IsPopupWindow(IntPtr hWnd) { return OpenedPopups.ContainsKey(hWnd); }
        /// <summary>
        /// Adding a handle that is already registered does nothing; only the handle's presence is
        /// queried in this code.
        /// </summary>
        public static void AddPopupWindow(IntPtr hWnd, object owner) {
            if(IsPopupWindow(hWnd)) return;
            OpenedPopups.TryAdd(hWnd, owner);
        }
        public static void RemovePopupWindow(IntPtr hWnd) {
            object _res = null;
            OpenedPopups.TryRemove(hWnd, out _res);
        }
        /// <summary>
        /// Because the field is ThreadStatic, OpenedPopups lazily creates one dictionary per
        /// thread, so a handle registered on one thread is invisible to IsPopupWindow on another.
        /// </summary>
        [ThreadStatic]
        static System.Collections.Concurrent.ConcurrentDictionary<IntPtr, object> openedPopupsCore = null;
        static System.Collections.Concurrent.ConcurrentDictionary<IntPtr, object> OpenedPopups {
            get {
                if(openedPopupsCore == null)
                    openedPopupsCore = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, object>();
                return openedPopupsCore;
            }
        }
        public HookPopup(IPopupControl popup) {
            this.popup = popup;
            HookManager.DefaultManager.AddController(this);
        }
        public virtual void Dispose() {
            HookManager.DefaultManager.RemoveController(this);
        }
        public virtual IPopupControl Popup { get { return popup; } }
        public IPopupControlEx PopupEx { get { return Popup as IPopupControlEx; } }
        protected Control GetParent(Control control) {
            Control _parent = control;
            while(_parent.Parent != null) _parent = _parent.Parent;
            return _parent;
        }
        /// <summary>
        /// The owner is IPopupOwnerProvider.Owner when the popup implements it, otherwise the popup
        /// itself as a Control. Returns true for a click on a child popup, or when an outside click
        /// closed the popup and SuppressOutsideMouseClick is set; all other paths return false and
        /// leave the popup open.
        /// </summary>
        protected internal bool CheckMouseDown(IntPtr hWnd, Control control, Point mousePosition) {
            var owner = Popup as IPopupOwnerProvider;
            Control _owner = owner == null ? Popup as Control : owner.Owner;
            if(_owner != null && PopupHelper.IsBelowModalForm(_owner, !PopupHelper.AllowClosePopupOnModalFormShow)) return false;
            IPopupControl pc = Popup;
            if(pc == null || !IsVisible(_owner) || pc.PopupWindow == null || !pc.PopupWindow.Visible) return false;
            if(PopupHelper.IsChildPopup(control, pc)) return true;
            if(owner != null && owner.IsChildPopup(hWnd)) return false;
            Control _parent = GetParent(pc.PopupWindow);
            // Clicks inside the popup's top-level window or on the owner and its children keep the
            // popup open.
            if(_parent.Contains(control) || _parent == control || _owner == control || _owner.Contains(control)) return false;
            if(IsPopupMenu(hWnd, control)) return false;
            // ClosePopupByOuterMouseClick runs only when AllowMouseClick refuses the click, so
            // closing is a side effect of this expression.
            return !pc.AllowMouseClick(control, mousePosition) && ClosePopupByOuterMouseClick(pc);
        }
        protected virtual bool ClosePopupByOuterMouseClick(IPopupControl pc) {
            pc.ClosePopup();
            return pc.SuppressOutsideMouseClick;
        }
        bool IsVisible(Control popup) {
            IPopupOwnerVisibilityProvider pv = Popup as IPopupOwnerVisibilityProvider;
            if(pv != null) return pv.Visible;
            return popup.Created && popup.Visible;
        }
        /// <summary>
        /// With no managed control only the per-thread registry decides; otherwise shadows, context
        /// menu strips and three classes matched by type name count as menus.
        /// </summary>
        protected internal bool IsPopupMenu(IntPtr hWnd, Control control) {
            if(control == null) {
                if(IsPopupWindow(hWnd)) return true;
                return false;
            }
            if(control is CYMENEX.Utils.Win.Shadow || control is ContextMenuStrip) return true;
            string n = control.GetType().Name;
            if(n == "SubMenuBarControl" || n == "PopupMenuBarControl" || n == "SubMenuControlForm") return true;
            return false;
        }
        protected void ClosePopups() {
            Popup.ClosePopup();
        }
        public static Control GetControlFromHandle(IntPtr hwnd) {
            return GetControlFromHandle(hwnd, false);
        }
        /// <summary>
        /// Tries the exact handle, then optionally any child handle, then a FloatingScrollbar
        /// native window mapped to its owner's parent; may return null.
        /// </summary>
        public static Control GetControlFromHandle(IntPtr hwnd, bool allowChildhandle) {
            Control control = Control.FromHandle(hwnd);
            if(control == null && allowChildhandle) control = Control.FromChildHandle(hwnd);
            if(control == null) {
                CYMENEX.XtraEditors.Internal.FloatingScrollbar fsb = NativeWindow.FromHandle(hwnd) as CYMENEX.XtraEditors.Internal.FloatingScrollbar;
                if(fsb != null && fsb.Owner != null) control = fsb.Owner.Parent;
            }
            return control;
        }
        protected Control GetControl(IntPtr hwnd) {
            return GetControlFromHandle(hwnd, true);
        }
        #region IHookController Members
        bool IHookController.InternalPreFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam) {
            return PreFilterMessageCore(Msg, HWnd, WParam);
        }
        /// <summary>
        /// Returns null unless the popup window is a Form with an owner; from that owner it climbs
        /// through parents' forms to the outermost one.
        /// </summary>
        protected Form GetPopupOwner() {
            Form frm = Popup.PopupWindow is Form ? (Form)Popup.PopupWindow.Owner : null;
            while(frm != null && frm.Parent != null) frm = frm.Parent.FindForm();
            return frm;
        }
        /// <summary>
        /// Only the CheckMouseDown path can return true; every other branch acts purely by side
        /// effect.
        /// </summary>
        protected virtual bool PreFilterMessageCore(int Msg, IntPtr HWnd, IntPtr WParam) {
            if((Msg >= (int)Msgs.WM_LBUTTONDOWN && Msg <= (int)Msgs.WM_MBUTTONUP) ||
               ((Msg >= (int)Msgs.WM_NCLBUTTONDOWN) && (Msg <= (int)Msgs.WM_NCMBUTTONDBLCLK))) {
                if(Array.IndexOf(upMessages, Msg) != -1) return false;
                return CheckMouseDown(HWnd, GetControl(HWnd), Control.MousePosition);
            }
            // A zero wParam on WM_ACTIVATEAPP means the application is being deactivated.
            if(Msg == (int)Msgs.WM_ACTIVATEAPP && WParam == IntPtr.Zero) {
                ClosePopups();
            }
            if(Msg == (int)Msgs.WM_SHOWWINDOW && WParam == IntPtr.Zero && PopupEx != null) {
                PopupEx.WindowHidden(GetControl(HWnd));
            }
            // A nonzero low word of wParam means activation; it is checked only when the owner
            // form exists and is not modal.
            if(Msg == (int)Msgs.WM_ACTIVATE) {
                Form frm = GetPopupOwner();
                if(frm == null || frm.Modal) return false;
                if(PopupEx != null && WinAPIHelper.LOWORD(WParam) != 0) PopupEx.CheckClosePopup(GetControl(HWnd), HWnd);
            }

            // Continues only when the owner form is absent or modal, the low word of wParam is
            // zero (deactivation), and HWnd belongs to a managed Form.
            if(Msg == (int)Msgs.WM_NCACTIVATE && AllowClosePopupOnDeactivation) {
                if(XtraForm.SuppressDeactivation || PopupHelper.SuppressClosePopupForm) return false;
                Form frm = GetPopupOwner();
                if(frm != null && !frm.Modal) return false;
                if(WinAPIHelper.LOWORD(WParam) != 0) return false;
                Form cForm = Control.FromHandle(HWnd) as Form;
                if(cForm == null) return false;
                Control mouseControl = Control.FromHandle(NativeMethods.WindowFromPoint(Control.MousePosition));
                if(mouseControl == null) {
                    if(!IsBelowModalForm()) Popup.ClosePopup();
                    return false;
                }
                Control popupWindow = Popup.PopupWindow;
                if(popupWindow == null) return false;
                Form popupForm = mouseControl.FindForm();
                Form popupWindowForm = popupWindow.FindForm();
                // The popup stays open only when the form under the mouse is a child popup of the
                // popup window's form or of the deactivating form.
                if(!Popup.IsChildPopup(popupForm, popupWindowForm) && !Popup.IsChildPopup(popupForm, cForm)) {
                    if(!IsBelowModalForm()) Popup.ClosePopup();
                    return false;
                }
            }
            return false;
        }
        protected bool IsBelowModalForm() {
            return PopupHelper.IsBelowModalForm(Popup.PopupWindow, !PopupHelper.AllowClosePopupOnModalFormShow);
        }
        bool IHookController.InternalPostFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam) {
            return false;
        }
        /// <summary>
        /// Zero when the popup is not a Control or has no handle yet;
        /// CheckClosePopupOnContainerScroll then does nothing.
        /// </summary>
        IntPtr IHookController.OwnerHandle {
            get {
                Control c = Popup as Control;
                if(c != null && c.IsHandleCreated) return c.Handle;
                return IntPtr.Zero;
            }
        }
        #endregion
        /// <summary>
        /// Closes the popup when container is the popup control itself or any of its ancestors.
        /// </summary>
        internal void CheckClosePopupOnContainerScroll(Control container) {
            var handle = ((IHookController)this).OwnerHandle;
            if(handle == IntPtr.Zero) return;
            var c = Control.FromHandle(handle);
            while(c != null) {
                if(c == container) {
                    Popup.ClosePopup();
                    return;
                }
                c = c.Parent;
            }
        }
        /// <summary>
        /// Subclasses can return false to disable the WM_NCACTIVATE closing branch.
        /// </summary>
        protected virtual bool AllowClosePopupOnDeactivation { get { return true; } }
    }
}
