/*
 * Hyperlink click arguments built from a string block and mouse arguments, plus a settable Handled
 * flag that starts false.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Text.Internal;

namespace CYMENEX.Utils {
    public class OpenHyperlinkEventArgs : HyperlinkClickEventArgs {
        public OpenHyperlinkEventArgs() : base() {
        }
        public OpenHyperlinkEventArgs(StringBlock block, MouseEventArgs mouseArgs) : base(block, mouseArgs) { }
        public Boolean Handled { get; set; }
    }
}
