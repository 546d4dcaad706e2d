/*
 * Presents heatmap data as a refined series with qualitative argument and value scales. The X and
 * Y coordinates fill the qualitative scale maps. The refined cell edges are then derived from
 * them: n coordinates give n+1 edges, each cell spanning half a cell on either side of its center.
 * The edges are rebuilt whenever HeatmapData is assigned or UpdateData runs, and the minimum and
 * maximum values are the first and last edges.
 */
using System.Collections.Generic;
using CYMENEX.Charts.Native;
using CYMENEX.Charts;

namespace CYMENEX.Charts.Heatmap.Native
{
    public class HeatmapRefinedSeries : RefinedSeries
    {
        HeatmapData heatmapData;
        public HeatmapData HeatmapData
        {
            get
            {
                return heatmapData;
            }
            set
            {
                heatmapData = value;
                UpdateRefinedCoords();
            }
        }
        public IList<double> CellXCoords { get; private set; }
        public IList<double> CellYCoords { get; private set; }
        /// <summary>
        /// These are edges, not cell centers. They are NaN when there are no Y coordinates.
        /// </summary>
        public double MinValue { get { return CellYCoords.Count > 0 ? CellYCoords[0] : double.NaN; } }
        public double MaxValue { get { return CellYCoords.Count > 0 ? CellYCoords[CellYCoords.Count - 1] : double.NaN; } }
        public override ActualScaleTypeCore ArgumentScaleType
        {
            get
            {
                return ActualScaleTypeCore.Qualitative;
            }
        }

        public override ActualScaleTypeCore ValueScaleType
        {
            get
            {
                return ActualScaleTypeCore.Qualitative;
            }
        }

        public HeatmapRefinedSeries(HeatmapData heatmapData, ISeries series, IRefinedSeriesContainer seriesContainer) : base(series, seriesContainer)
        {
            this.HeatmapData = heatmapData;
            UpdateRefinedCoords();
        }

        void UpdateRefinedCoords()
        {
            // With no argument scale map, neither edge list is rebuilt and the earlier lists are
            // kept.
            var argumentScaleMaps = GetArgumentScaleMaps();
            if (argumentScaleMaps.Count == 0)
                return;
            CellXCoords = CreateCellCoords(HeatmapData.XCoords, argumentScaleMaps[0]);
            // X edges can be refreshed while the Y edges keep their previous values when the value
            // group has no scale map yet.
            if (ValueGroup.ScaleMap == null)
                return;
            CellYCoords = CreateCellCoords(HeatmapData.YCoords, ValueGroup.ScaleMap);
        }

        /// <summary>
        /// For example, coordinates mapping to refined 0, 1 and 2 give a cell size of 1 and a half
        /// of 0.5. The edges are then -0.5, 0.5, 1.5 and 2.5.
        /// </summary>
        IList<double> CreateCellCoords(IList<object> axisCoords, AxisScaleTypeMap scaleMap)
        {
            if (axisCoords.Count == 0)
                return new List<double>();
            var refinedCoords = new List<double>(axisCoords.Count + 1);
            double half = (CalculateCellSize(axisCoords, scaleMap)) / 2.0;
            for (int i = 0; i < axisCoords.Count; ++i)
                refinedCoords.Add(scaleMap.NativeToRefined(axisCoords[i]) - half);
            refinedCoords.Add(scaleMap.NativeToRefined(axisCoords[axisCoords.Count - 1]) + half);
            return refinedCoords;
        }

        /// <summary>
        /// The spacing of the first two coordinates is used as the size of every cell. A single
        /// coordinate takes the distance to the next value by measure unit instead.
        /// </summary>
        double CalculateCellSize(IList<object> axisCoords, AxisScaleTypeMap scaleMap)
        {
            double first = scaleMap.NativeToRefined(axisCoords[0]);
            if (axisCoords.Count == 1)
                return scaleMap.GetNextRefinedValueByMeasureUnit(first) - first;
            return scaleMap.NativeToRefined(axisCoords[1]) - first;
        }

        protected internal override bool IsEmpty
        {
            get
            {
                // An empty X or Y list makes the whole grid empty.
                return HeatmapData.XCoords.Count * HeatmapData.YCoords.Count == 0;
            }
        }

        protected internal override void PopulateArgumentAxisScaleMap(AxisQualitativeMap qualitativeMap) 
        {
            foreach (object item in HeatmapData.XCoords)
                qualitativeMap.AddValue(item);
        }

        /// <summary>
        /// The heatmap has no secondary argument, so this map is left unfilled.
        /// </summary>
        protected internal override void PopulateArgument2AxisScaleMap(AxisQualitativeMap qualitativeMap)
        {
        }

        protected internal override void PopulateValueAxisScaleMap(AxisQualitativeMap qualitativeMap)
        {
            foreach (object item in HeatmapData.YCoords)
                qualitativeMap.AddValue(item);
        }

        public override double GetMinArgument(AxisScaleTypeMap scaleMap)
        {
            // Returns the outer edges, so the argument range includes the half cells at both ends.
            return CellXCoords.Count > 0 ? CellXCoords[0] : double.NaN;
        }

        public override double GetMaxArgument(AxisScaleTypeMap scaleMap)
        {
            return CellXCoords.Count > 0 ? CellXCoords[CellXCoords.Count - 1] : double.NaN;
        }

        public override void UpdateData()
        {
            UpdateRefinedCoords();
        }

    }
}
