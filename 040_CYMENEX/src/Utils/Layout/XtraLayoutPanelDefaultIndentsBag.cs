/*
 * Supplies indents without skin data: content padding is the panel's dock padding plus, when the
 * panel has a border, the scaled default border padding; both separator sizes are 20 scaled by the
 * panel, and each control's margin is returned unchanged.
 */
using System.Windows.Forms;

namespace CYMENEX.Utils.Layout
{
    public class XtraLayoutPanelDefaultIndentsBag : IXtraLayoutPanelIndentsBag
    {
        private readonly XtraLayoutPanelBase layoutPanel;

        public XtraLayoutPanelDefaultIndentsBag(XtraLayoutPanelBase layoutPanel)
        {
            this.layoutPanel = layoutPanel;
        }

        public Padding ContentPadding
        {
            get
            {
                var dockPadding = layoutPanel.DockPadding;
                var result = new Padding(dockPadding.Left, dockPadding.Top, dockPadding.Right, dockPadding.Bottom);
                if (layoutPanel.HasBorder)
                    result += layoutPanel.ScalePadding(XtraLayoutPanelHelper.DefaultBorderPadding);
                return result;
            }
        }

        public int VerticalSeparatorWidth => layoutPanel.ScaleInteger(20);
        public int HorizontalSeparatorHeight => layoutPanel.ScaleInteger(20);

        public Padding GetControlMargin(System.Windows.Forms.Control control)
        {
            return control.Margin;
        }
    }
}
