/*
 * Five color storage forms 0 to 4, matching BrushSavingType's first five.
 */
namespace CYMENEX.XtraScheduler {
    public enum DXColorSavingType
    {
        Auto = 0,
        OleColor = 1,
        ArgbColor = 2,
        ColorString = 3,
        ColorInstance = 4
    }
}
