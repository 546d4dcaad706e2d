/*
 * Four time region brush types, valued 0 to 3.
 */
namespace CYMENEX.XtraScheduler {
    public enum TimeRegionBrushType
    {
        Solid,
        OutlinedDiamond,
        ForwardDiagonal,
        BackwardDiagonal
    }

}
