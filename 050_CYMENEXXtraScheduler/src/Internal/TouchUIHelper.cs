/*
 * In touch UI mode only, scales a control's maximum width by the touch factor of its look and
 * feel.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;

using CYMENEX.LookAndFeel.Helpers;
using CYMENEX.Utils.Internal;
using CYMENEX.XtraEditors;

#endregion
namespace CYMENEX.XtraScheduler.Internal {
    internal static class TouchUIHelper {
        public static void UpdateMaxWidth(Control control, ContainerUserLookAndFeel lookAndFeel) {
            if (WindowsFormsSettings.TouchUIMode != LookAndFeel.TouchUIMode.True)
                return;
            // A zero width means no limit, so there is nothing to scale.
            if (control.MaximumSize.Width == 0)
                return;
            float factor = TouchUIAdapter.GetFactor(lookAndFeel);
            Size size = control.MaximumSize;
            // A factor of 1.5 turns 200 into 300; the cast drops any fraction, and the height is
            // kept.
            control.MaximumSize = new Size((int)(factor * size.Width), size.Height);
        }
    }
}
