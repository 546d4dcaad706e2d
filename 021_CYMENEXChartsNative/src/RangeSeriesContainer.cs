/*
 * Keeps the non-empty points of one series in a single range interaction and exposes that
 * interaction's maximum and minimum, measured against the series view. Bulk insertion adds the
 * final points one at a time, and bulk removal clears the interaction.
 */
namespace CYMENEX.Charts.Native;

using System.Collections.Generic;

public class RangeSeriesContainer : SingleSeriesContainer, ISupportMinMaxValues
{
    private readonly RangePointInteraction interaction;

    public double Max => interaction.GetMaxValue(SeriesView);

    public double Min => interaction.GetMinValue(SeriesView);

    /// <summary>
    /// A new one-element list is built on each read, so changing the returned list does not change
    /// the container.
    /// </summary>
    public override IList<IPointInteraction> PointInteractions => new List<IPointInteraction>() { interaction };

    public RangeSeriesContainer(ISeriesView view)
        : base(view)
    {
        interaction = new RangePointInteraction();
    }

    protected override void InsertRefinedPoints(int seriesIndex, RefinedSeries refinedSeries)
    {
        foreach (RefinedPoint point in refinedSeries.FinalPoints)
            InsertRefinedPoint(refinedSeries, point);
    }

    /// <summary>
    /// Ignores the index and removeAll flag and clears every stored point.
    /// </summary>
    protected override void RemoveRefinedPoints(int seriesIndex, RefinedSeries refinedSeries, bool removeAll = false)
    {
        interaction.Clear();
    }

    protected override void InsertRefinedPoint(RefinedSeries refinedSeries, RefinedPoint point)
    {
        // Empty points are skipped both here and on removal, so adds and removes stay matched.
        if (!point.IsEmpty)
            interaction.AddPoint(point);
    }

    protected override void RemoveRefinedPoint(RefinedSeries refinedSeries, RefinedPoint point)
    {
        if (!point.IsEmpty)
            interaction.RemovePoint(point);
    }

    public double GetAbsMinValue()
    {
        return 0.0;
    }
}
