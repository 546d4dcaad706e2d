/*
 * Small changes apply either to the arrow keys only or to the arrow keys and the mouse.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public enum SmallChangeUseMode
    {
        ArrowKeys,
        ArrowKeysAndMouse
    }
}
