/*
 * Lists the ribbon item panel styles Default, Skin and Classic.
 */
namespace CYMENEX.XtraBars.Ribbon {
    public enum RibbonItemPanelStyle {
        Default,
        Skin,
        Classic
    }
}
