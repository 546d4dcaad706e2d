/*
 * Stacked interaction container whose per-point interactions are full-stacked ones, built from the
 * container's series, the series index and the point.
 */
namespace CYMENEX.Charts.Native;

public class FullStackedInteractionContainer : StackedInteractionContainer
{
    /// <summary>
    /// Defaults to a non-continuous view.
    /// </summary>
    public FullStackedInteractionContainer(ISeriesView view) : base(view, false)
    {
    }

    public FullStackedInteractionContainer(ISeriesView view, bool isContinuousView) : base(view, isContinuousView)
    {
    }

    protected override StackedPointInteraction CreatePointInteraction(int seriesIndex, RefinedPoint point)
    {
        return new FullStackedPointInteraction(Series, seriesIndex, point);
    }
}
