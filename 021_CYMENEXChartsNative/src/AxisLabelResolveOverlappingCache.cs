/*
 * Snapshots the Angle, Offset and Visible values of a list of axis labels and can later write them
 * back by position. Store hands the snapshot to the axis through its OverlappingCache property.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public class AxisLabelResolveOverlappingCache
    {
        private readonly CacheItem[] items;
        private readonly IResolveLabelsOverlappingAxis axis;

        public int Count => items != null ? items.Length : 0;

        public AxisLabelResolveOverlappingCache(IResolveLabelsOverlappingAxis axis, List<IAxisLabelLayout> labels)
        {
            this.axis = axis;
            // An empty list leaves items null, so Count is 0 and Apply does nothing.
            if (labels.Count > 0)
            {
                items = new CacheItem[labels.Count];
                var index = 0;
                foreach (var label in labels)
                    items[index++] = new CacheItem
                    {
                        Angle = label.Angle,
                        Offset = label.Offset,
                        Visible = label.Visible
                    };
            }
        }

        /// <summary>
        /// Values are matched by index, so the list must hold the same labels in the same order as
        /// when the snapshot was taken.
        /// </summary>
        public void Apply(List<IAxisLabelLayout> labels)
        {
            if (items != null)
            {
                if (items.Length != labels.Count) return; // the lists aren't consistent
                var index = 0;
                foreach (var label in labels)
                {
                    label.Visible = items[index].Visible;
                    label.Offset = items[index].Offset;
                    label.Angle = items[index].Angle;
                    index++;
                }
            }
        }

        /// <summary>
        /// This stores a reference to this instance, so later Apply calls through the axis use this
        /// snapshot.
        /// </summary>
        public void Store()
        {
            axis.OverlappingCache = this;
        }

        /// <summary>
        /// CacheItem is a struct, so the array holds its own entries rather than references to the
        /// labels.
        /// </summary>
        private struct CacheItem
        {
            public double Angle { get; set; }
            public GRealPoint2D Offset { get; set; }
            public bool Visible { get; set; }
        }
    }
}
