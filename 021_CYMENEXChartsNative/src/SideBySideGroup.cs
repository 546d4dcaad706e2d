/*
 * Tracks individual points for a side-by-side group, each mapped to the series that added it, and
 * counts the group as empty by its points rather than its series. UpdateInteractionKeys pushes the
 * interaction and index onto every tracked point. RemoveSeries drops that series' points, resets
 * their interaction and then removes the series itself.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public class SideBySideGroup : SideBySideGroupBase {
        public override bool IsEmpty { get { return points.Count == 0; } }
        readonly Dictionary<RefinedPoint, RefinedSeries> points = new();

        public SideBySideGroup(RefinedSeries series) : base(series) {
        }

        public void AddPoint(RefinedSeries series, RefinedPoint point) {
            // A duplicate point is ignored, so the first series registered for it is kept.
            if(!points.ContainsKey(point))
                points.Add(point, series);
        }
        public void RemovePoint(RefinedPoint point) {
            points.Remove(point);
        }
        public override void UpdateInteractionKeys(int index, SideBySideInteractionBase interaction) {
            foreach(RefinedPoint point in points.Keys)
                point.SetSeriesGroupsInteraction(interaction, index);
        }
        public override void RemoveSeries(RefinedSeries series) {
            List<RefinedPoint> pointsToRemove = new List<RefinedPoint>();
            foreach(RefinedPoint point in points.Keys) {
                // The cast forces reference comparison, so a distinct but equal series object does
                // not match.
                if((object)points[point] == (object)series)
                    pointsToRemove.Add(point);
            }
            // Removal happens in a second loop because the dictionary cannot change while its keys
            // are being enumerated.
            foreach(RefinedPoint point in pointsToRemove) {
                points.Remove(point);
                point.ResetSeriesGroupsInteraction();
            }
            base.RemoveSeries(series);
        }
    }
}
