/*
 * Two horizontal path moves: MoveUp is 0 and MoveDown is 1.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public enum PathHorizontalItemType
    {
        MoveUp,
        MoveDown
    }
}
