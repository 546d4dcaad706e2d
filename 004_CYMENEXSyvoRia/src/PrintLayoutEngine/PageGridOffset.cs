/*
 * Records where a page grid starts inside the preliminary grid: the index of its first preliminary
 * item and an offset.
 */
#region Using Directives

using System.Diagnostics;

#endregion

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
    [DebuggerDisplay("GridIndex: {FirstPreliminaryGridIndex} GridOffset: {FirstPreliminaryGridOffset}")]
    public class PageGridOffset {
        public int FirstPreliminaryGridIndex { get; set; }
        public int FirstPreliminaryGridOffset { get; set; }
    }
}
