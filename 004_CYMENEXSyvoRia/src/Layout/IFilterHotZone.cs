/*
 * Exposes a settable rectangle that marks a filter hot zone.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Layout {
    public interface IFilterHotZone {
        Rectangle BoundsHotZone { get; set; }
    }
}
