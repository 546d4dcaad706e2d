/*
 * Seven property categories, numbered 0 (Appearance) through 6 (Data) by declaration order.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    public enum DesignerCategories {
        Appearance,
        Layout,
        Behavior,
        General,
        Misc,
        Elements,
        Data
    };
}
