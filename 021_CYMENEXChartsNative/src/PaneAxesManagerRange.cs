/*
 * Records the visible range of a pane's primary X and Y axes before they change. After the
 * primaries scroll or zoom, it shifts secondary axes to match. Each primary's edge movement is
 * measured as a fraction of its whole range. That fraction is applied to each secondary axis in
 * its transformed scale space, then clamped to the whole range and mapped back.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

/// <summary>
/// Holds an axis visual range both as numbers and as the original axis values.
/// </summary>
public class AxisRangeInfo {
	public double Min {get; private set;}
	public double Max {get; private set;}
	public object MinValue {get; private set;}
	public object MaxValue {get; private set;}

	public AxisRangeInfo(IAxisRangeData axisRange) {
		Min = axisRange.Min;
		Max = axisRange.Max;
		MinValue = axisRange.MinValue;
		MaxValue = axisRange.MaxValue;
	}

	/// <summary>
	/// Restores the stored range on a visual range by scrolling or zooming it.
	/// </summary>
	public void ApplyState(IVisualAxisRangeData axisRange) {
		axisRange.ScrollOrZoomRange(MinValue, MaxValue, Min, Max);
	}

	#region IEquatable
	/// <summary>
	/// Only the numeric Min and Max take part in equality; MinValue and MaxValue are ignored.
	/// </summary>
	public override bool Equals(object obj) {
		AxisRangeInfo range = obj as AxisRangeInfo;
		return range != null && range.Max == Max && range.Min == Min;
	}
	public override int GetHashCode() {
		return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(Min, Max);
	}
	#endregion IEquatable
}

public class RangesSnapshot {

	private readonly IAxisData axisX;
	private readonly IAxisData axisY;
	private readonly AxisRangeInfo xAxisRange;
	private readonly AxisRangeInfo yAxisRange;

	public IAxisData AxisX {get { return axisX; }}
	public IAxisData AxisY {get { return axisY; }}
	public AxisRangeInfo XRange {get { return xAxisRange; }}
	public AxisRangeInfo YRange {get {return yAxisRange;}}

	#region IEquatable
	public override bool Equals(object obj) {
		RangesSnapshot snapshot = obj as RangesSnapshot;
		return snapshot != null && xAxisRange.Equals(snapshot.xAxisRange) && yAxisRange.Equals(snapshot.yAxisRange);
	}

	public override int GetHashCode() {
		return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(xAxisRange, yAxisRange);
	}
	#endregion IEquatable

	/// <summary>
	/// Captures both visual ranges at construction, so it must be created before the primary axes
	/// change.
	/// </summary>
	public RangesSnapshot(IAxisData axisX, IAxisData axisY) {
		this.axisX = axisX;
		this.axisY = axisY;
		xAxisRange = new AxisRangeInfo(axisX.VisualRange);
		yAxisRange = new AxisRangeInfo(axisY.VisualRange);
	}

	#region CorrectingLogic
	/// <summary>
	/// Returns how far an edge moved as a fraction of the whole range. With whole range 0..100, an
	/// old min of 20 and a new min of 30, the change is 0.3 - 0.2 = 0.1.
	/// </summary>
	static double CalculateEdgeChange(IWholeAxisRangeData wholeRange, double value, double oldValue) {
		double newEdge = (value - wholeRange.Min)/wholeRange.Delta;
		double oldEdge = (oldValue - wholeRange.Min)/wholeRange.Delta;
		return newEdge - oldEdge;
	}

	static double Correct(double value) {
		if(value < 0) return 0;
		if(value > 1) return 1;
		return value;
	}

	static void CorrectSecondaryAxesPositions(IList<IAxisData> axes, AxisRangeInfo oldRange, IAxisData primaryAxis, bool useDeltaFactor) {
		double minDelta = CalculateEdgeChange(primaryAxis.WholeRange, primaryAxis.VisualRange.Min, oldRange.Min);
		double maxDelta = CalculateEdgeChange(primaryAxis.WholeRange, primaryAxis.VisualRange.Max, oldRange.Max);
		double min, max;
		foreach(IAxisData axis in axes) {
			// When exactly one of the two axes is reversed, the deltas are negated and swapped.
			// minDelta 0.1 and maxDelta 0.2 become min -0.2 and max -0.1.
			if(axis.Reverse ^ primaryAxis.Reverse) {
				min = -maxDelta;
				max = -minDelta;
			} else {
				min = minDelta;
				max = maxDelta;
			}
			ITransformation transformation = axis.AxisScaleTypeMap.Transformation;
			double wholeMinT = transformation.TransformForward(axis.WholeRange.Min);
			double wholeMaxT = transformation.TransformForward(axis.WholeRange.Max);
			double wholeDeltaT = wholeMaxT - wholeMinT;
			// Positions are normalised to 0..1 of the whole range in transformed space, so the
			// shift stays proportional on non-linear scales.
			double axisMinT = (transformation.TransformForward(axis.VisualRange.Min) - wholeMinT)/wholeDeltaT;
			double axisMaxT = (transformation.TransformForward(axis.VisualRange.Max) - wholeMinT)/wholeDeltaT;
			// Scales the shift by how zoomed this axis is compared with the primary. An axis
			// showing 0.5 of its whole range against a primary showing 0.25 gets factor 2,
			// doubling the shift.
			double deltaFactor = useDeltaFactor ? axis.VisualRange.Delta/axis.WholeRange.Delta/(primaryAxis.VisualRange.Delta/primaryAxis.WholeRange.Delta) : 1;
			double axisMin = Correct(axisMinT + min*deltaFactor);
			double axisMax = Correct(axisMaxT + max*deltaFactor);
			// If clamping collapses or inverts the range, the axis keeps its current positions.
			if(axisMin > axisMax || axisMin == axisMax) {
				axisMin = axisMinT;
				axisMax = axisMaxT;
			}
			double minV = transformation.TransformBackward(wholeMinT + axisMin*wholeDeltaT);
			double maxV = transformation.TransformBackward(wholeMinT + axisMax*wholeDeltaT);
			PaneAxesManager.SetMinMax(axis, minV, maxV);
		}
	}
	#endregion CorrectingLogic

	/// <summary>
	/// Shifts the given axes by the movement of the primary X axis since the snapshot.
	/// </summary>
	public void CorrectAxesXPositions(IList<IAxisData> axes, bool useDeltaFactor) {
		CorrectSecondaryAxesPositions(axes, xAxisRange, axisX, useDeltaFactor);
	}
	public void CorrectAxesYPositions(IList<IAxisData> axes, bool useDeltaFactor) {
		CorrectSecondaryAxesPositions(axes, yAxisRange, axisY, useDeltaFactor);
	}
}
