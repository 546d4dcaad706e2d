/*
 * Which color model tabs appear: all, RGB or HSB.
 */
namespace CYMENEX.XtraEditors
{
    public enum ShowTabs
    {
        All,
        RGBModel,
        HSBModel,
    }
}
