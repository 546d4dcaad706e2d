/*
 * Two vertical path moves: MoveLeft is 0 and MoveRight is 1.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public enum PathVerticalItemType
    {
        MoveLeft,
        MoveRight
    }
}
