/*
 * Base for containers that hold at most one refined series, at index 0 of Series. Replacing or
 * recalculating removes the current points before inserting new ones, so no stale points remain.
 */
namespace CYMENEX.Charts.Native;


public abstract class SingleSeriesContainer : SeriesContainer
{
    protected SingleSeriesContainer(ISeriesView view)
        : base(view)
    {
    }

    protected override void ResetRefinedSeries(RefinedSeries refinedSeries)
    {
        // Only the held series is reset; any other series is ignored.
        if (Series.Count > 0 && Series[0] == refinedSeries)
            RemoveRefinedPoints(0, refinedSeries);
    }

    public void SetRefinedSeries(RefinedSeries refinedSeries)
    {
        if (Series.Count > 0)
        {
            RemoveRefinedPoints(0, Series[0]);
        }

        Series.Clear();
        Series.Add(refinedSeries);
        InsertRefinedPoints(0, refinedSeries);
    }

    public override void Recalculate()
    {
        if (Series.Count > 0)
        {
            RemoveRefinedPoints(0, Series[0]);
            InsertRefinedPoints(0, Series[0]);
        }
    }
}
