/*
 * Hit test results for the inner color matrix control: none or an item.
 */
namespace CYMENEX.XtraEditors
{
    public enum InnerColorMatrixControlHitTest
    {
        None,
        Item,
    }
}
