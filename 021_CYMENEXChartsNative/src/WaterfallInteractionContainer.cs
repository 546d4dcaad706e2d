/*
 * Builds waterfall interactions through the value options of the first series' view and links each
 * interaction to an earlier one. Subtotal points found while the interactions are created are
 * queued. After the links are refreshed, each queued point gets its series point rebuilt around
 * its absolute value. Invalidate sets a flag so that EnsureInteractions does this work once after
 * each invalidation.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public class WaterfallInteractionContainer : StackedInteractionContainer {
    /// <summary>
    /// Filled by CreatePointInteraction and emptied by UpdateSubtotalPoints, so each queued
    /// subtotal is rebuilt only once per refresh.
    /// </summary>
    readonly List<RefinedPoint> subTotalPoints = new List<RefinedPoint>();

    protected override bool ShouldUpdateOnChangePoint { get { return true; } }

    public WaterfallInteractionContainer(ISeriesView view) : base(view, false) { }

    void UpdateSubtotalPoints() {
        foreach(RefinedPoint point in subTotalPoints) {
            ISeriesPoint sPoint = point.SeriesPoint;
            if(sPoint is null) continue;
            // A nonzero color is passed on as the extra values; a zero or missing color passes
            // null.
            var values = sPoint.ColorCore.HasValue && sPoint.ColorCore.Value != 0 ? new object[] { sPoint.ColorCore.Value } : null;
            // The rebuilt point keeps the argument and tag, and its only value is the subtotal's
            // absolute value.
            IDataPoint newSeriesPoint = ((ISeriesPointFactory)sPoint.Owner)?.CreateSeriesPoint(sPoint.Owner, sPoint.ArgumentX.UserArgument, new object[] { ((IWaterfallPoint)point).AbsoluteValue }, sPoint.Tag, values);
            point.ReplaceSeriesPoint(newSeriesPoint);
        }
        subTotalPoints.Clear();
    }

    /// <summary>
    /// Starts true so the first EnsureInteractions call links the interactions.
    /// </summary>
    bool needUpdatePrevInteractions = true;
    protected override void Invalidate() {
        base.Invalidate();
        needUpdatePrevInteractions = true;
    }
    protected override StackedPointInteraction CreatePointInteraction(int seriesIndex, RefinedPoint point) {
        if(((IWaterfallPoint)point).IsSubTotal) subTotalPoints.Add(point);
        // Every series' interaction comes from the first series' view options, whatever
        // seriesIndex is.
        return ((IWaterfallSeriesView)Series[0].SeriesView).ValueOptions.CreatePointInteraction(Series, seriesIndex, point);
    }
    public override void EnsureInteractions() {
        if(needUpdatePrevInteractions) {
            WaterfallPointInteraction prev = null;
            foreach(WaterfallPointInteraction interaction in SortedInteractionsByArgument) {
                if(prev != null)
                    interaction.UpdatePrevValues(prev);
                // An interaction whose ShouldConsiderValue is false is never used as a
                // predecessor, except the first one, so each later interaction links to the latest
                // one that counts.
                if(interaction.ShouldConsiderValue || prev == null)
                    prev = interaction;
            }
            UpdateSubtotalPoints();
            needUpdatePrevInteractions = false;
        }
    }
}
