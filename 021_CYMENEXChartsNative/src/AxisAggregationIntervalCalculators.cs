/*
 * Computes histogram-style aggregation intervals for numeric, date-time and time-span axes, and
 * converts between refined axis values, interval indexes and native values. A calculator first
 * checks the axis and its scale options. It then picks a bin width: a fixed width, a fixed count,
 * or an automatic width from the data's standard deviation. From that width it builds an ascending
 * list of boundaries and stores the result in the scale options only when it differs from what is
 * stored. An intervals container turns such a result into interval objects with optional underflow
 * and overflow bins, where an interval's list index serves as the axis' internal value. The gap
 * map caches per-unit value tables and maps values across gaps between data limits.
 */
namespace CYMENEX.Charts.Native {
	using System;
	using System.Collections.Generic;

	#region Base Implementations

	public abstract class AxisAggregationIntervalsCalculatorBase {
		protected abstract double RoundValue(IAxisData axis, double value);
		protected abstract double RoundUpValue(IAxisData axis, double value);
		protected abstract SimpleStandardDeviationCalculator CreateAutoHistogramCalculator(IAxisData axis);
		public abstract bool UpdateIntervals(IAxisData axis, IList<RefinedSeries> refinedSeries);
		/// <summary>
		/// Returns null when the calculator reports failure. Otherwise the bin width is 3.5
		/// standard deviations divided by the cube root of the point count. Underflow and overflow
		/// values fall back to the mean minus and plus three standard deviations when they are
		/// absent or not valid doubles.
		/// </summary>
		protected AggregationIntervalsInfo CalculateAutoHistogramMode(IAxisData axis, IList<RefinedSeries> refinedSeries, double? underflowValue, double? overflowValue) {
			SimpleStandardDeviationCalculator calculator = CreateAutoHistogramCalculator(axis);
			double mean;
			double standardDeviation;
			int count;
			bool res = calculator.Calculate(refinedSeries, out standardDeviation, out mean, out count);
			if(!res)
				return null;
			// Example: standard deviation 10 over 8 points gives 3.5 * 10 / 2 = 17.5 before
			// rounding.
			double binWidth = (3.5 * standardDeviation) / Math.Pow(count, 1.0 / 3);
			if(!underflowValue.HasValue || !GeometricUtils.IsValidDouble(underflowValue.Value))
				underflowValue = mean - 3 * standardDeviation;
			if(!overflowValue.HasValue || !GeometricUtils.IsValidDouble(overflowValue.Value))
				overflowValue = mean + 3 * standardDeviation;
			// Width and underflow go through RoundValue, while overflow uses RoundUpValue, so each
			// subclass decides how each border snaps.
			binWidth = RoundValue(axis, binWidth);
			underflowValue = RoundValue(axis, underflowValue.Value);
			overflowValue = RoundUpValue(axis, overflowValue.Value);
			return CreateIntervals(binWidth, underflowValue, overflowValue, axis);
		}
		/// <summary>
		/// Each border counts only when it is a valid double inside the refined range: an underflow
		/// at or above RefinedMin, an overflow at or below RefinedMax. A non-positive width yields
		/// a single interval spanning the whole refined range.
		/// </summary>
		protected AggregationIntervalsInfo CreateIntervals(double binWidth, double? underflowValue, double? overflowValue, IAxisData axis) {
			IWholeAxisRangeData rangeData = axis.WholeRange;
			if(binWidth > 0) {
				bool isUpperBorder = overflowValue.HasValue && GeometricUtils.IsValidDouble(overflowValue.Value) && rangeData.RefinedMax >= overflowValue.Value;
				bool isLowerBorder = underflowValue.HasValue && GeometricUtils.IsValidDouble(underflowValue.Value) && rangeData.RefinedMin <= underflowValue.Value;
				double start = isLowerBorder ? underflowValue.Value : rangeData.RefinedMin;
				double end = isUpperBorder ? overflowValue.Value : rangeData.RefinedMax;
				List<double> intervals = new List<double>();
				double lastValue = start;
				// Each boundary is computed as start + binWidth * i rather than summed, so
				// rounding error does not build up. If start is not below end, nothing is added
				// here and the list ends up with one boundary.
				for(int i = 1; lastValue < end; i++) {
					intervals.Add(lastValue);
					lastValue = start + binWidth * i;
				}
				// Example: range 0..10, width 3, no borders gives 0, 3, 6, 9, 12, where the last
				// boundary passes RefinedMax. With a valid overflow of 8, the list becomes 0, 3,
				// 6, 8 and the last bin is narrower.
				intervals.Add(isUpperBorder ? end : lastValue);
				// The axis minimum and maximum take in both the outer boundaries and the refined
				// range, so the underflow and overflow bins reach the data edges.
				return new AggregationIntervalsInfo(intervals, binWidth, Math.Min(intervals[0], rangeData.RefinedMin), Math.Max(intervals[intervals.Count - 1], rangeData.RefinedMax), isLowerBorder, isUpperBorder);
			}
			else {
				double start = rangeData.RefinedMin;
				double end = rangeData.RefinedMax;
				return new AggregationIntervalsInfo(new List<double>() { start, end }, Math.Abs(end - start), start, end, false, false);
			}
		}
		/// <summary>
		/// The default rejects only Continuous. The numeric calculator overrides this to accept
		/// Interval alone.
		/// </summary>
		protected virtual bool IsInvalidScaleMode(ScaleModeNative scaleMode) {
			return scaleMode == ScaleModeNative.Continuous;
		}
	}
	public abstract class MeasureUnitAxisAggregationIntervalsCalculator<TMeasureUnit> : AxisAggregationIntervalsCalculatorBase where TMeasureUnit : struct {
		/// <summary>
		/// Returns true only when a new, non-null result differs from the stored one by Equals and
		/// has been stored. It returns false for a null axis or options, a rejected scale mode, no
		/// series, a missing range, a non-finite limit, or a range where min equals max.
		/// </summary>
		protected bool UpdateIntervalsCore(IAxisData axis, IScaleOptionsBase<TMeasureUnit> scaleOptions, IList<RefinedSeries> refinedSeries) {
			if(axis == null)
				return false;
			IWholeAxisRangeData rangeData = axis.WholeRange;
			if(scaleOptions == null || IsInvalidScaleMode(scaleOptions.ScaleMode) || refinedSeries.Count == 0 || rangeData == null ||
				!GeometricUtils.IsValidDouble(rangeData.RefinedMin) || !GeometricUtils.IsValidDouble(rangeData.RefinedMax) || rangeData.RefinedMin == rangeData.RefinedMax)
				return false;
			AggregationIntervalsInfo intervals = CreateAggregationIntervalsInfo(axis, scaleOptions, refinedSeries);
			if(intervals != null && !intervals.Equals(scaleOptions.AggregationIntervalsInfo)) {
				scaleOptions.AggregationIntervalsInfo = intervals;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Default mode: automatic width, with the user's underflow and overflow values as borders
		/// when they are valid.
		/// </summary>
		protected virtual AggregationIntervalsInfo CreateAggregationIntervalsInfo(IAxisData axis, IScaleOptionsBase<TMeasureUnit> scaleOptions, IList<RefinedSeries> refinedSeries) {
			return CalculateAutoHistogramMode(axis, refinedSeries, scaleOptions.UnderflowValue, scaleOptions.OverflowValue);
		}
	}
	public abstract class DivisionModeAxisAggregationIntervalsCalculator<TMeasureUnit> : MeasureUnitAxisAggregationIntervalsCalculator<TMeasureUnit> where TMeasureUnit : struct {
		protected abstract double CalcBinWidth(IAxisData axis, double intervalWidth, TMeasureUnit measureUnit);
		/// <summary>
		/// Returns null when the computed width is not a valid double. Otherwise it shares the
		/// boundary walk used by the automatic mode.
		/// </summary>
		AggregationIntervalsInfo CalculateIntervalWidthMode(IAxisData axis, IScaleOptionsDivisionModeSupport<TMeasureUnit> scaleOptions) {
			double binWidth = CalcBinWidth(axis, scaleOptions.IntervalWidth.Value, scaleOptions.MeasureUnit);
			if(!GeometricUtils.IsValidDouble(binWidth))
				return null;
			return CreateIntervals(binWidth, scaleOptions.UnderflowValue, scaleOptions.OverflowValue, axis);
		}
		/// <summary>
		/// The requested count includes the underflow and overflow bins, so each valid border uses
		/// up one of them. Example: count 5, range 0..10, underflow 2 and overflow 8 leaves n = 3,
		/// giving boundaries 2, 4, 6, 8 and width 2.
		/// </summary>
		AggregationIntervalsInfo CalculateIntervalsCountMode(IAxisData axis, IScaleOptionsDivisionModeSupport<TMeasureUnit> scaleOptions) {
			IWholeAxisRangeData rangeData = axis.WholeRange;
			double? underflowValue = scaleOptions.UnderflowValue;
			double? overflowValue = scaleOptions.OverflowValue;
			int n = scaleOptions.IntervalCount.Value;
			bool isLowerBorder = underflowValue.HasValue && GeometricUtils.IsValidDouble(underflowValue.Value) && rangeData.RefinedMin <= underflowValue.Value;
			bool isUpperBorder = overflowValue.HasValue && GeometricUtils.IsValidDouble(overflowValue.Value) && rangeData.RefinedMax >= overflowValue.Value;
			double start = rangeData.RefinedMin;
			if(isLowerBorder) {
				n--;
				start = underflowValue.Value;
			}
			double end = rangeData.RefinedMax;
			if(isUpperBorder) {
				n--;
				end = overflowValue.Value;
			}
			// Returns null when the borders use up the whole count or leave no positive span
			// between start and end.
			if(n <= 0 || end <= start)
				return null;
			List<double> intervals = new List<double>();
			intervals.Add(start);
			// Interior boundaries are the fraction i / n of the span, and the last one is set to
			// end exactly.
			for(int i = 1; i < n; i++)
				intervals.Add(start + (end - start) * i / (double)n);
			intervals.Add(end);
			double binWidth = (end - start) / (double)n;
			return new AggregationIntervalsInfo(intervals, binWidth, Math.Min(intervals[0], rangeData.RefinedMin), Math.Max(intervals[intervals.Count - 1], rangeData.RefinedMax), isLowerBorder, isUpperBorder);
		}
		protected override AggregationIntervalsInfo CreateAggregationIntervalsInfo(IAxisData axis, IScaleOptionsBase<TMeasureUnit> scaleOptions, IList<RefinedSeries> refinedSeries) {
			// The options must implement the division-mode interface, or the cast throws
			// InvalidCastException.
			var divisionModeScaleOptions = (IScaleOptionsDivisionModeSupport<TMeasureUnit>)scaleOptions;
			// Width or Count mode is used only when its matching value is set. Any other case
			// falls back to automatic histogram mode.
			if(divisionModeScaleOptions.DivisionMode == IntervalDivisionModeNative.Width && divisionModeScaleOptions.IntervalWidth != null)
				return CalculateIntervalWidthMode(axis, divisionModeScaleOptions);
			else if(divisionModeScaleOptions.DivisionMode == IntervalDivisionModeNative.Count && divisionModeScaleOptions.IntervalCount != null)
				return CalculateIntervalsCountMode(axis, divisionModeScaleOptions);
			else
				return base.CreateAggregationIntervalsInfo(axis, scaleOptions, refinedSeries);
		}
	}

	#endregion
	#region Implementations

	/// <summary>
	/// Numeric axes accept only the Interval scale mode. Native and refined values here are the
	/// same doubles.
	/// </summary>
	public class NumericAxisAggregationIntervalsCalculator : DivisionModeAxisAggregationIntervalsCalculator<double> {
		protected override bool IsInvalidScaleMode(ScaleModeNative scaleMode) {
			return scaleMode != ScaleModeNative.Interval;
		}
		protected override double CalcBinWidth(IAxisData axis, double intervalWidth, double measureUnit) {
			// Example: interval width 2 with measure unit 0.5 gives a bin width of 1.
			return intervalWidth * measureUnit;
		}
		protected override double RoundValue(IAxisData axis, double value) {
			return (double)PatternUtils.RoundNativeAxisValue(axis, value);
		}
		protected override double RoundUpValue(IAxisData axis, double value) {
			return (double)PatternUtils.RoundUpNativeAxisValue(axis, value);
		}
		protected override SimpleStandardDeviationCalculator CreateAutoHistogramCalculator(IAxisData axis) {
			return new NumericArgumentSimpleStandardDeviationCalculator();
		}
		public override bool UpdateIntervals(IAxisData axis, IList<RefinedSeries> refinedSeries) {
			return UpdateIntervalsCore(axis, axis.NumericScaleOptions, refinedSeries);
		}
	}
	public class DateTimeAxisAggregationIntervalsCalculator : DivisionModeAxisAggregationIntervalsCalculator<DateTimeMeasureUnitNative> {
		protected override double CalcBinWidth(IAxisData axis, double intervalWidth, DateTimeMeasureUnitNative measureUnit) {
			AxisScaleTypeMap map = axis.AxisScaleTypeMap;
			DateTime start = DateTime.MinValue;
			// The interval width is taken as days past DateTime.MinValue and mapped to a refined
			// value through the axis map.
			return map.NativeToRefined((object)start.AddDays(intervalWidth));
		}
		protected override double RoundValue(IAxisData axis, double value) {
			// Converts to a DateTime, floors it to the date-time measure unit, and maps it back to
			// a refined value.
			return axis.AxisScaleTypeMap.NativeToRefined(DateTimeUtils.Floor((DateTime)axis.AxisScaleTypeMap.RefinedToNative(value), axis.DateTimeScaleOptions.MeasureUnit));
		}
		protected override double RoundUpValue(IAxisData axis, double value) {
			// Overflow borders are floored the same way as underflow borders.
			return RoundValue(axis, value);
		}
		protected override SimpleStandardDeviationCalculator CreateAutoHistogramCalculator(IAxisData axis) {
			// The axis map is passed with an "as" cast, so a map of another type reaches the
			// calculator as null.
			return new DateTimeArgumentSimpleStandardDeviationCalculator(axis.AxisScaleTypeMap as AxisDateTimeMap);
		}
		public override bool UpdateIntervals(IAxisData axis, IList<RefinedSeries> refinedSeries) {
			return UpdateIntervalsCore(axis, axis.DateTimeScaleOptions, refinedSeries);
		}
	}
	/// <summary>
	/// Time-span axes support only the automatic histogram mode, since this class does not derive
	/// from the division-mode calculator.
	/// </summary>
	public class TimeSpanAxisAggregationIntervalsCalculator : MeasureUnitAxisAggregationIntervalsCalculator<TimeSpanMeasureUnitNative> {
		protected override double RoundValue(IAxisData axis, double value) {
			// Converts to a TimeSpan, floors it to the time-span measure unit, and maps it back to
			// a refined value.
			return axis.AxisScaleTypeMap.NativeToRefined(DateTimeUtilsExt.Floor((TimeSpan)axis.AxisScaleTypeMap.RefinedToNative(value), axis.TimeSpanScaleOptions.MeasureUnit));
		}
		protected override double RoundUpValue(IAxisData axis, double value) {
			return RoundValue(axis, value);
		}
		protected override SimpleStandardDeviationCalculator CreateAutoHistogramCalculator(IAxisData axis) {
			return new TimeSpanArgumentSimpleStandardDeviationCalculator(axis.AxisScaleTypeMap as AxisTimeSpanMap);
		}
		public override bool UpdateIntervals(IAxisData axis, IList<RefinedSeries> refinedSeries) {
			return UpdateIntervalsCore(axis, axis.TimeSpanScaleOptions, refinedSeries);
		}
	}

	#endregion
	#region AxisIntervalsContainers

	/// <summary>
	/// Holds the intervals in ascending order, and an interval's list index is its internal axis
	/// value. Subclasses supply the interval types and the one-step moves used to land just inside
	/// or outside an interval border.
	/// </summary>
	abstract class AxisIntervalsContainer {
		readonly List<AxisAggregationInterval> intervals;
		/// <summary>
		/// Kept at 0 when there is no interval info. GetIndex uses it to guess an index.
		/// </summary>
		readonly double intervalWidth = 0;
		public int Count { get { return intervals.Count; } }

		public AxisIntervalsContainer(AggregationIntervalsInfo info) {
			intervals = new List<AxisAggregationInterval>();
			// Null or empty info leaves the container empty, and every conversion then fails. A
			// single boundary yields no regular intervals.
			if(info != null && info.Intervals.Count > 0) {
				intervalWidth = info.IntervalWidth;
				bool useUnderflow = info.UseUnderflow;
				// The underflow bin runs from the axis minimum to the first boundary.
				if(useUnderflow)
					intervals.Add(CreateUnderflowInterval(info.MinAxisValue, info.Intervals[0], useUnderflow));
				// Regular intervals include their max and exclude their min, for example (2, 4].
				// The first one also includes its min when there is no underflow bin, so each
				// value falls in exactly one interval.
				for(int i = 0; i < info.Intervals.Count - 1; i++)
					intervals.Add(CreateInterval(info.Intervals[i], info.Intervals[i + 1], i == 0 && !useUnderflow));
				// The overflow bin runs from the last boundary to the axis maximum.
				if(info.UseOverflow)
					intervals.Add(CreateOverflowInterval(info.Intervals[info.Intervals.Count - 1], info.MaxAxisValue));
			}
		}
		protected abstract double GetNextRefinedValue(double value);
		protected abstract double GetPrevRefinedValue(double value);
		protected abstract object GetNextNativeValue(object value);
		protected abstract object GetPrevNativeValue(object value);
		protected abstract AxisAggregationInterval CreateInterval(double min, double max, bool useUnderflow);
		protected abstract AxisAggregationInterval CreateUnderflowInterval(double min, double max, bool useUnderflow);
		protected abstract AxisAggregationInterval CreateOverflowInterval(double min, double max);

		/// <summary>
		/// Checks the first interval and values before it, which gives -1, then the last interval
		/// and values after it, which gives Count. Any other value is found by guessing from the
		/// width and then checking the guess and its two neighbours.
		/// </summary>
		int GetIndex(double value) {
			int intervalsCount = intervals.Count;
			if(intervalsCount > 0) {
				AxisAggregationInterval interval = intervals[0];
				if(interval.ContainsValue(value))
					return 0;
				else if(interval.Min >= value)
					return -1;
				double firstMax = interval.Max;
				interval = intervals[intervalsCount - 1];
				if(interval.ContainsValue(value))
					return intervalsCount - 1;
				else if(interval.Max <= value)
					return intervalsCount;
				// Example: intervals [0,2], (2,4], (4,6], (6,8] with width 2 and value 5 give (5 -
				// 2) / 2 = 1.5, truncated to 1, plus one is index 2, which is (4,6]. A value on a
				// boundary such as 4 guesses 2 and is found one below.
				int preffered = (int)((value - firstMax) / intervalWidth) + 1;
				if(preffered > 0 && preffered < intervalsCount) {
					if(intervals[preffered].ContainsValue(value))
						return preffered;
					else if(intervals[preffered - 1].ContainsValue(value))
						return preffered - 1;
					else if(intervals[preffered + 1].ContainsValue(value))
						return preffered + 1;
				}
			}
			// int.MinValue means no interval was found. RefinedToInternal treats it as failure.
			return int.MinValue;
		}

		public bool InternalToRefined(double value, out double result) {
			result = double.NaN;
			// The range check keeps Convert.ToInt32 from throwing OverflowException.
			// Convert.ToInt32 rounds to the nearest integer, with ties going to even, so 2.5
			// becomes 2.
			if(intervals.Count == 0 || value < int.MinValue || value > int.MaxValue || !GeometricUtils.IsValidDouble(value))
				return false;
			int index = Convert.ToInt32(value);
			// Inside the list the result is the interval's min, or one step above it when the min
			// is excluded. Index -1 gives one step below the first min, and Count gives one step
			// above the last max. Any other index leaves NaN and returns false.
			if(index >= 0 && intervals.Count > index)
				result = intervals[index].IncludeMin ? intervals[index].Min : GetNextRefinedValue(intervals[index].Min);
			else if(index == -1)
				result = GetPrevRefinedValue(intervals[0].Min);
			else if(index == intervals.Count)
				result = GetNextRefinedValue(intervals[intervals.Count - 1].Max);
			return !double.IsNaN(result);
		}

		public bool RefinedToInternal(double value, out double result) {
			result = GetIndex(value);
			// Only -1 through Count succeed, that is, before the first interval, inside one, or
			// after the last.
			return (int)result >= -1 && !((int)result > intervals.Count);
		}

		public bool InternalToNativeInterval(double value, bool convertToString, IAxisData axis, out object result) {
			result = null;
			// Only indexes inside the list produce a result, either the interval's label text or
			// the interval object itself.
			if(intervals.Count > 0 && GeometricUtils.IsValidDouble(value) && value >= int.MinValue && value <= int.MaxValue) {
				int index = Convert.ToInt32(value);
				if(index >= 0 && intervals.Count > index) {
					var interval = intervals[index];
					if(convertToString)
						result = interval.ToString(axis);
					else
						result = interval;
				}
			}
			return result != null;
		}

		/// <summary>
		/// Native counterpart of InternalToRefined, with the same index rules, using NativeMin,
		/// NativeMax and the native one-step moves.
		/// </summary>
		public bool InternalToNativeValue(double value, out object result) {
			result = null;
			if(intervals.Count > 0 && GeometricUtils.IsValidDouble(value) && value >= int.MinValue && value <= int.MaxValue) {
				int index = Convert.ToInt32(value);
				if(index >= 0 && intervals.Count > index)
					result = intervals[index].IncludeMin ? intervals[index].NativeMin : GetNextNativeValue(intervals[index].NativeMin);
				else if(index == -1)
					result = GetPrevNativeValue(intervals[0].NativeMin);
				else if(index == intervals.Count)
					result = GetNextNativeValue(intervals[intervals.Count - 1].NativeMax);
			}
			return result != null;
		}

		/// <summary>
		/// Only strings are matched. The string is compared with each interval's label and the
		/// matching index is returned. The first interval's index 0 is already in result, and a
		/// non-string gives false.
		/// </summary>
		public bool NativeToInternal(object obj, IAxisData axis, out double result) {
			result = 0;
			if(obj is string && intervals.Count > 0) {
				string str = (string)obj;
				if(str.Equals(intervals[0].ToString(axis)))
					return true;
				if(str.Equals(intervals[intervals.Count - 1].ToString(axis))) {
					result = intervals.Count - 1;
					return true;
				}
				for(int i = 1; i < intervals.Count - 1; i++) {
					if(str.Equals(intervals[i].ToString(axis))) {
						result = i;
						return true;
					}
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Native values are the same doubles as refined ones, so both pairs of step methods use the
	/// same ChartsCommonUtils helpers.
	/// </summary>
	class NumericAxisIntervalsContainer : AxisIntervalsContainer {
		public NumericAxisIntervalsContainer(AggregationIntervalsInfo info) : base(info) { }
		protected override double GetNextRefinedValue(double value) {
			return ChartsCommonUtils.IncrementDouble(value);
		}
		protected override double GetPrevRefinedValue(double value) {
			return ChartsCommonUtils.DecrementDouble(value);
		}
		protected override object GetNextNativeValue(object value) {
			return ChartsCommonUtils.IncrementDouble((double)value);
		}
		protected override object GetPrevNativeValue(object value) {
			return ChartsCommonUtils.DecrementDouble((double)value);
		}
		protected override AxisAggregationInterval CreateInterval(double min, double max, bool useUnderflow) {
			return new NumericAxisAggregationInterval(min, max, useUnderflow, true, false, false);
		}
		protected override AxisAggregationInterval CreateOverflowInterval(double min, double max) {
			return new NumericAxisAggregationInterval(min, max, false, true, false, true);
		}
		protected override AxisAggregationInterval CreateUnderflowInterval(double min, double max, bool useUnderflow) {
			return new NumericAxisAggregationInterval(min, max, true, useUnderflow, true, false);
		}
	}
	class DateTimeAxisIntervalsContainer : AxisIntervalsContainer {
		/// <summary>
		/// Interval natives count milliseconds from a base date, so one refined unit matches the
		/// one-millisecond native step.
		/// </summary>
		const double Precision = 1;
		public DateTimeAxisIntervalsContainer(AggregationIntervalsInfo info) : base(info) { }
		protected override double GetNextRefinedValue(double value) {
			return value + Precision;
		}
		protected override double GetPrevRefinedValue(double value) {
			return value - Precision;
		}
		protected override object GetNextNativeValue(object value) {
			return ((DateTime)value).AddMilliseconds(Precision);
		}
		protected override object GetPrevNativeValue(object value) {
			return ((DateTime)value).AddMilliseconds(-Precision);
		}
		protected override AxisAggregationInterval CreateInterval(double min, double max, bool useUnderflow) {
			return new DateTimeAxisAggregationInterval(min, max, useUnderflow, true, false, false);
		}
		protected override AxisAggregationInterval CreateOverflowInterval(double min, double max) {
			return new DateTimeAxisAggregationInterval(min, max, false, true, false, true);
		}
		protected override AxisAggregationInterval CreateUnderflowInterval(double min, double max, bool useUnderflow) {
			return new DateTimeAxisAggregationInterval(min, max, true, useUnderflow, true, false);
		}
	}
	class TimeSpanAxisIntervalsContainer : AxisIntervalsContainer {
		/// <summary>
		/// Matches TimeSpanAxisAggregationInterval, whose native values are TimeSpans of Min and
		/// Max milliseconds.
		/// </summary>
		const double Precision = 1;
		public TimeSpanAxisIntervalsContainer(AggregationIntervalsInfo info) : base(info) { }
		protected override double GetNextRefinedValue(double value) {
			return value + Precision;
		}
		protected override double GetPrevRefinedValue(double value) {
			return value - Precision;
		}
		protected override object GetNextNativeValue(object value) {
			return ((TimeSpan)value).Add(TimeSpan.FromMilliseconds(Precision));
		}
		protected override object GetPrevNativeValue(object value) {
			return ((TimeSpan)value).Add(TimeSpan.FromMilliseconds(-Precision));
		}
		protected override AxisAggregationInterval CreateInterval(double min, double max, bool useUnderflow) {
			return new TimeSpanAxisAggregationInterval(min, max, useUnderflow, true, false, false);
		}
		protected override AxisAggregationInterval CreateOverflowInterval(double min, double max) {
			return new TimeSpanAxisAggregationInterval(min, max, false, true, false, true);
		}
		protected override AxisAggregationInterval CreateUnderflowInterval(double min, double max, bool useUnderflow) {
			return new TimeSpanAxisAggregationInterval(min, max, true, useUnderflow, true, false);
		}
	}
	/// <summary>
	/// An underflow interval checks only its upper border and an overflow interval checks only its
	/// lower border, so together they catch every value outside the regular bins.
	/// </summary>
	abstract class AxisAggregationInterval : IComparable<AxisAggregationInterval> {
		public double Min { get; private set; }
		public double Max { get; private set; }
		public bool IncludeMin { get; private set; }
		public bool IncludeMax { get; private set; }
		public abstract object NativeMin { get; }
		public abstract object NativeMax { get; }
		public bool IsUnderflow { get; private set; }
		public bool IsOverflow { get; private set; }

		/// <summary>
		/// Picks the underflow, overflow or regular pattern from the options of the axis' scale
		/// type. A null interval or any other scale type gives an empty string.
		/// </summary>
		public static string GetActualPattern(IAxisData axis, AxisAggregationInterval interval) {
			if(interval != null) {
				switch(axis.AxisScaleTypeMap.ScaleType) {
					case ActualScaleTypeCore.Numerical:
						if(interval.IsUnderflow)
							return axis.NumericScaleOptions.UnderflowPattern;
						else if(interval.IsOverflow)
							return axis.NumericScaleOptions.OverflowPattern;
						else
							return axis.NumericScaleOptions.IntervalPattern;
					case ActualScaleTypeCore.DateTime:
						if(interval.IsUnderflow)
							return axis.DateTimeScaleOptions.UnderflowPattern;
						else if(interval.IsOverflow)
							return axis.DateTimeScaleOptions.OverflowPattern;
						else
							return axis.DateTimeScaleOptions.IntervalPattern;
					case ActualScaleTypeCore.TimeSpan:
						if(interval.IsUnderflow)
							return axis.TimeSpanScaleOptions.UnderflowPattern;
						else if(interval.IsOverflow)
							return axis.TimeSpanScaleOptions.OverflowPattern;
						else
							return axis.TimeSpanScaleOptions.IntervalPattern;
				}
			}
			return string.Empty;
		}
		protected AxisAggregationInterval(double min, double max, bool includeMin, bool includeMax, bool isUnderflow, bool isOverflow) {
			Min = min;
			Max = max;
			IncludeMin = includeMin;
			IncludeMax = includeMax;
			IsUnderflow = isUnderflow;
			IsOverflow = isOverflow;
		}
		public bool ContainsValue(double value) {
			// Example: for (2, 4], a value of 2 fails the left test and a value of 4 passes the
			// right test.
			bool leftInterval = (IncludeMin && Min <= value) || (!IncludeMin && Min < value);
			bool rightInterval = (IncludeMax && Max >= value) || (!IncludeMax && Max > value);
			if(IsUnderflow)
				return rightInterval;
			else if(IsOverflow)
				return leftInterval;
			else
				return leftInterval && rightInterval;
		}
		public string ToString(IAxisData axis) {
			IAxisLabelFormatterCore formatter = axis.Label.Formatter;
			// A label formatter, when set, takes priority over patterns and receives only the
			// native minimum.
			if(formatter != null)
				return formatter.GetAxisLabelText(NativeMin);
			string pattern = GetActualPattern(axis, this);
			// The interval itself is the parser context that the pattern is filled from.
			PatternParser parser = new PatternParser(pattern, (IPatternHolder)axis.Label);
			parser.SetContext(this);
			return parser.GetText();
		}
		public override string ToString() {
			// Example: a regular numeric interval from 2 to 4 prints as "(2, 4]".
			return (IncludeMin ? "[" : "(") + NativeMin + ", " + NativeMax + (IncludeMax ? "]" : ")");
		}

		public int CompareTo(AxisAggregationInterval obj) {
			// Underflow intervals sort first, and two underflow intervals compare by Max. All
			// other intervals compare by Min.
			if(IsUnderflow) {
				if(obj.IsUnderflow)
					return Max.CompareTo(obj.Max);
				else
					return -1;
			}
			else
				return Min.CompareTo(obj.Min);
		}
	}
	class NumericAxisAggregationInterval : AxisAggregationInterval {
		public override object NativeMin { get { return Min; } }
		public override object NativeMax { get { return Max; } }
		public NumericAxisAggregationInterval(double min, double max, bool includeMin, bool includeMax, bool isUnderflow, bool isOverflow) : base(min, max, includeMin, includeMax, isUnderflow, isOverflow) { }
	}
	class DateTimeAxisAggregationInterval : AxisAggregationInterval {
		readonly object nativeMin;
		readonly object nativeMax;
		public override object NativeMin { get { return nativeMin; } }
		public override object NativeMax { get { return nativeMax; } }
		public DateTimeAxisAggregationInterval(double min, double max, bool includeMin, bool includeMax, bool isUnderflow, bool isOverflow) : base(min, max, includeMin, includeMax, isUnderflow, isOverflow) {
			// The refined value is read as milliseconds added to DateTimeUtilsExt.MinDateTime.
			nativeMin = DateTimeUtilsExt.MinDateTime.AddMilliseconds(Min);
			nativeMax = DateTimeUtilsExt.MinDateTime.AddMilliseconds(Max);
		}
	}
	class TimeSpanAxisAggregationInterval : AxisAggregationInterval {
		readonly object nativeMin;
		readonly object nativeMax;
		public override object NativeMin { get { return nativeMin; } }
		public override object NativeMax { get { return nativeMax; } }
		public TimeSpanAxisAggregationInterval(double min, double max, bool includeMin, bool includeMax, bool isUnderflow, bool isOverflow) : base(min, max, includeMin, includeMax, isUnderflow, isOverflow) {
			// The refined value is read as a millisecond count.
			nativeMin = TimeSpan.FromMilliseconds(Min);
			nativeMax = TimeSpan.FromMilliseconds(Max);
		}
	}

	#endregion
	#region Map Without Gaps

	abstract partial class MapWithoutGapsCalculator<T, Unit> where T : IComparable<T> {
		/// <summary>
		/// Refined ranges holding data. Binary searches with DoubleLimitsStartComparer require them
		/// sorted by Start, and the lookups below require at least one entry.
		/// </summary>
		readonly List<DoubleLimits> dataLimits;
		internal List<DoubleLimits> DataLimits {
			get { return dataLimits; }
		}
		/// <summary>
		/// A table entry matching an internal value to its native value and a gap. Entries sort by
		/// internal value so lists of them can be binary searched.
		/// </summary>
		protected internal class ValuesContainer : IComparable<ValuesContainer> {
			public double InternalValue { get; private set; }
			public T NativeValue { get; private set; }
			public double Gap { get; private set; }
			public ValuesContainer(double internalValue, T nativeValue, double gap) {
				this.InternalValue = internalValue;
				this.NativeValue = nativeValue;
				this.Gap = gap;
			}
			/// <summary>
			/// Builds a search key that carries only an internal value.
			/// </summary>
			public ValuesContainer(double internalValue) : this(internalValue, default(T), double.NaN) { }
			public int CompareTo(ValuesContainer other) {
				return InternalValue.CompareTo(other.InternalValue);
			}
			public override string ToString() {
				return InternalValue + " : " + NativeValue;
			}
		}
		/// <summary>
		/// Tables are computed once per measure unit and multiplier pair and reused afterwards.
		/// </summary>
		readonly Dictionary<Tuple<Unit, int>, List<ValuesContainer>> valuesCache;
		public MapWithoutGapsCalculator(List<DoubleLimits> dataLimits) {
			this.dataLimits = dataLimits;
			this.valuesCache = new Dictionary<Tuple<Unit, int>, List<ValuesContainer>>();
		}

		protected abstract List<ValuesContainer> CalculateValuesByMeasureUnit(Unit measureUnit, int measureUnitMultiplier);

		List<ValuesContainer> GetValuesByMeasureUnit(Unit measureUnit, int measureUnitMultiplier) {
			List<ValuesContainer> values = null;
			Tuple<Unit, int> key = new Tuple<Unit, int>(measureUnit, measureUnitMultiplier);
			if(!valuesCache.TryGetValue(key, out values)) {
				values = CalculateValuesByMeasureUnit(measureUnit, measureUnitMultiplier);
				valuesCache.Add(key, values);
			}
			return values;
		}

		protected double AlignToNextRefinedValue(double refinedValue) {
			if(refinedValue >= dataLimits[0].Start && dataLimits[dataLimits.Count - 1].End >= refinedValue) {
				// Any search result inside the overall span that is not an exact Start falls in
				// the limit whose Start precedes it.
				int idx = dataLimits.BinarySearch(new DoubleLimits(refinedValue), new DoubleLimitsStartComparer());
				if(idx < 0) {
					// Example: limits [0,10] and [20,30] with value 15 give index 0, whose End is
					// below 15, so the result is 20. A value of 5 stays 5.
					idx = ~idx - 1;
					if(dataLimits[idx].End < refinedValue)
						return dataLimits[idx + 1].Start;
				}
			}
			return refinedValue;
		}

		protected double GetGapForInternalValue(double value, Unit measureUnit, int measureUnitMultiplier) {
			List<ValuesContainer> allValues = GetValuesByMeasureUnit(measureUnit, measureUnitMultiplier);
			// Requires at least two table entries. Values at or below the second entry get a gap
			// of 0.
			if(value > allValues[1].InternalValue) {
				int idx = allValues.BinarySearch(new ValuesContainer(value));
				// A missing value takes the gap of the entry just below it, while an exact match
				// uses its own gap.
				if(idx < 0) idx = ~idx - 1;
				return allValues[idx].Gap;
			}
			return 0.0;
		}

		protected abstract double NativeToRefinedSimple(T value);
		protected abstract double NativeToInternalSimple(T value, Unit measureUnit, int measureUnitMultiplier);
		protected abstract T InternalToNativeSimple(double value, Unit measureUnit, int measureUnitMultiplier);
		protected abstract T RefinedToNativeSimple(double value);

		public T InternalToNative(double value, Unit measureUnit, int measureUnitMultiplier) {
			List<ValuesContainer> allValues = GetValuesByMeasureUnit(measureUnit, measureUnitMultiplier);
			// The last entry and exact matches return their stored native value. Values below the
			// first entry skip the table and convert directly.
			if(allValues[allValues.Count - 1].InternalValue == value)
				return allValues[allValues.Count - 1].NativeValue;
			if(value >= allValues[0].InternalValue) {
				int idx = allValues.BinarySearch(new ValuesContainer(value));
				if(idx >= 0)
					return allValues[idx].NativeValue;
				idx = ~idx - 1;
				// When the entry just below has an odd index and is not among the last two, the
				// value snaps to that entry or the next one by rounding its fraction. Example:
				// value 7.6 after entry 3 picks entry 4. Any other entry's gap is added before the
				// direct conversion.
				if(idx < allValues.Count - 2 && idx % 2 > 0) {
					int newIndx = idx + (int)Math.Round(value - Math.Truncate(value));
					return allValues[newIndx].NativeValue;
				}
				else
					value += allValues[idx].Gap;
			}
			// Also reached with the unchanged value when it lies below the first table entry.
			return InternalToNativeSimple(value, measureUnit, measureUnitMultiplier);
		}

		public double RefinedToInternal(double value, Unit measureUnit, int measureUnitMultiplier) {
			// Takes refined values through native ones, so the table and gap rules of
			// NativeToInternal apply.
			var axisValue = RefinedToNativeSimple(value);
			return NativeToInternal(axisValue, measureUnit, measureUnitMultiplier);
		}

		public bool IsAxisValueVisible(T axisValue) {
			double refinedValue = NativeToRefinedSimple(axisValue);
			// Values before the first limit count as visible.
			if(refinedValue >= dataLimits[0].Start) {
				int idx = dataLimits.BinarySearch(new DoubleLimits(refinedValue), new DoubleLimitsStartComparer());
				if(idx < 0)
					idx = ~idx - 1;
				// Example: limits [0,10] and [20,30] make 15 hidden, because it lies past End 10.
				// A value of 35 is visible because it falls at or after the last limit's Start.
				return idx >= dataLimits.Count - 1 || dataLimits[idx].End >= refinedValue;
			}
			return true;
		}
	}

	#endregion
}
