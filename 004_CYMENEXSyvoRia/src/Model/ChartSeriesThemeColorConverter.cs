/*
 * Recolors the series of one chart view as a series visitor. A series whose fill is automatic gets
 * a solid fill, chosen from the style's color info by the series position and the document theme
 * colors. Any other fill, and the labels, data points, markers, trendlines and error bars that
 * each series type has, are passed to the two caller-supplied delegates for shape and text
 * properties. One counter moves forward once per visited series, so series must be visited in view
 * order for their colors to match their positions. A pie series that lacks data points gets
 * explicit points, each colored by its slice position.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model
{
    public class ChartSeriesThemeColorConverter : ISeriesVisitor
    {
        readonly System.Action<ShapeProperties> propertiesConvert;
        readonly System.Action<TextProperties> textConvert;
        readonly DocumentModel source;
        readonly int seriesMaxIndex;
        /// <summary>
        /// Position of the next series for automatic coloring. ConvertBaseColor advances it, and
        /// AddDataPoints reuses it as a slice counter, leaving it equal to the pie's value count.
        /// </summary>
        int currentSeriesIndex;
        ChartAppearanceColorInfo autoColor;

        public ChartSeriesThemeColorConverter(System.Action<ShapeProperties> propertiesConvert, System.Action<TextProperties> textConvert, IChartView view, int style)
        {
            this.propertiesConvert = propertiesConvert;
            this.textConvert = textConvert;
            source = ((IChartBase)view.Parent).DocumentModel;
            // Upper position passed to GetSeriesColor, so a view with 3 series passes 2.
            seriesMaxIndex = view.Series.Count - 1;
            currentSeriesIndex = 0;
            autoColor = ChartAppearanceLinesForDataPointsBuilder.GetColorInfo(style);
        }

        public void Visit(AreaSeries series)
        {
            ConvertBaseColor(series);

            ConvertColorInDataLabelsAndDataPoints(series);
            ConvertColorInTrendlineAndErrorBar(series);
        }

        public void Visit(BarSeries series)
        {
            ConvertBaseColor(series);

            ConvertColorInDataLabelsAndDataPoints(series);
            ConvertColorInTrendlineAndErrorBar(series);

            propertiesConvert.Invoke(series.InvertSolidFillFormat);
        }

        public void Visit(BubbleSeries series)
        {
            ConvertBaseColor(series);

            ConvertColorInDataLabelsAndDataPoints(series);
            ConvertColorInTrendlineAndErrorBar(series);

            propertiesConvert.Invoke(series.InvertSolidFillFormat);
        }

        public void Visit(LineSeries series)
        {
            ConvertBaseColor(series);

            ConvertColorInDataLabelsAndDataPoints(series);
            ConvertColorInTrendlineAndErrorBar(series);

            ConvertColorInMarker(series);
        }

        public void Visit(PieSeries series)
        {
            ConvertBaseColor(series);

            // Fewer points than values means some slices have no explicit point, so points are
            // built for them first and only the labels are converted afterwards.
            if(series.DataPoints.Count < series.Values.ValuesCount)
            {
                AddDataPoints(series);
                ConvertColorInDataLabels(series);
            }
            else
                ConvertColorInDataLabelsAndDataPoints(series);
        }

        /// <summary>
        /// Builds one point per value, merging existing points in by Index, which must be
        /// ascending. For example, with 4 values and existing points at Index 1 and 3, slices 0 and
        /// 2 get new points, while 1 and 3 keep their own, converted by the delegate. Existing
        /// points whose Index is at or past the value count are not kept.
        /// </summary>
        void AddDataPoints(PieSeries series)
        {
            currentSeriesIndex = 0;
            int currentIndex = int.MaxValue;
            int currentPointIndex = -1;
            int fullCount = (int)series.Values.ValuesCount;
            List<DataPoint> points = new List<DataPoint>(fullCount);
            // With no existing points, currentIndex stays int.MaxValue, so every slice gets a
            // generated point.
            if (series.DataPoints.Count > 0)
            {
                currentPointIndex = 0;
                currentIndex = series.DataPoints[currentPointIndex].Index;
            }
            for (int i = 0; i < fullCount; i++)
            {
                if(i < currentIndex)
                {
                    DataPoint point = new DataPoint(series.Parent, i);
                    // currentSeriesIndex equals i here, so the color depends on the slice position
                    // out of fullCount slices.
                    point.ShapeProperties.Fill = DrawingSolidFill.Create(source, autoColor.GetSeriesColor(currentSeriesIndex, fullCount - 1, source.OfficeTheme.Colors));
                    points.Add(point);
                }
                else
                {
                    DataPoint point = series.DataPoints[currentPointIndex];
                    propertiesConvert.Invoke(point.ShapeProperties);
                    points.Add(point);
                    // After the last existing point, currentIndex is set to fullCount, so each
                    // remaining slice is generated.
                    if (currentPointIndex == series.DataPoints.Count - 1)
                        currentIndex = fullCount;
                    else
                    {
                        currentPointIndex++;
                        currentIndex = series.DataPoints[currentPointIndex].Index;
                    }
                }
                currentSeriesIndex++;
            }
            // Replaces the whole collection with the merged list, in slice order.
            series.DataPoints.ClearCore();
            series.DataPoints.AddRangeCore(points);
        }

        public void Visit(RadarSeries series)
        {
            ConvertBaseColor(series);

            ConvertColorInDataLabelsAndDataPoints(series);

            propertiesConvert.Invoke(series.Marker.ShapeProperties);
        }

        public void Visit(ScatterSeries series)
        {
            ConvertBaseColor(series);

            ConvertColorInDataLabelsAndDataPoints(series);
            ConvertColorInTrendlineAndErrorBar(series);

            ConvertColorInMarker(series);
        }

        public void Visit(SurfaceSeries series)
        {
            ConvertBaseColor(series);
        }

        void ConvertBaseColor(ISeries series)
        {
            // Only the automatic fill is replaced with a theme-based solid color; any other fill
            // goes to the delegate unchanged.
            if (series.ShapeProperties.Fill is DrawingFill fill && fill == DrawingFill.Automatic)
            {
                Color seriesColor = autoColor.GetSeriesColor(currentSeriesIndex, seriesMaxIndex, source.OfficeTheme.Colors);
                series.ShapeProperties.Fill = DrawingSolidFill.Create(source, seriesColor);
            }
            else
                propertiesConvert.Invoke(series.ShapeProperties);

            // Advances on both branches, so each series keeps the color slot given by its
            // position.
            currentSeriesIndex++;
        }

        void ConvertColorInDataLabelsAndDataPoints(SeriesWithDataLabelsAndPoints series)
        {
            series.DataPoints.ForEach(dataPoint => ConvertDataPointColor(dataPoint));
            ConvertColorInDataLabels(series);
        }

        void ConvertColorInDataLabels(SeriesWithDataLabelsAndPoints series)
        {
            propertiesConvert.Invoke(series.DataLabels.ShapeProperties);
            textConvert.Invoke(series.DataLabels.TextProperties);
        }

        /// <summary>
        /// Both the point's own fill and its marker are converted.
        /// </summary>
        void ConvertDataPointColor(DataPoint dataPoint)
        {
            propertiesConvert.Invoke(dataPoint.ShapeProperties);
            propertiesConvert.Invoke(dataPoint.Marker.ShapeProperties);
        }

        void ConvertColorInTrendlineAndErrorBar(SeriesWithErrorBarsAndTrendlines series)
        {
            series.ErrorBars.ForEach(errorBar => propertiesConvert.Invoke(errorBar.ShapeProperties));
            series.Trendlines.ForEach(trendline => 
            {
                propertiesConvert.Invoke(trendline.ShapeProperties);
                propertiesConvert.Invoke(trendline.Label.ShapeProperties);
                textConvert.Invoke(trendline.Label.TextProperties);
            });
        }

        void ConvertColorInMarker(SeriesWithMarkerAndSmooth series)
        {
            propertiesConvert.Invoke(series.Marker.ShapeProperties);
        }
    }
}
