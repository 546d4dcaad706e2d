/*
 * Maps data values on a chart axis to pixel coordinates along the axis, and pixel coordinates back
 * to data values. The static factory picks the single-interval mapper unless the axis has several
 * intervals with layouts, in which case it picks the multi-interval mapper. A forward mapping
 * looks up an interval layout and passes the value and the interval's range ends through the axis
 * scale transformation. It then interpolates linearly into the layout's pixel bounds and flips the
 * result for reversed axes. The inverse methods first undo the flip, find the layout by
 * coordinate, interpolate in transformed space and transform back, so subclasses only supply
 * layout lookup.
 */
using System;
using CYMENEX.Utils;
using Math = System.Math;
namespace CYMENEX.Charts.Native {
	public abstract class AxisMappingCore : IAxisMappingCore {
		readonly IAxisData axis;
		readonly double axisLength;
		readonly double cutAxisLength;
		protected IAxisData Axis { get { return axis; } }
		protected double CutAxisLength { get { return cutAxisLength; } }
		public double AxisLength { get { return this.axisLength; } }
		public static IAxisMappingCore Create(IIntervalLayoutProvider intervalLayoutProvider, IAxisData axis, double length) {
			IIntervalContainer container = axis as IIntervalContainer;
			// Falls back to one interval when the axis is not an interval container, has null or
			// exactly one interval, or the provider returns no layouts for it.
			if (container == null || container.Intervals == null || container.Intervals.Count == 1 || intervalLayoutProvider.GetIntervalLayouts(axis) == null)
				return new SingleIntervalMappingCore(axis, length);
			return new MultiIntervalMappingCore(axis, intervalLayoutProvider, length);
		}
		protected AxisMappingCore(IAxisData axis, double axisLength) {
			this.axis = axis;
			this.axisLength = axisLength;
			// The last usable pixel is one less than the length, floored at zero: a length of 100
			// gives coordinates 0..99, and a length of 0.5 gives 0.
			this.cutAxisLength = Math.Max(0.0, axisLength - 1.0);
		}
		double ApplyReverse(double value) {
			// Reflects about the last pixel, so with length 100 the coordinate 0 becomes 99 and 10
			// becomes 89.
			return axis.Reverse ? cutAxisLength - value : value;
		}
		double GetCoord(double min, double max, double value, double dimension) {
			// When max is not greater than min by more than epsilon, every value maps to 0 instead
			// of dividing by a zero or negative span.
			if (max - min <= double.Epsilon)
				return 0;
			// Example: min 0, max 10, value 5 and dimension 99 give 49.5.
			return (value - min) / (max - min) * dimension;
		}
		double GetAxisValueInternal(double value, bool exactValue) {
			Transformation transformation = axis.AxisScaleTypeMap.Transformation;
			IntervalLayout layout = GetIntervalLayout(value, exactValue);
			// With no layout for the value, NaN flows out through every public forward mapping.
			if (layout == null)
				return double.NaN;
			var range = layout.Interval.Range;
			double transformedMin = transformation.TransformForward(range.Min);
			double transformedMax = transformation.TransformForward(range.Max);
			double coord = GetCoord(transformedMin, transformedMax, transformation.TransformForward(value), layout.Bounds.Length) + layout.Bounds.Start;
			return ApplyReverse(coord);
		}
		double GetClampedAxisValueInternal(double value, bool exactValue) {
			Transformation transformation = axis.AxisScaleTypeMap.Transformation;
			IntervalLayout layout = GetIntervalLayout(value, exactValue);
			if (layout == null)
				return double.NaN;
			var range = layout.Interval.Range;
			double transformedMin = transformation.TransformForward(range.Min);
			double transformedMax = transformation.TransformForward(range.Max);
			var transformedRange = new MinMaxValues(transformedMin, transformedMax);
			double coord = AxisCoordCalculator.GetClampedCoord(transformedRange, transformation.TransformForward(value), layout.Bounds.Length) + layout.Bounds.Start;
			return ApplyReverse(coord);
		}
		/// <summary>
		/// The exactLayout flag comes from the GetExact* entry points, and its meaning is left to
		/// each subclass.
		/// </summary>
		protected abstract IntervalLayout GetIntervalLayout(double value, bool exactLayout);
		protected abstract IntervalLayout GetIntervalLayoutByCoordinate(double coordinate);
		/// <summary>
		/// Used by the diapason lookup; subclasses may override it to choose a layout for a
		/// coordinate that lies in no layout.
		/// </summary>
		protected virtual IntervalLayout GetNearestIntervalLayout(double coordinate) {
			return GetIntervalLayoutByCoordinate(coordinate);
		}
		public double GetAxisValue(double value) {
			return GetAxisValueInternal(value, false);
		}
		public double GetExactAxisValue(double value) {
			return GetAxisValueInternal(value, true);
		}
		public double GetRoundedAxisValue(double value) {
			double coord = GetAxisValue(value);
			return GeometricUtils.StrongRound(coord);
		}
		public double GetRoundedExactAxisValue(double value) {
			double coord = GetExactAxisValue(value);
			// A NaN from a missing layout is returned as NaN rather than rounded.
			return double.IsNaN(coord) ? double.NaN: GeometricUtils.StrongRound(coord);
		}
		public double GetClampedAxisValue(double value) {
			return GetClampedAxisValueInternal(value, false);
		}
		public double GetClampedExactAxisValue(double value) {
			return GetClampedAxisValueInternal(value, true);
		}
		public double GetRoundedClampedAxisValue(double value) {
			return GeometricUtils.StrongRound(GetClampedAxisValue(value));
		}
		public double GetInternalCoord(double value) {
			// The input is a screen coordinate, so the reverse flip is undone before the layout
			// lookup and the relative position are computed.
			value = ApplyReverse(value);
			IntervalLayout layout = GetIntervalLayoutByCoordinate(value);
			if (layout == null)
				return double.NaN;
			// Fraction of the way across the layout: bounds starting at 0 with length 99 and a
			// coordinate of 49.5 give 0.5.
			double relativeCoord = (value - layout.Bounds.Start) / layout.Bounds.Length;
			var range = layout.Interval.Range;
			Transformation transformation = axis.AxisScaleTypeMap.Transformation;
			// The result is interpolated in transformed space and mapped back to a data value.
			return transformation.TransformBackward(AxisCoordCalculator.GetInternalValue(transformation.TransformForward(range.Min), transformation.TransformForward(range.Max), relativeCoord));
		}
		public int GetRoundedInterval(double interval) {
			// Pixel width of a data interval, measured from the start of the whole range. Abs
			// keeps the result non-negative on reversed axes: if 0 maps to 0 and 10 maps to 99, an
			// interval of 10 gives 99.
			return (int)Math.Abs(GetRoundedAxisValue(axis.WholeRange.Min + interval) - GetRoundedAxisValue(axis.WholeRange.Min));
		}
		public MinMaxValues GetCoordDiapasonInternal(double value, int diapason) {
			value = ApplyReverse(value);
			IntervalLayout layout = GetNearestIntervalLayout(value);
			if (layout == null)
				return MinMaxValues.Empty;
			var range = layout.Interval.Range;
			Transformation transformation = axis.AxisScaleTypeMap.Transformation;
			var boundsLayout = layout.Bounds;
			double transformedMin = transformation.TransformForward(range.Min);
			double transformedMax = transformation.TransformForward(range.Max);
			// Integer division, so a diapason of 5 spans value-2 to value+2, and diapasons of 0
			// and 1 both give a radius of 0.
			int diapasonRadius = diapason / 2;
			double relCoordMinVal = (value - diapasonRadius - boundsLayout.Start) / boundsLayout.Length;
			double relCoordMin = AxisCoordCalculator.GetInternalValue(transformedMin, transformedMax, relCoordMinVal);
			// A zero diapason yields an empty-width range at the value itself, without computing
			// the upper end.
			if (diapason == 0)
				return new MinMaxValues(transformation.TransformBackward(relCoordMin), transformation.TransformBackward(relCoordMin));
			double relCoordMaxVal = (value + diapasonRadius - boundsLayout.Start) / boundsLayout.Length;
			double relCoordMax = AxisCoordCalculator.GetInternalValue(transformedMin, transformedMax, relCoordMaxVal);
			return new MinMaxValues(transformation.TransformBackward(relCoordMin), transformation.TransformBackward(relCoordMax));
		}
	}
	/// <summary>
	/// Uses one layout spanning pixels 0 to CutAxisLength, built from the axis visual and whole
	/// ranges, and returns it for every value and coordinate.
	/// </summary>
	public class SingleIntervalMappingCore : AxisMappingCore {
		readonly IntervalLayout intervalLayout;
		public SingleIntervalMappingCore(IAxisData axis, double length)
			: base(axis, length) {
			AxisInterval axisInterval = new AxisInterval(Axis.VisualRange, Axis.WholeRange);
			Interval layoutRange = new Interval(0, CutAxisLength);
			this.intervalLayout = new IntervalLayout(axisInterval, layoutRange);
		}
		protected override IntervalLayout GetIntervalLayout(double value, bool exactLayout) {
			return intervalLayout;
		}
		protected override IntervalLayout GetIntervalLayoutByCoordinate(double coordinate) {
			return intervalLayout;
		}
	}
	/// <summary>
	/// Like the single-interval mapper, but the caller supplies the one layout that every lookup
	/// returns.
	/// </summary>
	public class IntervalMappingCore : AxisMappingCore {
		readonly IntervalLayout intervalLayout;
		public IntervalMappingCore(IAxisData axis, double length, IntervalLayout intervalLayout)
			: base(axis, length) {
			this.intervalLayout = intervalLayout;
		}
		protected override IntervalLayout GetIntervalLayout(double value, bool exactLayout) {
			return intervalLayout;
		}
		protected override IntervalLayout GetIntervalLayoutByCoordinate(double coordinate) {
			return intervalLayout;
		}
	}
	/// <summary>
	/// A single-interval mapping that also carries a rectangle; the rectangle is stored for callers
	/// and takes no part in the mapping here.
	/// </summary>
	public class Axis3DMappingCore : SingleIntervalMappingCore {
		readonly GRealRect2D bounds;
		public GRealRect2D Bounds { get { return bounds; } }
		public Axis3DMappingCore(IAxisData axis, double axisLength, GRealRect2D bounds) 
			: base(axis, axisLength) {
			this.bounds = bounds;
		}
	}
}
