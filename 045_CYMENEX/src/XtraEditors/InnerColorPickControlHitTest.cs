/*
 * Hit results for the inner color pick control: none, automatic button, more button or color item.
 */
namespace CYMENEX.XtraEditors
{
    public enum InnerColorPickControlHitTest
    {
        None,
        AutomaticButton,
        MoreButton,
        ColorItem,
    }
}
