/*
 * Step variants of the stacked and full-stacked interaction containers. Both override
 * CalculateSupplyValue to return the previous neighbour's value, and they ignore the current
 * argument and the next neighbour.
 */
namespace CYMENEX.Charts.Native;

public class StackedStepInteractionContainer : StackedInteractionContainer {
    /// <summary>
    /// The one-argument constructor passes false as the continuous-view flag.
    /// </summary>
    public StackedStepInteractionContainer(ISeriesView view) : base(view, false) { }
    public StackedStepInteractionContainer(ISeriesView view, bool isContinuousView) : base(view, isContinuousView) { }
    protected override double CalculateSupplyValue(double currentArgument, double anotherArgumentPrev, double anotherValuePrev, double anotherArgumentNext, double anotherValueNext) {
        return anotherValuePrev;
    }
}
public class FullStackedStepInteractionContainer : FullStackedInteractionContainer {
    public FullStackedStepInteractionContainer(ISeriesView view) : base(view) { }
    public FullStackedStepInteractionContainer(ISeriesView view, bool isContinuousView) : base(view, isContinuousView) { }
    protected override double CalculateSupplyValue(double currentArgument, double anotherArgumentPrev, double anotherValuePrev, double anotherArgumentNext, double anotherValueNext) {
        return anotherValuePrev;
    }
}
