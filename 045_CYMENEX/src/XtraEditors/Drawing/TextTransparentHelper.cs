/*
 * Paints a Windows edit control's background from a bitmap by answering the parent's
 * WM_CTLCOLOREDIT with a pattern brush built from the bitmap that getBackground returns. The
 * parent's window procedure passes its messages to ProcessParentWndProc, and the text control's
 * passes its messages to ProcessTextWndProc. The brush is cached in lastbrush and reused until a
 * parent WM_PAINT or disposal deletes it. Edits, key input, scrolling and clipboard messages
 * invalidate the text control so it repaints over that background.
 */
using CYMENEX.Utils.Drawing.Helpers;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Drawing
{
    public class TextTransparentHelper : IDisposable
    {
        private const int WM_PAINT = 0x000F;
        private const int WM_KEYFIRST = 0x0100;
        private const int WM_UNICHAR = 0x0109;
        private const int WM_COMMAND = 0x0111;
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int WM_CTLCOLOREDIT = 0x0133;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int WM_CUT = 0x0300;
        private const int WM_RENDERFORMAT = 0x0305;

        /// <summary>
        /// Called each time a brush is rebuilt; OnWmCtlColorEdit disposes the bitmap it returns
        /// after use.
        /// </summary>
        private Func<Bitmap> getBackground;
        private Control textbox;

        /// <summary>
        /// GDI brush handle owned by this object; IntPtr.Zero means none is cached, so the next
        /// WM_CTLCOLOREDIT builds one.
        /// </summary>
        private IntPtr lastbrush = IntPtr.Zero;

        public TextTransparentHelper(
            Func<Bitmap> getBackground,
            Control textbox
        )
        {
            this.getBackground = getBackground;
            this.textbox = textbox;
        }

        ~TextTransparentHelper()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Clearing textbox makes IsActive false, so every message hook afterwards does
            // nothing.
            textbox = null;
            getBackground = null;

            DestroyBrush();
        }

        private void DestroyBrush()
        {
            if (lastbrush != IntPtr.Zero)
            {
                NativeMethods.DeleteObject(lastbrush);
            }

            lastbrush = IntPtr.Zero;
        }

        private void ResetBrush()
        {
            DestroyBrush();

            InvalidateContent(textbox, false);
        }

        public bool IsActive => textbox != null;

        internal Bitmap GetTextBoxBackground()
        {
            if (!IsActive) return null;
            if (getBackground == null) return null;

            return getBackground();
        }

        /**
         * Processes messages of the parent form which have influence on drawing the background.
         */
        internal bool ProcessParentWndProc(Control parent, ref Message m)
        {
            if (!IsActive) return false;

            if (m.Msg == WM_CTLCOLOREDIT)
                return OnWmCtlColorEdit(ref m);

            // A parent repaint may change the background, so the cached brush is dropped and
            // rebuilt on the next WM_CTLCOLOREDIT.
            if (m.Msg == WM_PAINT)
            {
                ResetBrush();
                textbox.Invalidate();
            }

            return false;
        }

        internal bool ProcessTextWndProc(ref Message m)
        {
            if (!IsActive) return false;

            // Besides WM_COMMAND, this catches every message from WM_CUT up to, but not including,
            // WM_RENDERFORMAT.
            if (m.Msg == WM_COMMAND
                || (m.Msg >= WM_CUT && m.Msg < WM_RENDERFORMAT))
            {
                InvalidateContent(textbox, false);
            }

            if (m.Msg >= WM_KEYFIRST && m.Msg < WM_UNICHAR)
            {
                InvalidateContent(textbox, false);
            }

            if (m.Msg == WM_HSCROLL
                || m.Msg == WM_VSCROLL
                || m.Msg == WM_MOUSEWHEEL
                )
            {
                InvalidateContent(textbox, true);
            }

            // The method only observes messages, so the caller's default handling still runs.
            return false;
        }

        private void InvalidateContent(Control textbox, bool immediately = false)
        {
            if (textbox != null)
            {
                textbox.Invalidate();
            }
        }

        private Boolean OnWmCtlColorEdit(ref Message m)
        {
            if (!IsActive)
                return false;

            // For WM_CTLCOLOREDIT, WParam is the edit control's device context.
            IntPtr wparam = m.WParam;

            if (this.lastbrush != IntPtr.Zero)
            {
                // Mode 1 is TRANSPARENT, so text is drawn without filling its cells and the
                // returned brush shows through.
                NativeMethods.SetBkMode(wparam, 1);
                m.Result = this.lastbrush;
                return true;
            }

            using (Bitmap b = GetTextBoxBackground())
            {
                if (b == null)
                    return false;

                IntPtr hbitmap = b.GetHbitmap();
                this.lastbrush = NativeMethods.CreatePatternBrush(hbitmap);
                // Only the brush is kept: the intermediate HBITMAP is deleted here, and the using
                // block disposes the managed bitmap.
                NativeMethods.DeleteObject(hbitmap);
            }
            NativeMethods.SetBkMode(wparam, 1);
            m.Result = lastbrush;

            return true;
        }
    }
}
