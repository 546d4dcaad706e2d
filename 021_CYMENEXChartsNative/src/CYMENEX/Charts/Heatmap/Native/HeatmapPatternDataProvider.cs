/*
 * Resolves heatmap pattern placeholders for one cell, given by a CellIndex context. "X" and "Y"
 * give the cell's axis coordinates and "V" gives its color value. Any other constant is looked up
 * as a custom value under that name. A lookup succeeds only for a valid index and a non-null
 * value. CellIndex is a value-equality pair in which any negative component marks it invalid.
 */
using System;
using CYMENEX.Charts.Native;

namespace CYMENEX.Charts.Heatmap.Native
{
    public class HeatmapPatternDataProvider : PatternDataProvider
    {
        readonly string patternConstant;
        readonly HeatmapData heatmapData;
        /// <summary>
        /// The cast relies on the context having passed CheckContext, which accepts only CellIndex
        /// values.
        /// </summary>
        CellIndex CellIndex { get { return (CellIndex)Context; } }

        public HeatmapPatternDataProvider(string patternConstant, HeatmapData heatmapData)
        {
            this.patternConstant = patternConstant;
            this.heatmapData = heatmapData;
        }

        /// <summary>
        /// X and Y index separate coordinate lists, while the color and custom values need both
        /// indexes.
        /// </summary>
        object GetValue()
        {
            switch (patternConstant)
            {
                case "X":
                    return heatmapData.XCoords[CellIndex.X];
                case "Y":
                    return heatmapData.YCoords[CellIndex.Y];
                case "V":
                    return heatmapData.GetColorValue(CellIndex.X, CellIndex.Y);
                default:
                    return heatmapData.GetCustomValue(CellIndex.X, CellIndex.Y, patternConstant);
            }
        }

        protected override bool TryGetValue(out object value)
        {
            value = null;
            // Invalid indexes skip the lookup, so negative indexes never reach the coordinate
            // lists.
            if(CellIndex.IsValid)
                value = GetValue();
            // A null value from any branch counts as a failed lookup.
            return value != null;
        }

        public override bool CheckContext(object value)
        {
            return value is CellIndex;
        }
    }

    public struct CellIndex : IEquatable<CellIndex>
    {
        /// <summary>
        /// Both components are -1, so IsValid is false for it.
        /// </summary>
        public static readonly CellIndex Invalid = new CellIndex(-1, -1);

        public static bool operator ==(CellIndex a, CellIndex b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(CellIndex a, CellIndex b) { return !(a == b); }

        public int Y { get; private set; }
        public int X { get; private set; }
        /// <summary>
        /// One negative component is enough, so (3, -1) is invalid.
        /// </summary>
        public bool IsValid { get { return X >= 0 && Y >= 0; } }

        public CellIndex(int xIndex, int yIndex)
        {
            X = xIndex;
            Y = yIndex;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CellIndex)) return false;
            var other = (CellIndex)obj;
            return this == other;
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that == compares, so equal indexes hash alike.
            return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(X, Y);
        }

        public bool Equals(CellIndex other)
        {
            return this == other;
        }
    }
}
