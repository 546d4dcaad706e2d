/*
 * Builds the super-tooltip pair: both the view info and the window are made from the controller's
 * SuperTooltip content, and the window also takes the controller's shadow setting.
 */
namespace CYMENEX.Utils.Win {
    using CYMENEX.Utils.ToolTip.ViewInfo;

    internal class SuperToolTipFactory : ToolTipFactory {
        public override CYMENEX.Utils.ToolTip.ViewInfo.ToolTipViewInfoBase CreateViewInfo(ToolTipController controller) =>
            new CYMENEX.Utils.ViewInfo.ToolTipViewInfoSuperTip(controller.SuperTooltip);

        public override IToolTipWindow CreateWindow(ToolTipController controller) =>
            new SuperToolTipWindow(controller.SuperTooltip, controller.ShowShadow);
    }
}
