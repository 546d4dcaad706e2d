/*
 * A panel control linked to a flyout panel that adjusts its painting to that panel. It skips
 * drawing its own panel while the flyout shows its beak form with the default border style. In
 * design mode it also draws a design-time hint through FlyoutPanelPainter, and changing the linked
 * flyout invalidates the control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.Utils {
    [ToolboxItem(false)]
    public class FlyoutPanelControl : PanelControl {
        private FlyoutPanel flyoutPanel;
        public FlyoutPanelControl() : this(null) {
        }
        public FlyoutPanelControl(FlyoutPanel flyoutPanel) {
            FlyoutPanel = flyoutPanel;
        }
        protected override bool GetAllowDrawPanel() {
            if(BorderStyle == BorderStyles.Default && FlyoutPanel != null && FlyoutPanel.IsBeakFormShown) return false;
            return base.GetAllowDrawPanel();
        }
        protected override void DrawPanel(GraphicsCache cache, GroupObjectInfoArgs info) {
            base.DrawPanel(cache, info);
            DrawDTHintIfNeeded(cache, info);
        }
        protected virtual void DrawDTHintIfNeeded(GraphicsCache cache, GroupObjectInfoArgs info) {
            if(FlyoutPanel == null || !DesignMode) return;
            new FlyoutPanelPainter().DrawDTHintIfNeeded(new FlyoutPanelObjectInfoArgs(FlyoutPanel.GetViewInfo(), cache, ClientRectangle));
        }

        [DXCategory("Options")]
        public FlyoutPanel FlyoutPanel {
            get { return flyoutPanel; }
            set {
                if(this.FlyoutPanel == value) return;
                flyoutPanel = value;
                OnFlyoutPanelChanged();
            }
        }

        protected virtual void OnFlyoutPanelChanged() {
            Invalidate();
        }
        protected override void Dispose(bool disposing) {
            // Clearing the link before base disposal runs OnFlyoutPanelChanged when a flyout was
            // attached, so the control invalidates once more.
            FlyoutPanel = null;
            base.Dispose(disposing);
        }
    }
}
