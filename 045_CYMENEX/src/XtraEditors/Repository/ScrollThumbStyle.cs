/*
 * Names three scroll thumb shapes: an up-left arrow, a down-right arrow, or a bar.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public enum ScrollThumbStyle
    {
        ArrowUpLeft,
        ArrowDownRight,
        Bar
    }
}
