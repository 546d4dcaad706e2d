/*
 * Turns window messages aimed at an owner container or its descendants into adorner events on a
 * manager. Input is hit-tested at the current screen cursor position against the manager's visual
 * tree. The hot and pressed hit info kept on that tree carries hover and press state between
 * messages. PreFilterMessage handles keyboard and mouse input and returns true when a message
 * should be consumed. PostFilterMessage forwards scroll, size, restore-query and window-position
 * changes and never consumes them. A mouse down stores the pressed info and takes capture, and the
 * next mouse up clears both and raises a click only if press and release hit the same element.
 */
using CYMENEX.Utils.Drawing.Helpers;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils.VisualEffects
{
    internal sealed class AdornerUIHandler : IDisposable
    {
        /// <summary>
        /// Source of the owner, the visual tree and every Process* callback; it is set to null on
        /// dispose, after which both filter entry points return false.
        /// </summary>
        private IAdornerUIManagerInternal managerCore;
        /// <summary>
        /// Bit set recording whether the pending press was a single or double click, so the
        /// matching mouse up knows which flag to clear.
        /// </summary>
        private AdornerUIFlags flagsCore;
        private bool isDisposing;

        public AdornerUIHandler(IAdornerUIManagerInternal manager)
        {
            managerCore = manager;
            flagsCore = AdornerUIFlags.None;
        }

        /// <summary>
        /// Guarded by isDisposing so a second call does nothing; dropping the manager reference
        /// disables all further message handling.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (isDisposing) return;
            isDisposing = true;
            managerCore = null;
            flagsCore = AdornerUIFlags.None;
        }

        #region métodos de acesso
        /// <summary>
        /// True when any bit of flag is set, not only when all of them are.
        /// </summary>
        public bool GetFlag(AdornerUIFlags flag)
        {
            return (flagsCore & flag) > 0;
        }

        public void SetFlag(AdornerUIFlags flag, bool enable)
        {
            // Enabling ORs the bits in and disabling masks them out; all other bits are kept.
            flagsCore = enable ? flagsCore | flag : flagsCore & ~flag;
        }
        #endregion

        #region controle de eventos
        public bool PreFilterMessage(Message m, Control control)
        {
            // Without a manager or visual tree there is nothing to hit-test against, so the
            // message passes through untouched.
            if (control == null || managerCore == null || managerCore.VisualTree == null) return false;
            // Only the owner itself and controls nested under it are handled; messages for
            // unrelated windows are ignored.
            if (control != Owner && !CheckChildren(control))
                return false;

            // When some window holds mouse capture but the manager's Capture flag is false, input
            // is left to that window so its drag is not disturbed.
            if (NativeMethods.GetCapture() != IntPtr.Zero && !managerCore.Capture) return false;
            switch (m.Msg)
            {
                // capture keyboard events
                case 0x101:
                case 0x105: return WmKeyUp(m, control);
                case 0x100:
                case 0x104: return WmKeyDown(m, control);
                case 0x102:
                case 0x106: return WmKeyPress(m, control);

                // capture mouse move/leave events
                case 0x0200: return WmMouseMove(m, control);
                case 0x02A3: return WmMouseLeave(m, control);

                // capture non client move/leave events
                case 0x00A0: return NcMouseMove(m, control);
                case 0x02A2: return NcMouseLeave(m, control);

                // capture mouse down/up events
                case 0x00A3:
                case 0x0203: return WmMouseDown(m, control, MouseButtons.Left, 2);

                case 0x00A1:
                case 0x0201: return WmMouseDown(m, control, MouseButtons.Left, 1);

                case 0x00A2:
                case 0x0202: return WmMouseUp(m, control, MouseButtons.Left, 1);

                case 0x00A9:
                case 0x0209: return WmMouseDown(m, control, MouseButtons.Middle, 2);

                case 0x00A7:
                case 0x0207: return WmMouseDown(m, control, MouseButtons.Middle, 1);

                case 0x00A8:
                case 0x0208: return WmMouseUp(m, control, MouseButtons.Middle, 1);

                case 0x00A6:
                case 0x0206: return WmMouseDown(m, control, MouseButtons.Right, 2);

                case 0x00A4:
                case 0x0204: return WmMouseDown(m, control, MouseButtons.Right, 1);

                case 0x00A5:
                case 0x0205: return WmMouseUp(m, control, MouseButtons.Right, 1);
                default: return false;
            }
        }

        private ContainerControl Owner { get { return managerCore.Owner; } }

        private AdornerUIHitInfo HotInfo
        {
            get { return managerCore.VisualTree.HotInfo; }
            set { managerCore.VisualTree.HotInfo = value; }
        }

        private AdornerUIHitInfo PressedInfo
        {
            get { return managerCore.VisualTree.PressedInfo; }
            set { managerCore.VisualTree.PressedInfo = value; }
        }

        #region métodos de processamento da mensagens
        /// <summary>
        /// Leaving the non-client area only drops any current hover, and the message is never
        /// consumed.
        /// </summary>
        private bool NcMouseLeave(Message m, Control control)
        {
            // occurs when mouse is moved away from a non-client area of the window, for example
            // the non-client border

            OnMouseLeaveFire();
            return false;
        }

        /// <summary>
        /// Moving over the non-client area, such as the border, ends the current hover just like a
        /// leave, and the message is never consumed.
        /// </summary>
        private bool NcMouseMove(Message m, Control control)
        {
            // occurs when mouse is moved into a non-client area of the window, for example
            // the non-client border

            OnMouseLeaveFire();
            return false;
        }

        private bool WmMouseMove(Message m, Control control)
        {
            // Hit info comes from the cursor's screen position, not from the message's lParam.
            AdornerUIHitInfo hitInfo = CalcHitInfo(m);
            OnMouseMoveFire(hitInfo);
            PatchCursor(hitInfo);
            // A null hit lets the message through; otherwise it is swallowed when the hit has a
            // result or guide mode is on.
            return hitInfo.IsNull ? false : hitInfo.Result || managerCore.GuideModeEnabled;
        }

        private bool WmMouseLeave(Message m, Control control)
        {
            // A leave is only acted on when it targets the owner itself.
            if (Owner == control && !CheckChildren(control))
            {
                AdornerUIHitInfo hitInfo = CalcHitInfo(m);
                // Leave is raised only when the element under the cursor differs from the hot one;
                // if the cursor still hits the hot element, hover is kept.
                if (!EqualHitInfo(hitInfo, HotInfo))
                {
                    OnMouseLeaveFire();
                }
            }
            return false;
        }

        private bool WmMouseDown(Message m, Control control, MouseButtons button, int clicks)
        {
            AdornerUIHitInfo hitInfo = CalcHitInfo(m);
            if (hitInfo.IsNull) return false;
            // A hit on no element is consumed only in guide mode, and it produces no press state
            // or event.
            if (hitInfo.HitTest == AdornerUIHitTest.None) return managerCore.GuideModeEnabled;

            // Example: clicks of 2 sets DoubleClickFire, which WmMouseUp later clears because
            // ClickFire is not set at that point.
            AdornerUIFlags flag = clicks == 1 ? AdornerUIFlags.ClickFire : AdornerUIFlags.DoubleClickFire;
            SetFlag(flag, true);

            // Only hits with a result become the pressed info and take capture; other hits still
            // reach ProcessMouseDown below.
            if (hitInfo.Result)
            {
                PressedInfo = hitInfo;
                managerCore.Capture = true;
                PatchCursor(hitInfo);
            }
            
            AdornerUIMouseEventArgs e = CreateMouseEventArgs(hitInfo, hitInfo.HitPoint, button, clicks);
            managerCore.ProcessMouseDown(e);
            return hitInfo.Result || managerCore.GuideModeEnabled;
        }

        private bool WmMouseUp(Message m, Control control, MouseButtons button, int clicks)
        {
            // Arguments use the pressed element but the hot hit point, so the reported position is
            // where the cursor was last tracked.
            AdornerUIMouseEventArgs e = CreateMouseEventArgs(PressedInfo, HotInfo.HitPoint, button, clicks);
            // ClickFire wins when set, so the flag cleared below is the one set by the matching
            // mouse down.
            AdornerUIFlags flag = GetFlag(AdornerUIFlags.ClickFire) ? AdornerUIFlags.ClickFire : AdornerUIFlags.DoubleClickFire;
            // Equal means the same reference or the same Element. Example: pressing on element A
            // and releasing over B raises no click, and the move below then refreshes hover for B.
            bool isEqual = EqualHitInfo(PressedInfo, HotInfo);
            if (isEqual)
            {
                OnMouseClickFire(e, flag);
            }
            // Read before PressedInfo is cleared, because the return value depends on whether the
            // press itself was accepted.
            bool pressedResult = PressedInfo.Result;
            PressedInfo = null;
            managerCore.Capture = false;
            managerCore.ProcessMouseUp(e);
            SetFlag(flag, false);
            if (!isEqual)
            {
                OnMouseMoveFire(HotInfo);
            }
            return pressedResult || managerCore.GuideModeEnabled;
        }
        #endregion

        #region métodos de processamento dos eventos
        /// <summary>
        /// While nothing is pressed, moving onto an empty, null or no-element hit raises leave and
        /// stops. Moving to another element raises leave for the old one before the new one becomes
        /// hot. During a press no leave is raised, and the move arguments carry the pressed
        /// element, so the manager sees a drag of that element.
        /// </summary>
        private void OnMouseMoveFire(AdornerUIHitInfo hitInfo)
        {
            bool isEqual = EqualHitInfo(HotInfo, hitInfo);
            if (PressedInfo.IsEmpty)
            {
                if (hitInfo.IsEmpty || hitInfo.IsNull || hitInfo.HitTest == AdornerUIHitTest.None)
                {
                    OnMouseLeaveFire();
                    return;
                }
                else if (!isEqual)
                {
                    OnMouseLeaveFire();
                }
            }
            PatchCursor(hitInfo);
            // Hot info is replaced only when the element changes, so moves within one element keep
            // the existing instance.
            if (!isEqual) HotInfo = hitInfo;
            AdornerUIMouseEventArgs e = CreateMouseEventArgs(PressedInfo.IsEmpty ? hitInfo : PressedInfo, hitInfo.HitPoint);
            managerCore.ProcessMouseMove(e);
        }

        private void OnMouseLeaveFire()
        {
            // There is nothing to leave when no element is hot, and hover is held while a press is
            // in progress.
            if (HotInfo.IsEmpty || !PressedInfo.IsEmpty) return;

            // Arguments are built from the old hot element before HotInfo is cleared.
            AdornerUIEventArgs e = new AdornerUIEventArgs(GetAdornerElement(HotInfo));
            HotInfo = null;
            managerCore.ProcessMouseLeave(e);
        }

        private void OnMouseClickFire(AdornerUIMouseEventArgs e, AdornerUIFlags flag)
        {
            managerCore.ProcessMouseClick(e);
        }

        /// <summary>
        /// Compares by reference first, then by Element, so two separate hit infos on the same
        /// element count as equal.
        /// </summary>
        private bool EqualHitInfo(AdornerUIHitInfo hitInfo1, AdornerUIHitInfo hitInfo2)
        {
            if (hitInfo1 == hitInfo2) return true;
            return hitInfo1.Element == hitInfo2.Element;
        }

        private AdornerUIHitInfo CalcHitInfo(Message m)
        {
            Point pt = Control.MousePosition;
            return managerCore.CalcHitInfo(pt);
        }

        private AdornerElement GetAdornerElement(AdornerUIHitInfo hitInfo)
        {
            // Null when the hit has no node or its node's element is not an AdornerElement.
            return hitInfo.Node == null ? null : hitInfo.Node.Element as AdornerElement;
        }

        private AdornerUIMouseEventArgs CreateMouseEventArgs(AdornerUIHitInfo hitInfo, Point point, MouseButtons button = MouseButtons.None, int clicks = 0, int delta = 0)
        {
            return new AdornerUIMouseEventArgs(GetAdornerElement(hitInfo), button, point, clicks, delta);
        }

        private bool WmKeyDown(Message msg, Control control)
        {
            // The key from wParam is combined with the modifiers held right now, so Ctrl plus A
            // reaches the manager as one Keys value.
            AdornerUIKeyEventArgs e = new AdornerUIKeyEventArgs((Keys)NativeMethods.GetInt(msg.WParam) | Control.ModifierKeys);
            managerCore.ProcessKeyDown(e);
            // The manager decides whether the message is consumed by setting Handled.
            return e.Handled;
        }

        private bool WmKeyUp(Message msg, Control control)
        {
            AdornerUIKeyEventArgs e = new AdornerUIKeyEventArgs((Keys)NativeMethods.GetInt(msg.WParam) | Control.ModifierKeys);
            managerCore.ProcessKeyUp(e);
            return e.Handled;
        }

        private bool WmKeyPress(Message msg, Control control)
        {
            // Unlike key down and key up, wParam is passed as is, without modifier keys.
            AdornerUIKeyEventArgs e = new AdornerUIKeyEventArgs((Keys)NativeMethods.GetInt(msg.WParam));
            managerCore.ProcessKeyPress(e);
            return e.Handled;
        }

        /// <summary>
        /// Sets the default cursor in guide mode or over a hit with a result; otherwise the cursor
        /// is left to the control.
        /// </summary>
        private void PatchCursor(AdornerUIHitInfo hitInfo)
        {
            if (hitInfo.IsNull) return;
            if (managerCore.GuideModeEnabled)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                if (hitInfo.Result)
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }
        #endregion
        #endregion

        #region controle de janela
        #region probagamento de mensagens para o owner
        public bool PostFilterMessage(Message msg, Control control)
        {
            if (control == null || managerCore == null) return false;
            switch (msg.Msg)
            {
                case 0x0003:
                case 0x0114:
                case 0x0115: return WmScroll(msg, control);
                case 0x0013: return WmQueryOpen(msg, control);
                case 0x0047: return WmWindowPosChanged(msg, control);
                case 0x0005: return WmSizeChanged(msg, control);
                default: return false;
            }
        }

        private bool WmScroll(Message msg, Control control)
        {
            // Each condition that holds triggers its own WmScroll call, so one message can notify
            // the manager more than once.
            if (msg.Msg == 0x0003) managerCore.WmScroll();

            int scrollCode = NativeMethods.GetInt(msg.WParam);
            if ((scrollCode & 8) == 8) managerCore.WmScroll();
            if ((scrollCode & 4) == 4) managerCore.WmScroll();
            return false;
        }

        private bool WmSizeChanged(Message msg, Control control)
        {
            // Example: wParam 2 maps to (ResizingType)2, while 7 or -1 map to ResizingType.NONE.
            ResizingType resizingType = GetResizingType(NativeMethods.GetInt(msg.WParam));
            managerCore.WmSizeChanged(resizingType, control);
            return false;
        }

        private ResizingType GetResizingType(int value)
        {
            return (value > -1 && value < 5) ? (ResizingType)value : ResizingType.NONE;
        }

        private bool WmQueryOpen(Message msg, Control control)
        {
            managerCore.WmQueryOpen(control);
            return false;
        }

        private bool WmWindowPosChanged(Message msg, Control control)
        {
            NativeMethods.WINDOWPOS wp = AdornerUINativeHelper.PtrToStructure<NativeMethods.WINDOWPOS>(msg.LParam);
            // Position-change notifications that carry no flags are skipped.
            if (wp.flags == 0 || control == null) return false;

            AdornerUINativeHelper.SWPINFO swpInfo = new AdornerUINativeHelper.SWPINFO(wp.flags);
            managerCore.WmWindowPosChanged(swpInfo, control);
            return false;
        }
        #endregion

        #region controle de parentesco
        /// <summary>
        /// Walks up from the control's parent, so the result is true only for controls nested under
        /// Owner, never for Owner itself.
        /// </summary>
        public bool CheckChildren(Control control)
        {
            if (control == null) return false;
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
            {
                if (Owner == parent) return true;
            }
            return false;
        }

        /// <summary>
        /// Walks up from Owner, so the result is true when control is Owner or one of its
        /// ancestors.
        /// </summary>
        public bool CheckParent(Control control)
        {
            if (control == null) return false;
            for (Control parent = Owner; parent != null; parent = parent.Parent)
            {
                if (parent == control) return true;
            }
            return false;
        }
        #endregion
        #endregion
    }
}
