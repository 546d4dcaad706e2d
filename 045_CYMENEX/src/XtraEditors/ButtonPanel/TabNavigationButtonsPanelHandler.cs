/*
 * Handles mouse input for a tab-navigation buttons panel and delegates hit testing, clicking and
 * repainting to the wrapped panel. A left press on a TabNavigationButton clicks it at once and
 * resets the handler state instead of waiting for release. A left press on any other button goes
 * through the base press handling.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ButtonsPanelControl;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ButtonPanel
{
    public class TabNavigationButtonsPanelHandler : BaseButtonHandler, IButtonsPanelHandler
    {
        public TabNavigationButtonsPanelHandler(IButtonsPanel panel)
        {
            Panel = panel;
        }
        public IButtonsPanel Panel { get; private set; }

        protected override void Invalidate() { Panel.Owner.Invalidate(); }
        protected override BaseButtonInfo CalcHitInfo(Point point)
        {
            return Panel.ViewInfo.CalcHitInfo(point);
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            // Presses with other mouse buttons, or outside any button, are ignored and never reach
            // the base handler.
            if (e.Button == MouseButtons.Left)
            {
                var buttonInfo = CalcHitInfo(e.Location);
                if (buttonInfo != null)
                {
                    if (buttonInfo.Button is TabNavigationButton) { PerformClick(buttonInfo.Button); Reset(); }
                    else
                        base.OnMouseDown(e);

                }
            }
        }
        protected override void PerformClick(IBaseButton button)
        {
            Panel.PerformClick(button);
        }
    }
}
