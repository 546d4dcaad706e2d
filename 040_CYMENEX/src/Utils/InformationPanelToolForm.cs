/*
 * A flyout tool form for information panels that passes its owner, flyout and options unchanged to
 * its base.
 */
using System.Windows.Forms;

namespace CYMENEX.Utils {
    public class InformationPanelToolForm : FlyoutPanelToolForm {
        public InformationPanelToolForm(Control owner, FlyoutPanel flyout, FlyoutPanelOptions options)
            : base(owner, flyout, options) {
        }
    }
}
