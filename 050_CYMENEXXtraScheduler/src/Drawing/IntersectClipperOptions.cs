/*
 * Three clipping options, valued 0 to 2.
 */
namespace CYMENEX.XtraScheduler.Drawing
{
    public enum IntersectClipperOptions
    {
        SkipCurrentClip,
        ApplyCurrentClip,
        ApplyCurrentClipOptimizePerformance
    }

}
