using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    /// <summary>
    /// Provides the methods for retrieving the data.
    /// </summary>
    public abstract class AxisGridTextDataBase
    {
        readonly IAxisData axis;
        readonly IAxisGridMapping mapping;
        readonly IMinMaxValues visualRange;
        readonly bool isRadarAxis;

        /// <summary>
        /// Gets the axis.
        /// </summary>
        /// <value>The axis.</value>
        protected IAxisData Axis
        {
            get { return axis; }
        }

        /// <summary>
        /// Gets the mapping.
        /// </summary>
        /// <value>The mapping.</value>
        protected IAxisGridMapping Mapping
        {
            get { return mapping; }
        }

        /// <summary>
        /// Gets the visual range.
        /// </summary>
        /// <value>The visual range.</value>
        protected IMinMaxValues VisualRange
        {
            get { return visualRange; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is radar axis.
        /// </summary>
        /// <value><c>true</c> if this instance is radar axis; otherwise, <c>false</c>.</value>
        protected bool IsRadarAxis
        {
            get { return isRadarAxis; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisGridTextDataBase"/> class.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="mapping">The mapping.</param>
        /// <param name="visualRange">The visual range.</param>
        /// <param name="isRadarAxis">if set to <c>true</c> [is radar axis].</param>
        protected AxisGridTextDataBase(IAxisData axis, IAxisGridMapping mapping, IMinMaxValues visualRange, bool isRadarAxis)
        {
            this.axis = axis;
            this.mapping = mapping;
            this.visualRange = visualRange;
            this.isRadarAxis = isRadarAxis;
        }

        /// <summary>
        /// Normalizes the strip value.
        /// </summary>
        /// <param name="value">The value which will be normalized.</param>
        private double NormalizeStripValue(double value)
        {
            // Infinite limits mean an open end and snap to the visible edge.
            if (double.IsPositiveInfinity(value))
                return visualRange.Max;

            if (double.IsNegativeInfinity(value))
                return visualRange.Min;

            // Clamps into the visual range. NaN passes through unchanged, which later hides the
            // strip.
            return System.Math.Max(System.Math.Min(value, visualRange.Max), visualRange.Min);
        }

        /// <summary>
        /// Determines whether the strip is visible.
        /// </summary>
        /// <param name="strip">The strip.</param>
        /// <returns><c>true</c> if is strip visible; otherwise, <c>false</c>.</returns>
        private bool IsStripVisible(IStrip strip)
        {
            if (!strip.Visible)
                return false;

            IStripLimit minLimit = strip.MinLimit;
            IStripLimit maxLimit = strip.MaxLimit;
            // A disabled limit counts as open and skips the compatibility check.
            object minValue = minLimit.IsEnabled ? minLimit.AxisValue : null;
            object maxValue = maxLimit.IsEnabled ? maxLimit.AxisValue : null;
            // With both limits set, the max must exceed the min in internal units; equal limits
            // hide the strip.
            return (minValue == null || mapping.IsCompatible(minValue)) &&
                    (maxValue == null || mapping.IsCompatible(maxValue)) &&
                    (minValue == null || maxValue == null || mapping.NativeToInternal(maxValue) > mapping.NativeToInternal(minValue));
        }

        /// <summary>
        /// Determines whether the axis value should be visible.
        /// </summary>
        /// <param name="axisValue">The axis value.</param>
        /// <returns><c>true</c> if axis values are visible; otherwise, <c>false</c>.</returns>
        private bool IsAxisValueVisible(object axisValue)
        {
            // Compatibility is checked first, so the DateTime cast below runs only on values the
            // map accepts.
            if (!axis.AxisScaleTypeMap.IsCompatible(axisValue))
                return false;

            // On a workdays-only DateTime axis, labels that fall on holidays are hidden.
            return !(axis.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.DateTime &&
                     axis.DateTimeScaleOptions.WorkdaysOptions != null &&
                     axis.DateTimeScaleOptions.WorkdaysOptions.WorkdaysOnly &&
                     DateTimeUtils.IsHoliday(axis.DateTimeScaleOptions.WorkdaysOptions, (System.DateTime)axisValue, true, true));
        }

        /// <summary>
        /// Determines whether [is strip visible in grid] [the specified strip].
        /// </summary>
        /// <param name="strip">The strip.</param>
        /// <returns><c>true</c> if [is strip visible in grid] [the specified strip]; otherwise, <c>false</c>.</returns>
        private bool IsStripVisibleInGrid(IStrip strip)
        {
            // A strip appears in the grid only if it has label text and a non-empty visible part.
            return IsStripVisible(strip) && !string.IsNullOrEmpty(strip.AxisLabelText) && !double.IsNaN(CalcStripGridValue(strip));
        }

        /// <summary>
        /// Gets the limit normalized to visual range.
        /// </summary>
        /// <param name="strip">The strip.</param>
        protected double CalcStripGridValue(IStrip strip)
        {
            // Example: with a visual range of 0 to 10, limits 4 and +infinity give 4 and 10, so
            // the grid value is 7. Limits 12 and 15 both clamp to 10 and give NaN.
            double minValue = NormalizeStripValue(strip.MinLimit.ActualValue);
            double maxValue = NormalizeStripValue(strip.MaxLimit.ActualValue);

            // if minValue equals maxValue we dont want to show any gridlines.
            return minValue < maxValue ? (minValue + maxValue) / 2 : double.NaN;
        }
        /// <summary>
        /// Gets the visible strips.
        /// </summary>
        protected IEnumerable<IStrip> GetVisibleStrips()
        {
            // Enumerated lazily; a null collection yields nothing.
            if (Axis.Strips == null) yield break;

            foreach (IStrip strip in Axis.Strips)
                if (IsStripVisibleInGrid(strip))
                    yield return strip;
        }

        /// <summary>
        /// Gets the visible labels.
        /// </summary>
        protected IEnumerable<ICustomAxisLabel> GetVisibleLabels()
        {
            if (Axis.CustomLabels == null) yield break;

            // Only visible labels whose value passes IsAxisValueVisible are yielded.
            foreach (var label in Axis.CustomLabels)
                if (label.Visible && IsAxisValueVisible(label.AxisValue))
                    yield return label;
        }
    }
}
