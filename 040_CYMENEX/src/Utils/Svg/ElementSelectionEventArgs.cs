/*
 * Event data naming the SvgElement being selected; as a CancelEventArgs, a handler can set Cancel
 * to veto.
 */
using System.ComponentModel;
using System.Drawing.Imaging;

namespace CYMENEX.Utils.Svg {
    public class ElementSelectionEventArgs: CancelEventArgs {
        public ElementSelectionEventArgs(SvgElement element) {
            this.SvgElement = element;
        }
        public SvgElement SvgElement {
            get;
        }
    }
}
