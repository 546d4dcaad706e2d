/*
 * Describes one heatmap cell by its index and its X argument, Y argument, color value and tag,
 * with value equality over all five.
 */
using System;
using CYMENEX.Charts.Heatmap.Native;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Heatmap {
    public class HeatmapCell : IEquatable<HeatmapCell> {
        /// <summary>
        /// Checks reference identity and null before calling Equals, so two null cells compare
        /// equal and a null against a cell gives false without any call on null.
        /// </summary>
        public static bool operator ==(HeatmapCell a, HeatmapCell b) {
            if(ReferenceEquals(a, b)) return true;
            if(ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.Equals(b);
        }
        public static bool operator !=(HeatmapCell a, HeatmapCell b) {
            return !(a == b);
        }
        internal CellIndex Index { get; }
        public object XArgument { get; }
        public object YArgument { get; }
        public object ColorValue { get; }
        public object Tag { get; }
        internal HeatmapCell(object xArgument, object yArgument, object colorValue, object tag, CellIndex cellIndex) {
            XArgument = xArgument;
            YArgument = yArgument;
            ColorValue = colorValue;
            Tag = tag;
            Index = cellIndex;
        }
        /// <summary>
        /// Null-aware comparison: two nulls are equal, otherwise the first value's Equals decides.
        /// </summary>
        bool AreEqual(object a, object b) {
            return a == null ? b == null : a.Equals(b);
        }
        public override bool Equals(object obj) {
            HeatmapCell heatmapCell = obj as HeatmapCell;
            if(heatmapCell == null) return false;
            return Equals(heatmapCell);
        }
        public bool Equals(HeatmapCell heatmapCell) {
            return heatmapCell.Index == Index && AreEqual(heatmapCell.XArgument, XArgument) && AreEqual(heatmapCell.YArgument, YArgument) && AreEqual(heatmapCell.ColorValue, ColorValue) && AreEqual(heatmapCell.Tag, Tag);
        }
        /// <summary>
        /// Hashes the same five members that Equals compares, so equal cells hash alike.
        /// </summary>
        public override int GetHashCode() {
            return HashCodeHelper.CalculateGeneric(Index, XArgument, YArgument, ColorValue, Tag);
        }
    }
}
