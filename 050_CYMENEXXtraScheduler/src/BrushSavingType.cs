/*
 * Numbers eight brush storage forms 0 to 7; the first five match DXColorSavingType exactly.
 */
namespace CYMENEX.XtraScheduler {
    public enum BrushSavingType
    {
        Auto = 0,
        OleColor = 1,
        ArgbColor = 2,
        ColorString = 3,
        ColorInstance = 4,
        ImageBytes = 5,
        Image = 6,
        Brush = 7
    }

}
