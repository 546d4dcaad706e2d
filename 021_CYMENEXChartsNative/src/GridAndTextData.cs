/*
 * Computes and holds an axis's grid and label data. The constructor reads the axis mapping, first
 * letting a non-radar date-time or time-span axis update its automatic grid. It then calculates
 * grid spacing, writes it back into the active scale options where that applies, and builds the
 * grid data. Label text data is built later, on the first GetTextData call, from that grid data.
 * The active scale options are picked by scale type and cached on first use.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public class GridAndTextData
    {
        readonly IAxisData axis;

        readonly IMinMaxValues visualRange;

        readonly bool scrollingEnabled;

        readonly bool staggered;

        readonly double axisLength;

        readonly IAxisGridMapping mapping;

        /// <summary>
        /// Stays null until ActualScaleOptions is first read, then holds the options chosen by
        /// GetActualScaleOptions.
        /// </summary>
        IScaleOptionsBase actualScaleOptions;

        readonly AxisGridData gridData;

        /// <summary>
        /// Built on the first GetTextData call and returned unchanged by every later call.
        /// </summary>
        AxisTextData textData;

        IScaleOptionsBase ActualScaleOptions
        {
            get
            {
                if (actualScaleOptions == null)
                    actualScaleOptions = GetActualScaleOptions();

                return actualScaleOptions;
            }
        }

        public double AxisLength { get { return axisLength; } }

        public AxisGridData GridData { get { return gridData; } }
        public GridAndTextData(IEnumerable<ISeries> seriesList, IAxisData axis, bool scrollingEnabled, IMinMaxValues visualRange, double axisLength, bool staggered)
        {
            this.axis = axis;
            this.visualRange = visualRange;
            this.axisLength = axisLength;
            this.scrollingEnabled = scrollingEnabled;
            this.staggered = staggered;

            // Must come before CalculateGridData, because that step needs this mapping and runs
            // after the automatic date-time or time-span grid update.
            mapping = GetAxisMapping(seriesList);
            gridData = CalculateGridData(mapping);
        }

        private AxisGridData CalculateGridData(IAxisGridMapping mapping)
        {
            double newGridSpacing = CalculateGridSpacing();
            // The spacing is stored into the scale options before AxisGridData is built, which
            // reads their GridLayoutMode.
            UpdateScaleOptionsGridSpacing(newGridSpacing);

            return new AxisGridData(axis, mapping, visualRange, axis.IsRadarAxis, axis.MinorCount, newGridSpacing, ActualScaleOptions.GridLayoutMode);
        }

        private AxisTextData CalculateTextData(IAxisGridMapping mapping, bool scrollingEnabled, double? intersectionAxisInternalValue)
        {
            return new AxisTextData(axis, mapping, visualRange, axis.IsRadarAxis, scrollingEnabled, staggered, gridData, intersectionAxisInternalValue);
        }

        private IAxisGridMapping GetAxisMapping(IEnumerable<ISeries> seriesList)
        {
            UpdateDateTimeAutomaticGrid(seriesList, axisLength);

            return axis.GridMapping;
        }

        private IScaleOptionsBase GetActualScaleOptions()
        {
            // With no scale type map, the qualitative options are used.
            if (axis.AxisScaleTypeMap == null)
                return axis.QualitativeScaleOptions;

            switch (axis.AxisScaleTypeMap.ScaleType)
            {
                case ActualScaleTypeCore.DateTime:
                    return axis.DateTimeScaleOptions;
                case ActualScaleTypeCore.Numerical:
                    return axis.NumericScaleOptions;
                case ActualScaleTypeCore.Qualitative:
                    return axis.QualitativeScaleOptions;
                case ActualScaleTypeCore.TimeSpan:
                    return axis.TimeSpanScaleOptions;
                default:
                    // An unhandled scale type raises a debug failure, then falls back to the
                    // qualitative options.
                    ChartDebug.Fail("Unknown scale type");
                    return axis.QualitativeScaleOptions;
            }
        }

        private void UpdateDateTimeAutomaticGrid(IEnumerable<ISeries> seriesList, double axisLength)
        {
            // Radar axes skip this update; for them, UpdateScaleOptionsGridSpacing writes the
            // calculated spacing instead.
            if (!axis.IsRadarAxis)
            {
                if (axis.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.DateTime)
                    axis.DateTimeScaleOptions.Calculator.UpdateAutomaticGrid(axisLength, seriesList, visualRange);

                if (axis.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.TimeSpan)
                    axis.TimeSpanScaleOptions.Calculator.UpdateAutomaticGrid(axisLength, seriesList, visualRange);
            }
        }

        private void UpdateScaleOptionsGridSpacing(double gridSpacing)
        {
            // For example, a numerical axis always qualifies, but a date-time axis qualifies only
            // when it is a radar axis.
            bool isCalculatorNeeded = axis.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.Numerical
               || ((axis.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.DateTime || axis.AxisScaleTypeMap.ScaleType == ActualScaleTypeCore.TimeSpan) && axis.IsRadarAxis);

            // A spacing set by hand, with GridSpacingAuto false, is never overwritten.
            if (ActualScaleOptions.GridSpacingAuto && isCalculatorNeeded)
                ActualScaleOptions.GridSpacing = gridSpacing;
        }

        public AxisTextData GetTextData(double? intersectionAxisInternalValue = null)
        {
            // The intersection value only matters on the first call; later calls return the cached
            // result whatever they pass.
            if (textData == null)
                textData = CalculateTextData(mapping, scrollingEnabled, intersectionAxisInternalValue);
            return textData;
        }

        public double CalculateGridSpacing()
        {
            // Runs the full calculation again on every call; the result is not cached.
            return GridSpacingCalculator.Calculate(axis, axis.GridMapping, ActualScaleOptions, visualRange, axisLength);
        }
    }
}
