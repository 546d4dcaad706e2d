/*
 * Exposes a progress panel to accessibility clients as a pane. Its name and description are the
 * view info's caption and description. After Dispose drops the panel reference, both return null.
 */
using CYMENEX.Accessibility;
using System.Windows.Forms;

namespace CYMENEX.XtraWaitForm {
    public class ProgressPanelAccessibleObject : BaseControlAccessible {
        ProgressPanel progressPanel;
        public ProgressPanelAccessibleObject(ProgressPanel progressPanel) : base(progressPanel) {
            this.progressPanel = progressPanel;
        }
        public override void Dispose() {
            progressPanel = null;
            base.Dispose();
        }
        protected override string GetName() {
            return progressPanel?.ViewInfo.Caption;
        }
        protected override string GetDescription() {
            return progressPanel?.ViewInfo.Description;
        }
        protected override AccessibleRole GetRole() {
            return AccessibleRole.Pane;
        }
    }
}
