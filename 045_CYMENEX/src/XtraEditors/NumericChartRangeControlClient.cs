/*
 * Plugs numeric data into the chart range control by converting incoming values to doubles,
 * mapping computed doubles back, and producing sample points when placeholder data is requested.
 * Grid options and range are the numeric subtypes passed to the base constructor, so the typed
 * GridOptions and Range casts always match. CreateFakeData spaces its sample X values by the range
 * settings, or by the grid spacing when the range is automatic.
 */
using CYMENEX.Data.Utils;
using CYMENEX.Sparkline;
using CYMENEX.Sparkline.Core;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Represents a range control client that can be used to render numeric data as a chart within 
    /// the <see cref="RangeControl"/>'s viewport.
    /// </summary>
    [ToolboxTabName("CYLEREL.24.1: Common Controls"),
     DXToolboxItem(DXToolboxItemKind.Free),
     Description("Renders numeric data as a chart within RangeControl's viewport."),
     ToolboxBitmap(typeof(ToolboxIcons.ToolboxIconsRootNS), "NumericChartRangeControlClient.bmp")]
    public class NumericChartRangeControlClient : ChartRangeControlClientBase
    {
        /// <summary>
        /// Gets the options of the client's grid.
        /// </summary>
		[XtraSerializableProperty(XtraSerializationVisibility.Content), DXCategory("Options"),
        Description("Provides access to the grid options of the numeric chart range control client."),
        DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.XtraEditors.NumericChartRangeControlClient.GridOptions"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new NumericChartRangeControlClientGridOptions GridOptions { get { return (NumericChartRangeControlClientGridOptions)base.GridOptions; } }
		/// <summary>
		/// Gets the range settings.
		/// </summary>
		[XtraSerializableProperty(XtraSerializationVisibility.Content), DXCategory("Behavior"),
		Description("Provides access to the range settings of the numeric chart range control client."),
		DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.XtraEditors.NumericChartRangeControlClient.Range"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new NumericChartRangeControlClientRange Range { get { return (NumericChartRangeControlClientRange)base.Range; } }
		/// <summary>
		/// Initializes a new instance of the <see cref="NumericChartRangeControlClient"/> class with default settings.
		/// </summary>
		public NumericChartRangeControlClient()
            : base(SparklineScaleType.Auto, new NumericChartRangeControlClientGridOptions(), new NumericChartRangeControlClientRange()) { }
        protected override double ValidateValue(object value)
        {
            return System.Convert.ToDouble(value);
        }
        protected override object NativeValue(double value)
        {
            // Any double that SparklineMathUtils.IsValidDouble rejects is reported as 0 rather
            // than passed on.
            return SparklineMathUtils.IsValidDouble(value) ? value : 0d;
        }
        protected internal override List<object> CreateFakeData()
        {
            // minDiff is the X step between neighbouring sample points and min is the first X
            // value.
            double minDiff, min;
            if (Range.Auto)
            {
                // With an automatic range there are no bounds to fit, so points start at 0 and
                // step by the grid spacing.
                minDiff = GridOptions.GridSpacing;
				min = 0;
            }
            else
            {
                min = Range.Min;
                // Dividing by 9 makes the 10 points per series reach both ends, e.g. Min 0 and Max
                // 90 give a step of 10 and X values 0, 10, …, 90.
                minDiff = (Range.Max - Range.Min) / 9;
            }
            // Capacity 30 matches the 3 series times 10 points added below.
            List<object> list = new List<object>(30);
            NonCryptographicRandom r = NonCryptographicRandom.System;
            for (var i = 0; i < 3; i++)
            {
                // Each point gets its series index as text ("0", "1", "2"), its X on the grid, and
                // a random value shifted down by 0.5 as its Y.
                for (int j = 0; j < 10; j++)
                    list.Add(new FakeDataPoint<double>(i.ToString(), min + j * minDiff, r.NextDouble() - 0.5));
            }
            return list;
        }
    }
}
