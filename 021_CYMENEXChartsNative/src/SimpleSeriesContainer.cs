/*
 * Keeps the points of one series in a single simple interaction, which is also exposed to the
 * assembly. Unlike the range container, every point is added or removed, empty ones included. Bulk
 * removal clears the interaction whatever arguments are passed.
 */
namespace CYMENEX.Charts.Native;

using System.Collections.Generic;

public class SimpleSeriesContainer : SingleSeriesContainer
{
    private readonly SimplePointInteraction interaction = new SimplePointInteraction();

    internal SimplePointInteraction Interaction => interaction;

    /// <summary>
    /// Built fresh on each read, wrapping the one shared interaction.
    /// </summary>
    public override IList<IPointInteraction> PointInteractions => new List<IPointInteraction>() { interaction };

    public SimpleSeriesContainer(ISeriesView view) : base(view)
    {
    }

    protected override void InsertRefinedPoints(int seriesIndex, RefinedSeries refinedSeries)
    {
        foreach (RefinedPoint point in refinedSeries.FinalPoints)
            InsertRefinedPoint(refinedSeries, point);
    }

    protected override void RemoveRefinedPoints(int seriesIndex, RefinedSeries refinedSeries, bool removeAll = false)
    {
        interaction.Clear();
    }

    protected override void InsertRefinedPoint(RefinedSeries refinedSeries, RefinedPoint point)
    {
        interaction.AddPoint(point);
    }

    protected override void RemoveRefinedPoint(RefinedSeries refinedSeries, RefinedPoint point)
    {
        interaction.RemovePoint(point);
    }
}
