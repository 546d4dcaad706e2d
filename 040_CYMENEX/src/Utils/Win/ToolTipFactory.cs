/*
 * Abstract factory through which a controller gets a matching view-info object and window
 * together; each subclass decides which tooltip style both belong to.
 */
namespace CYMENEX.Utils.Win {
    using CYMENEX.Utils.ToolTip.ViewInfo;

    internal abstract class ToolTipFactory {
        protected ToolTipFactory() {
        }

        public abstract CYMENEX.Utils.ToolTip.ViewInfo.ToolTipViewInfoBase CreateViewInfo(ToolTipController controller);
        public abstract IToolTipWindow CreateWindow(ToolTipController controller);
    }
}
