/*
 * Builds the plain tooltip pair: a fresh default view-info object, and a styled window created
 * from the controller, which only the window step uses.
 */
namespace CYMENEX.Utils.Win {
    using CYMENEX.Utils.ToolTip.ViewInfo;

    internal class StandardToolTipFactory : ToolTipFactory {
        public override CYMENEX.Utils.ToolTip.ViewInfo.ToolTipViewInfoBase CreateViewInfo(ToolTipController controller) =>
            new CYMENEX.Utils.ToolTip.ViewInfo.ToolTipViewInfo();

        public override IToolTipWindow CreateWindow(ToolTipController controller) =>
            ToolTipControllerStyledWindowBase.Create(controller);
    }
}
