/*
 * Read-write colors for sparkline parts: series, negative points, axis, markers, and first, last,
 * highest and lowest points.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Model {
    public interface ISparklineColors {
        Color Series { get; set; }
        Color Negative { get; set; }
        Color Axis { get; set; }
        Color Markers { get; set; }
        Color First { get; set; }
        Color Last { get; set; }
        Color Highest { get; set; }
        Color Lowest { get; set; }
    }
}
