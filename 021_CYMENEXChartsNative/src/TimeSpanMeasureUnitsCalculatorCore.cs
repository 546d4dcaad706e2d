/*
 * Picks the grid unit and spacing for a TimeSpan axis and stores the result in the axis scale
 * options. In interval mode the configured unit is used with the default spacing. Otherwise the
 * smallest grid step comes from the pixel density, and the selector also receives the unit size
 * chosen on the previous call. AlignToRange then drops to a finer unit when the visible range lies
 * inside a single unit. Because previousThreshold carries over between calls, results depend on
 * call order.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public class TimeSpanMeasureUnitsCalculatorCore : MeasureUnitsCalculatorBase<TimeSpanMeasureUnitNative, TimeSpanGridAlignmentNative>
    {
        private ITimeSpanScaleOptions TimeSpanScaleOptions { get { return Axis.TimeSpanScaleOptions; } }
        /// <summary>
        /// Unit size in milliseconds of the last chosen alignment; it starts at 0.
        /// </summary>
        double previousThreshold;
        protected override bool UseMinMeasureUnit => false;

        protected override IScaleOptionsBase<TimeSpanMeasureUnitNative> ScaleOptions { get { return TimeSpanScaleOptions; } }
        public TimeSpanMeasureUnitsCalculatorCore(IAxisData axis) : base(axis) { }

        UnitSelector<TimeSpanMeasureUnitNative, TimeSpanGridAlignmentNative>.GridAlignment AlignToRange(UnitSelector<TimeSpanMeasureUnitNative, TimeSpanGridAlignmentNative>.GridAlignment selectedAlignment, TimeSpan min, TimeSpan max)
        {
            // A zero minimum keeps the chosen alignment as it is, so calls made with TimeSpan.Zero
            // never step down.
            if (min == TimeSpan.Zero)
                return selectedAlignment;

            var firstDate = min.Floor((TimeSpanMeasureUnitNative)selectedAlignment.Unit);
            var lastDate = max.Floor((TimeSpanMeasureUnitNative)selectedAlignment.Unit);

            // If both ends floor to the same unit boundary, the range has no gridline inside it,
            // so the next finer alignment is used. For example, 10:05 to 10:40 in seconds with
            // Minute both floor to 10 minutes, giving Second.
            if (lastDate != firstDate) return selectedAlignment;

            UnitSelector<TimeSpanMeasureUnitNative, TimeSpanGridAlignmentNative>.GridAlignment prevAlignment = TimeSpanUnitSelector.GetPreviousGridAlignment(selectedAlignment);
            return prevAlignment;
        }

        UnitSelector<TimeSpanMeasureUnitNative, TimeSpanGridAlignmentNative>.GridAlignment CalculateGridAlignment(double pixelsPerUnit, TimeSpan min, TimeSpan max)
        {
            UnitSelector<TimeSpanMeasureUnitNative, TimeSpanGridAlignmentNative>.GridAlignment selectedAlignment;
            if (TimeSpanScaleOptions.ScaleMode == ScaleModeNative.Interval)
            {
                selectedAlignment = new UnitSelector<TimeSpanMeasureUnitNative, TimeSpanGridAlignmentNative>.GridAlignment((TimeSpanGridAlignmentNative)TimeSpanScaleOptions.MeasureUnit, TimeSpanUnitSelector.DefaultGridSpacing);
            }
            else
            {
                // The unit amount covered by one pixel is scaled by the axis spacing factor to get
                // the smallest allowed grid step.
                var unitsPerPx = CurrentMeasureUnit / pixelsPerUnit;
                var minGridStep = unitsPerPx * Axis.GridSpacingFactor;
                selectedAlignment = UnitSelector.SelectAlignment(minGridStep, previousThreshold);
            }
            selectedAlignment = AlignToRange(selectedAlignment, min, max);
            // The threshold is updated only after AlignToRange, so it reflects the final unit.
            previousThreshold = TimeSpanUnitSelector.GetMeasureUnitValue((TimeSpanMeasureUnitNative)selectedAlignment.Unit);

            return selectedAlignment;
        }


        protected override UnitSelector<TimeSpanMeasureUnitNative, TimeSpanGridAlignmentNative> CreateUnitSelector() => new TimeSpanUnitSelector();

        protected override void UpdateAutomaticGrid(double pixelsPerUnit, IMinMaxValues visualRange)
        {
            var minObj = Axis.AxisScaleTypeMap.InternalToNative(visualRange.Min);
            var maxObj = Axis.AxisScaleTypeMap.InternalToNative(visualRange.Max);

            // If the map does not yield TimeSpan values, the range falls back to zero through
            // 10,000 days.
            var min = minObj is TimeSpan ? (TimeSpan)minObj : TimeSpan.Zero;
            var max = maxObj is TimeSpan ? (TimeSpan)maxObj : TimeSpan.FromDays(1e4);

            var alignment = CalculateGridAlignment(pixelsPerUnit, min, max);
            TimeSpanScaleOptions.UpdateAutomaticGrid(alignment.Unit, alignment.Spacing);
        }

        protected override bool UpdateAutomaticUnits(TimeSpanMeasureUnitNative measureUnit, int pixelsPerUnit)
        {
            // A zero minimum means AlignToRange never steps down for unit updates.
            var alignment = CalculateGridAlignment(pixelsPerUnit, TimeSpan.Zero, TimeSpan.FromDays(1e4));
            return TimeSpanScaleOptions.UpdateAutomaticUnits(measureUnit, alignment.Unit, alignment.Spacing);
        }
    }
}
