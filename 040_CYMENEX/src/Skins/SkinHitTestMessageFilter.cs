/*
 * An application-wide message filter. On a client or non-client left button press while Ctrl alone
 * is held, it sets SkinManager.HitPoint to the cursor position and repaints the clicked control
 * tree synchronously. It then reports SkinManager.HitElements through SkinHitTestElementChanged
 * and resets HitPoint to InvalidPoint.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;

namespace CYMENEX.Skins {
    public class SkinHitTestMessageFilter : IMessageFilter {
        #region IMessageFilter Members

        bool IMessageFilter.PreFilterMessage(ref Message m) {
            if(m.Msg == 0x201 || m.Msg == 0xA1) { // WM_LBUTTONDOWN || WM_NCLBUTTONDOWN
                // Equality means Ctrl alone, so Ctrl+Shift does not trigger.
                if(Control.ModifierKeys == Keys.Control) {
                    SkinManager.HitPoint = Control.MousePosition;
                    Control parent = Control.FromHandle(m.HWnd);
                    if(parent != null)
                        ForcePaintControl(parent);
                    SkinHitTestEventArgs args = new SkinHitTestEventArgs();
                    args.HitElements = SkinManager.HitElements.Select(el => new SkinHitTestInfo { ElementName = el.ElementName, ProductId = el.Owner.GetProductId() }).ToList();
                    OnSkinHitTestElementChanged(args);
                    SkinManager.HitPoint = SkinManager.InvalidPoint;
                }
            }
            // Returning false lets every message reach its control as usual.
            return false;
        }

        /// <summary>
        /// Sends WM_NCPAINT and forces a synchronous client repaint on the control and,
        /// recursively, all its children, so painting happens while HitPoint is set and before
        /// HitElements is read.
        /// </summary>
        void ForcePaintControl(Control ctrl) {
            NativeMethods.SendMessage(ctrl.Handle, 0x85/*WM_NCPAINT*/, IntPtr.Zero, IntPtr.Zero);
            ctrl.Invalidate();
            ctrl.Update();
            foreach(Control ctr in ctrl.Controls) {
                ForcePaintControl(ctr);
            }
        }
        #endregion
        public event SkinHitTestElementChangedEventHandler SkinHitTestElementChanged;

        private void OnSkinHitTestElementChanged(SkinHitTestEventArgs e) {
            if(SkinHitTestElementChanged != null)
                SkinHitTestElementChanged(e);
        }
    }
}
