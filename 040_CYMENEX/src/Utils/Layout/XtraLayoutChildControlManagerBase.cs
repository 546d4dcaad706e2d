/*
 * Base for per-panel child-control managers: Update does nothing when the panel has no controls,
 * and reassigns tab indices only when automatic tab order is on outside design mode.
 */
namespace CYMENEX.Utils.Layout
{
    public abstract class XtraLayoutChildControlManagerBase
    {
        public void Update()
        {
            if (Panel.Controls.Count == 0)
                return;
            if (Panel.AutoTabOrder && !Panel.IsDesignMode)
                UpdateTabIndices();
        }

        protected abstract void UpdateTabIndices();

        protected IXtraLayoutPanel Panel { get; }

        protected XtraLayoutChildControlManagerBase(IXtraLayoutPanel panel)
        {
            Panel = panel;
        }
    }
}
