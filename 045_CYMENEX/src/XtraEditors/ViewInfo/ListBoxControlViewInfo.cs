/*
 * Declares the handler delegate for customizing a list box control's context buttons.
 */
using CYMENEX.Utils;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Internal;
using CYMENEX.Utils.Drawing.Internal;
using CYMENEX.Utils.Animation;

namespace CYMENEX.XtraEditors.ViewInfo {
    public delegate void ListBoxControlContextButtonCustomizeEventHandler(object sender, ListBoxControlContextButtonCustomizeEventArgs e);
}
