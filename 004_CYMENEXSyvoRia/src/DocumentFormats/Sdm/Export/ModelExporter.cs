/*
 * Serializes the chart-related parts of a document model into a binary stream: print settings,
 * plot area, layout, titles, legends, axes, chart views, series, data labels, data references,
 * format overrides and chart styles. Every Write method writes through the shared writer field,
 * usually starting with the object's persistent id and then its fields in a fixed order, recursing
 * into nested objects. Collections are written as an int count followed by each item in index
 * order. Polymorphic objects (chart text, axes, chart views, series, data references) are
 * dispatched through the visitor interfaces this class implements, with a type tag written first
 * so that a reader can pick the matching branch. Axis cross-references become small integer ids
 * through an axis id table that WriteAxisGroup fills before writing its axes and clears afterward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
    public partial class ModelExporter : IChartTextVisitor, IAxisVisitor, IChartViewVisitor, ISeriesVisitor, IDataReferenceVisitor, IDrawingEffectVisitor, IColorTransformVisitor, IDrawingFillVisitor, IDrawingText3DVisitor, IDrawingTextAutoFitVisitor, IDrawingBulletVisitor, IDrawingTextRunVisitor, IPathInstructionWalker, IDrawingObjectVisitor, IChainPrecedentVisitor, IHistoryWriter, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor {
        /// <summary>
        /// The document model being exported; being readonly, it can only be assigned in an
        /// initializer or constructor, so it stays the same for the exporter's whole lifetime.
        /// </summary>
        readonly DocumentModel model;
        /// <summary>
        /// Stream writer shared by every Write method and visitor callback here; it must be set
        /// before any of them runs. BinaryWriter writes a bool as one byte and an int as four
        /// little-endian bytes, which fixes the size of each flag and count in the output.
        /// </summary>
        BinaryWriter writer;
        Dictionary<Type, int> historyTypeCodes;
        Dictionary<Type, ObjectWriterInfo> objectWriters;

        #region PrintSettings

        /// <summary>
        /// Writes the header/footer options in full, but margins and page setup only as a
        /// persistent id plus their Index, then the IsDefined flag as one byte.
        /// </summary>
        void WritePrintSettings(PrintSettings printSettings) {
            WriteHeaderFooterOptions(printSettings.HeaderFooter);
            WritePersistentId(printSettings.PageMargins);
            // Only the margins' Index is stored, not their individual values, so the reader must
            // resolve this index to recover them.
            writer.Write(printSettings.PageMargins.Index);
            WritePersistentId(printSettings.PageSetup);
            writer.Write(printSettings.PageSetup.Index);
            writer.Write(printSettings.IsDefined);
        }
        #endregion

        #region Chart


        void WritePlotArea(PlotArea plotArea) {
            WriteLayoutOptions(plotArea.Layout);
            WriteShapeProperties(plotArea.ShapeProperties);
        }

        /// <summary>
        /// Writes the id, then Left, Top, Width and Height as value/mode pairs in that fixed order,
        /// and finally the target as one byte; a reader has to consume the four pairs positionally
        /// because no tags separate them.
        /// </summary>
        void WriteLayoutOptions(LayoutOptions options) {
            WritePersistentId(options);
            WriteLayoutPosition(options.Left);
            WriteLayoutPosition(options.Top);
            WriteLayoutPosition(options.Width);
            WriteLayoutPosition(options.Height);
            // The enum is narrowed to a byte, so only its low eight bits reach the stream; values
            // above 255 would not round-trip.
            writer.Write((byte)options.Target);
        }

        /// <summary>
        /// Each manual position takes the value followed by a one-byte mode, so four positions add
        /// four value/mode pairs to a layout record.
        /// </summary>
        void WriteLayoutPosition(ManualLayoutPosition position) {
            writer.Write(position.Value);
            writer.Write((byte)position.Mode);
        }


        /// <summary>
        /// Picture options are written nested inside the surface record before the shape
        /// properties, and the thickness comes last.
        /// </summary>
        void WriteSurfaceOptions(SurfaceOptions options) {
            WritePersistentId(options);
            WritePictureOptions(options.PictureOptions);
            WriteShapeProperties(options.ShapeProperties);
            writer.Write(options.Thickness);
        }

        /// <summary>
        /// A 3D view is written only as its id and Index, with no rotation or perspective fields of
        /// its own.
        /// </summary>
        void WriteView3DOptions(View3DOptions options) {
            WritePersistentId(options);
            writer.Write(options.Index);
        }

        void WritePictureOptions(PictureOptions options) {
            WritePersistentId(options);
            writer.Write(options.Index);
            writer.Write(options.PictureStackUnit);
        }

        /// <summary>
        /// Text is written before layout, shape and text properties, so a title record always has
        /// its chart-text block in second place after the overlay flag.
        /// </summary>
        void WriteTitleOptions(TitleOptions options) {
            WritePersistentId(options);
            writer.Write(options.Overlay);
            WriteChartText(options.Text);
            WriteLayoutOptions(options.Layout);
            WriteShapeProperties(options.ShapeProperties);
            WriteTextProperties(options.TextProperties);
        }

        /// <summary>
        /// Writes the text kind as one byte before the id and the kind-specific payload from the
        /// visitor. Only when the kind is Auto is one more byte, the auto text type, appended after
        /// that payload, so a reader must check the first byte to know whether this trailing byte
        /// exists.
        /// </summary>
        void WriteChartText(IChartText text) {
            writer.Write((byte)text.TextType);
            WritePersistentId(text);
            text.Visit(this);
            if (text.TextType == ChartTextType.Auto)
                writer.Write((byte)text.AutoTextType);
        }


        /// <summary>
        /// Plain chart text adds no payload; its record is just the type byte and id written by
        /// WriteChartText, plus the auto-type byte when the kind is Auto.
        /// </summary>
        void IChartTextVisitor.Visit(ChartText value) {
        }

        void IChartTextVisitor.Visit(ChartTextValue value) {
            WriteUnicodeString(value.PlainText);
        }


        /// <summary>
        /// Formula data comes first and the direction follows as a four-byte int, not a single byte
        /// like most enums in this exporter.
        /// </summary>
        void IChartTextVisitor.Visit(ChartTextRef value) {
            WriteFormulaData(value.FormulaData);
            writer.Write((int)value.FormulaDirection);
        }


        /// <summary>
        /// Rich text is represented by its text properties alone; there is no plain-text string in
        /// this branch.
        /// </summary>
        void IChartTextVisitor.Visit(ChartRichText value) {
            WriteTextProperties(value.TextProperties);
        }


        /// <summary>
        /// Visible and Overlay each take one byte and Position one byte, followed by nested layout,
        /// shape, text properties and finally the entry collection.
        /// </summary>
        void WriteLegend(Legend legend) {
            WritePersistentId(legend);
            writer.Write(legend.Visible);
            writer.Write(legend.Overlay);
            writer.Write((byte)legend.Position);
            WriteLayoutOptions(legend.Layout);
            WriteShapeProperties(legend.ShapeProperties);
            WriteTextProperties(legend.TextProperties);
            WriteLegendEntries(legend.Entries);
        }

        /// <summary>
        /// Writes the count and then each entry; an empty collection produces the id and a count of
        /// 0 with nothing after it.
        /// </summary>
        void WriteLegendEntries(LegendEntryCollection collection) {
            WritePersistentId(collection);
            int countEntries = collection.Count;
            writer.Write(countEntries);
            for (int indexEntry = 0; indexEntry < countEntries; indexEntry++) {
                LegendEntry legendEntry = collection[indexEntry];
                WriteLegendEntry(legendEntry);
            }
        }

        /// <summary>
        /// Each legend entry stores its Index so it can be matched to the item it overrides, plus
        /// its Delete flag and text properties.
        /// </summary>
        void WriteLegendEntry(LegendEntry item) {
            WritePersistentId(item);
            writer.Write(item.Index);
            writer.Write(item.Delete);
            WriteTextProperties(item.TextProperties);
        }


        void WriteDataTableOptions(DataTableOptions options) {
            WritePersistentId(options);
            writer.Write(options.Index);
            WriteShapeProperties(options.ShapeProperties);
            WriteTextProperties(options.TextProperties);
        }


        /// <summary>
        /// Fills the axis id table from this group before any axis is visited, so that
        /// WriteAxisBase can turn CrossesAxis into the crossing axis's position in the group. The
        /// table is cleared afterward so ids from one group never resolve for another. Example: for
        /// a group [category, value] where the value axis crosses the category axis, the value axis
        /// record writes 0.
        /// </summary>
        void WriteAxisGroup(AxisGroup group) {
            WritePersistentId(group);
            PrepareAxisIdTable(group);
            int countAxes = group.Count;
            writer.Write(countAxes);
            for (int indexAxis = 0; indexAxis < countAxes; indexAxis++) {
                AxisBase axis = group[indexAxis];
                axis.Visit(this);
            }
            axisIdTable.Clear();
        }

        /// <summary>
        /// Clears first and then maps each axis to its index in the group, so ids are 0-based
        /// positions in the same order the axes are written.
        /// </summary>
        void PrepareAxisIdTable(AxisGroup group) {
            axisIdTable.Clear();
            int count = group.Count;
            for (int i = 0; i < count; i++)
                axisIdTable.Add(group[i], i);
        }

        /// <summary>
        /// Returns the crossing axis's position in the current group, or -1 when the axis is not in
        /// the table, for example when it belongs to another group or the table has been cleared.
        /// </summary>
        int GetAxisId(AxisBase axis) {
            int result;
            if (!axisIdTable.TryGetValue(axis, out result))
                return -1;
            else
                return result;
        }

        /// <summary>
        /// Leading tag bytes tell axis kinds apart: 0 category, 1 value, 2 date, 3 series. Each tag
        /// is followed by the common base fields and then the kind-specific fields.
        /// </summary>
        void IAxisVisitor.Visit(CategoryAxis axis) {
            writer.Write((byte)0);
            WriteAxisBase(axis);
            writer.Write(axis.TickLabelSkip);
            writer.Write(axis.TickMarkSkip);
        }


        /// <summary>
        /// Value axes write both units and then display-unit options; date axes write the same two
        /// units but no display-unit block, so tags 1 and 2 differ in length.
        /// </summary>
        void IAxisVisitor.Visit(ValueAxis axis) {
            writer.Write((byte)1);
            WriteAxisBase(axis);
            writer.Write(axis.MajorUnit);
            writer.Write(axis.MinorUnit);
            WriteDisplayUnitOptions(axis.DisplayUnit);
        }


        void IAxisVisitor.Visit(DateAxis axis) {
            writer.Write((byte)2);
            WriteAxisBase(axis);
            writer.Write(axis.MajorUnit);
            writer.Write(axis.MinorUnit);
        }


        void IAxisVisitor.Visit(SeriesAxis axis) {
            writer.Write((byte)3);
            WriteAxisBase(axis);
            writer.Write(axis.TickLabelSkip);
            writer.Write(axis.TickMarkSkip);
        }

        /// <summary>
        /// Common record shared by all four axis kinds. CrossesAxis is stored as a group-relative
        /// id from GetAxisId instead of a persistent id, so this must run inside WriteAxisGroup
        /// while the table is filled.
        /// </summary>
        void WriteAxisBase(AxisBase axis) {
            WritePersistentId(axis);
            writer.Write(axis.Index);
            writer.Write(GetAxisId(axis.CrossesAxis));
            writer.Write(axis.CrossesValue);
            writer.Write((byte)axis.Position);
            WriteShapeProperties(axis.ShapeProperties);
            WriteTextProperties(axis.TextProperties);
            // Major and minor gridlines are written as bare shape properties, in that order, right
            // after the axis's own shape and text properties.
            WriteShapeProperties(axis.MajorGridlines);
            WriteShapeProperties(axis.MinorGridlines);
            WriteTitleOptions(axis.Title);
            // Scaling is stored as a persistent id plus Index, not as its individual fields.
            WritePersistentId(axis.Scaling);
            writer.Write(axis.Scaling.Index);
            WriteNumberFormatOptions(axis.NumberFormat);
        }

        void WriteNumberFormatOptions(NumberFormatOptions options) {
            WritePersistentId(options);
            writer.Write(options.NumberFormatId);
            writer.Write(options.SourceLinked);
        }

        void WriteDisplayUnitOptions(DisplayUnitOptions options) {
            WritePersistentId(options);
            writer.Write(options.Index);
            WriteLayoutOptions(options.Layout);
            WriteShapeProperties(options.ShapeProperties);
            WriteTextProperties(options.TextProperties);
            WriteChartText(options.Text);
        }

        /// <summary>
        /// Writes the count and then each view; the series of each view are nested inside its own
        /// record, not collected separately.
        /// </summary>
        void WriteChartViews(ChartViewCollection collection) {
            WritePersistentId(collection);
            int countViews = collection.Count;
            writer.Write(countViews);
            for (int indexView = 0; indexView < countViews; indexView++) {
                IChartView chartView = collection[indexView];
                WriteChartView(chartView);
            }
        }

        /// <summary>
        /// Writes the id, the view type byte and a primary-axes flag, then the type-specific fields
        /// from the visitor, and finally the view's series collection.
        /// </summary>
        void WriteChartView(IChartView item) {
            WritePersistentId(item);
            writer.Write((byte)item.ViewType);
            // True when the view's axes compare equal to the parent's primary axes, false
            // otherwise, for example for a view plotted on another axis group.
            writer.Write(item.Parent.PrimaryAxes == item.Axes);
            item.Visit(this);
            WriteChartSeries(item.Series);
        }


        /// <summary>
        /// Every view branch starts with Index, and all except the two surface views follow it with
        /// data labels; the remaining fields depend on the view type.
        /// </summary>
        void IChartViewVisitor.Visit(Area3DChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            WriteShapeProperties(view.DropLinesProperties);
            writer.Write(view.GapDepth);
        }


        void IChartViewVisitor.Visit(AreaChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            WriteShapeProperties(view.DropLinesProperties);
        }


        /// <summary>
        /// The bar shape enum is stored as one byte after the gap width and gap depth.
        /// </summary>
        void IChartViewVisitor.Visit(Bar3DChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            writer.Write(view.GapWidth);
            writer.Write(view.GapDepth);
            writer.Write((byte)view.Shape);
        }


        /// <summary>
        /// Overlap follows the gap width, and series lines are written last as a counted list of
        /// shape properties.
        /// </summary>
        void IChartViewVisitor.Visit(BarChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            writer.Write(view.GapWidth);
            writer.Write(view.Overlap);
            WriteSeriesLines(view.SeriesLines);
        }


        void IChartViewVisitor.Visit(BubbleChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            writer.Write(view.BubbleScale);
        }


        void IChartViewVisitor.Visit(DoughnutChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            writer.Write(view.FirstSliceAngle);
            writer.Write(view.HoleSize);
        }


        void IChartViewVisitor.Visit(Line3DChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            WriteShapeProperties(view.DropLinesProperties);
            writer.Write(view.GapDepth);
        }


        void IChartViewVisitor.Visit(LineChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            WriteShapeProperties(view.DropLinesProperties);
            WriteShapeProperties(view.HiLowLinesProperties);
            WriteUpDownBars(view.UpDownBars);
        }


        /// <summary>
        /// Of-pie views write the gap width, second pie size, series lines, split position, split
        /// type byte and the second-pie point list, in that order.
        /// </summary>
        void IChartViewVisitor.Visit(OfPieChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            writer.Write(view.GapWidth);
            writer.Write(view.SecondPieSize);
            WriteSeriesLines(view.SeriesLines);
            writer.Write(view.SplitPos);
            writer.Write((byte)view.SplitType);
            WriteSecondPiePoints(view.SecondPiePoints);
        }


        void IChartViewVisitor.Visit(Pie3DChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
        }


        void IChartViewVisitor.Visit(PieChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            writer.Write(view.FirstSliceAngle);
        }


        void IChartViewVisitor.Visit(RadarChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            writer.Write((byte)view.RadarStyle);
        }


        void IChartViewVisitor.Visit(ScatterChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            writer.Write((byte)view.ScatterStyle);
        }


        /// <summary>
        /// Stock views write the same fields as line views: drop lines, high-low lines, then
        /// up/down bars.
        /// </summary>
        void IChartViewVisitor.Visit(StockChartView view) {
            writer.Write(view.Index);
            WriteDataLabels(view.DataLabels);
            WriteShapeProperties(view.DropLinesProperties);
            WriteShapeProperties(view.HiLowLinesProperties);
            WriteUpDownBars(view.UpDownBars);
        }


        /// <summary>
        /// Surface views write band formats after Index and no data labels.
        /// </summary>
        void IChartViewVisitor.Visit(Surface3DChartView view) {
            writer.Write(view.Index);
            WriteBandFormats(view.BandFormats);
        }


        void IChartViewVisitor.Visit(SurfaceChartView view) {
            writer.Write(view.Index);
            WriteBandFormats(view.BandFormats);
        }

        /// <summary>
        /// Each series is preceded by its type byte, written here rather than by the visitor, so
        /// the visitor branches write only the base fields and their own extras.
        /// </summary>
        void WriteChartSeries(SeriesCollection collection) {
            WritePersistentId(collection);
            int countSeries = collection.Count;
            writer.Write(countSeries);
            for (int indexSeries = 0; indexSeries < countSeries; indexSeries++) {
                ISeries series = collection[indexSeries];
                writer.Write((byte)series.SeriesType);
                series.Visit(this);
            }
        }


        /// <summary>
        /// Most series branches share this order: base, data labels, data points, error bars,
        /// trendlines, then type-specific fields, with the data-labels range written last.
        /// </summary>
        void ISeriesVisitor.Visit(AreaSeries series) {
            WriteSeriesBase(series);
            WriteDataLabels(series.DataLabels);
            WriteDataPoints(series.DataPoints);
            WriteErrorBars(series.ErrorBars);
            WriteTrendLines(series.Trendlines);
            WritePictureOptions(series.PictureOptions);
            WriteChartDataReference(series.DataLabelsRange);
        }


        /// <summary>
        /// Bar series add picture options, the invert-if-negative flag, a shape byte and the invert
        /// fill format before the data-labels range.
        /// </summary>
        void ISeriesVisitor.Visit(BarSeries series) {
            WriteSeriesBase(series);
            WriteDataLabels(series.DataLabels);
            WriteDataPoints(series.DataPoints);
            WriteErrorBars(series.ErrorBars);
            WriteTrendLines(series.Trendlines);
            WritePictureOptions(series.PictureOptions);
            writer.Write(series.InvertIfNegative);
            writer.Write((byte)series.Shape);
            WriteShapeProperties(series.InvertSolidFillFormat);
            WriteChartDataReference(series.DataLabelsRange);
        }


        /// <summary>
        /// Bubble series write the bubble-size data reference before their flags; no picture
        /// options are written for this type.
        /// </summary>
        void ISeriesVisitor.Visit(BubbleSeries series) {
            WriteSeriesBase(series);
            WriteDataLabels(series.DataLabels);
            WriteDataPoints(series.DataPoints);
            WriteErrorBars(series.ErrorBars);
            WriteTrendLines(series.Trendlines);
            WriteChartDataReference(series.BubbleSize);
            writer.Write(series.InvertIfNegative);
            writer.Write(series.Bubble3D);
            WriteShapeProperties(series.InvertSolidFillFormat);
            WriteChartDataReference(series.DataLabelsRange);
        }


        void ISeriesVisitor.Visit(LineSeries series) {
            WriteSeriesBase(series);
            WriteDataLabels(series.DataLabels);
            WriteDataPoints(series.DataPoints);
            WriteErrorBars(series.ErrorBars);
            WriteTrendLines(series.Trendlines);
            WriteMarker(series.Marker);
            writer.Write(series.Smooth);
            WriteChartDataReference(series.DataLabelsRange);
        }


        /// <summary>
        /// Pie series skip error bars and trendlines and add only the explosion value.
        /// </summary>
        void ISeriesVisitor.Visit(PieSeries series) {
            WriteSeriesBase(series);
            WriteDataLabels(series.DataLabels);
            WriteDataPoints(series.DataPoints);
            writer.Write(series.Explosion);
            WriteChartDataReference(series.DataLabelsRange);
        }


        /// <summary>
        /// Radar series skip error bars and trendlines but include a marker.
        /// </summary>
        void ISeriesVisitor.Visit(RadarSeries series) {
            WriteSeriesBase(series);
            WriteDataLabels(series.DataLabels);
            WriteDataPoints(series.DataPoints);
            WriteMarker(series.Marker);
            WriteChartDataReference(series.DataLabelsRange);
        }


        void ISeriesVisitor.Visit(ScatterSeries series) {
            WriteSeriesBase(series);
            WriteDataLabels(series.DataLabels);
            WriteDataPoints(series.DataPoints);
            WriteErrorBars(series.ErrorBars);
            WriteTrendLines(series.Trendlines);
            WriteMarker(series.Marker);
            writer.Write(series.Smooth);
            WriteChartDataReference(series.DataLabelsRange);
        }


        /// <summary>
        /// Surface series write only the base fields, so their records are shorter than every other
        /// series type.
        /// </summary>
        void ISeriesVisitor.Visit(SurfaceSeries series) {
            WriteSeriesBase(series);
        }

        /// <summary>
        /// Base order: id, Index, Order, series text, shape properties, then arguments and values
        /// as data references.
        /// </summary>
        void WriteSeriesBase(SeriesBase series) {
            WritePersistentId(series);
            writer.Write(series.Index);
            writer.Write(series.Order);
            WriteChartText(series.Text);
            WriteShapeProperties(series.ShapeProperties);
            WriteChartDataReference(series.Arguments);
            WriteChartDataReference(series.Values);
        }

        /// <summary>
        /// Writes the count and then each error-bars item; for a series with none, only the id and
        /// 0 are written.
        /// </summary>
        void WriteErrorBars(ErrorBarsCollection errorBars) {
            WritePersistentId(errorBars);
            int countErrorBars = errorBars.Count;
            writer.Write(countErrorBars);
            for (int indexErrorBars = 0; indexErrorBars < countErrorBars; indexErrorBars++) {
                ErrorBars errorBarsEntry = errorBars[indexErrorBars];
                WriteErrorBarsItem(errorBarsEntry);
            }
        }

        /// <summary>
        /// Each item writes the value, then the minus reference and then the plus reference,
        /// followed by its shape properties.
        /// </summary>
        void WriteErrorBarsItem(ErrorBars item) {
            WritePersistentId(item);
            writer.Write(item.Index);
            writer.Write(item.Value);
            WriteChartDataReference(item.Minus);
            WriteChartDataReference(item.Plus);
            WriteShapeProperties(item.ShapeProperties);
        }

        void WriteTrendLines(TrendlineCollection trendlines) {
            WritePersistentId(trendlines);
            int countPolylines = trendlines.Count;
            writer.Write(countPolylines);
            for (int indexPolyline = 0; indexPolyline < countPolylines; indexPolyline++) {
                Trendline trendLine = trendlines[indexPolyline];
                WriteTrendline(trendLine);
            }
        }

        /// <summary>
        /// The label's parts are written inline after the trendline name (layout, text, shape, text
        /// properties and number format) with no id of the label itself, and the trendline's own
        /// shape properties come last.
        /// </summary>
        void WriteTrendline(Trendline item) {
            WritePersistentId(item);
            writer.Write(item.Index);
            WriteUnicodeString(item.Name);
            WriteLayoutOptions(item.Label.Layout);
            WriteChartText(item.Label.Text);
            WriteShapeProperties(item.Label.ShapeProperties);
            WriteTextProperties(item.Label.TextProperties);
            WriteNumberFormatOptions(item.Label.NumberFormat);
            WriteShapeProperties(item.ShapeProperties);
        }


        /// <summary>
        /// The count written here is the number of data points, despite the loop variable names.
        /// </summary>
        void WriteDataPoints(DataPointCollection dataPoints) {
            WritePersistentId(dataPoints);
            int countLabels = dataPoints.Count;
            writer.Write(countLabels);
            for (int indexLabel = 0; indexLabel < countLabels; indexLabel++) {
                DataPoint dataPoint = dataPoints[indexLabel];
                WriteDataPoint(dataPoint);
            }
        }


        /// <summary>
        /// Every data point writes invert-if-negative, bubble-3D, explosion, marker and picture
        /// options, whatever the series type, so all point records have the same layout.
        /// </summary>
        void WriteDataPoint(DataPoint item) {
            WritePersistentId(item);
            writer.Write(item.Index);
            writer.Write(item.InvertIfNegative);
            writer.Write(item.Bubble3D);
            writer.Write(item.Explosion);
            WriteMarker(item.Marker);
            WritePictureOptions(item.PictureOptions);
            WriteShapeProperties(item.ShapeProperties);
        }


        void WriteMarker(Marker marker) {
            WritePersistentId(marker);
            writer.Write((byte)marker.Symbol);
            writer.Write(marker.Size);
            WriteShapeProperties(marker.ShapeProperties);
        }

        /// <summary>
        /// Collection-level label settings come first, and the individual labels are written after
        /// the leader-line properties.
        /// </summary>
        void WriteDataLabels(DataLabels dataLabels) {
            WritePersistentId(dataLabels);
            writer.Write(dataLabels.Index);
            WriteUnicodeString(dataLabels.Separator);
            WriteShapeProperties(dataLabels.ShapeProperties);
            WriteTextProperties(dataLabels.TextProperties);
            WriteNumberFormatOptions(dataLabels.NumberFormat);
            WriteShapeProperties(dataLabels.LeaderLinesProperties);
            WriteDataLabelCollection(dataLabels.Labels);
        }

        void WriteDataLabelCollection(DataLabelCollection collection) {
            WritePersistentId(collection);
            int countlabels = collection.Count;
            writer.Write(countlabels);
            for (int indexLabel = 0; indexLabel < countlabels; indexLabel++) {
                DataLabel dataLabel = collection[indexLabel];
                WriteDataLabel(dataLabel);
            }
        }

        /// <summary>
        /// Each individual label stores ItemIndex before Index, then its own separator, formatting,
        /// layout and text.
        /// </summary>
        void WriteDataLabel(DataLabel item) {
            WritePersistentId(item);
            writer.Write(item.ItemIndex);
            writer.Write(item.Index);
            WriteUnicodeString(item.Separator);
            WriteShapeProperties(item.ShapeProperties);
            WriteTextProperties(item.TextProperties);
            WriteNumberFormatOptions(item.NumberFormat);
            WriteLayoutOptions(item.Layout);
            WriteChartText(item.Text);
        }

        /// <summary>
        /// Series lines have no record of their own: each item is written directly as shape
        /// properties after the count.
        /// </summary>
        void WriteSeriesLines(SeriesLinesCollection collection) {
            WritePersistentId(collection);
            int countLabels = collection.Count;
            writer.Write(countLabels);
            for (int indexLabel = 0; indexLabel < countLabels; indexLabel++)
                WriteShapeProperties(collection[indexLabel]);
        }

        void WriteUpDownBars(ChartUpDownBars upDownBars) {
            WritePersistentId(upDownBars);
            writer.Write(upDownBars.GapWidth);
            WriteShapeProperties(upDownBars.UpBarsProperties);
            WriteShapeProperties(upDownBars.DownBarsProperties);
        }


        /// <summary>
        /// Points are written as raw values after the count, with no id per item; the BinaryWriter
        /// overload used depends on the element type of the collection.
        /// </summary>
        void WriteSecondPiePoints(SecondPiePointCollection collecton) {
            WritePersistentId(collecton);
            int count = collecton.Count;
            writer.Write(count);
            for (int index = 0; index < count; index++)
                writer.Write(collecton[index]);
        }

        /// <summary>
        /// Writes the count and then each band format, and each band stores its BandId followed by
        /// its shape properties.
        /// </summary>
        void WriteBandFormats(BandFormatCollection collection) {
            WritePersistentId(collection);
            int countLabels = collection.Count;
            writer.Write(countLabels);
            for (int indexLabel = 0; indexLabel < countLabels; indexLabel++) {
                BandFormat bandFormat = collection[indexLabel];
                WriteBandFormat(bandFormat);
            }
        }

        void WriteBandFormat(BandFormat item) {
            WritePersistentId(item);
            writer.Write(item.BandId);
            WriteShapeProperties(item.ShapeProperties);
        }

        /// <summary>
        /// Writes the reference's id, then lets the visitor write a kind byte and any payload.
        /// </summary>
        void WriteChartDataReference(IDataReference reference) {
            WritePersistentId(reference);
            reference.Visit(this);
        }


        /// <summary>
        /// Kind 1 marks a full chart data reference: direction byte, number flag, formula data,
        /// value type byte, format code string, then the plot-visible-only and fake-not-allowed
        /// flags.
        /// </summary>
        void IDataReferenceVisitor.Visit(ChartDataReference item) {
            writer.Write((byte)1);
            writer.Write((byte)item.SeriesDirection);
            writer.Write(item.IsNumber);
            WriteFormulaData(item.FormulaData);
            writer.Write((byte)item.ValueType);
            WriteUnicodeString(item.FormatCode);
            writer.Write(item.PlotVisibleOnly);
            writer.Write(item.FakeNotAllowed);
        }


        /// <summary>
        /// Kind 0 marks a plain data reference and has no payload after the kind byte.
        /// </summary>
        void IDataReferenceVisitor.Visit(DataReference item) {
            writer.Write((byte)0);
        }
        #endregion

        #region Pivot Chart
        /// <summary>
        /// Only the persistent id of the collection is written; no count or items follow it here.
        /// </summary>
        void WriteChartPivotFormats(ChartPivotFormatCollection collection) {
            WritePersistentId(collection);
        }
        void WriteChartPivotFormat(ChartPivotFormat format) {
            WritePersistentId(format);
        }
        void WriteChartPivotSource(ChartPivotSource source) {
        }

        #endregion

        #region FormatOverride
        /// <summary>
        /// Writes the count and then each override; each override record is its id, Idx and shape
        /// properties.
        /// </summary>
        void WriteFormatOverrides(FormatOverrideCollection formatOverrides) {
            WritePersistentId(formatOverrides);
            int count = formatOverrides.Count;
            writer.Write(count);
            for (int i = 0; i < count; i++) {
                FormatOverride override_ = formatOverrides[i];
                WriteFormatOverride(override_);
            }
        }
        void WriteFormatOverride(FormatOverride item) {
            WritePersistentId(item);
            writer.Write(item.Idx);
            WriteShapeProperties(item.ShapeProperties);
        }
        #endregion

        #region ChartStyle
        /// <summary>
        /// Style entries are written in a fixed sequence with no count or tags, so their position
        /// alone identifies each one. The data-point marker adds its size and symbol byte right
        /// after its style entry, and the color style comes last.
        /// </summary>
        void WriteChartStyle(ChartExStyle style) {
            WritePersistentId(style);
            writer.Write(style.Id);
            WriteChartStyleEntry(style.Axis.Category);
            WriteChartStyleEntry(style.Axis.Value);
            WriteChartStyleEntry(style.Axis.Series);
            WriteChartStyleEntry(style.AxisTitle);
            WriteChartStyleEntry(style.ChartArea);
            WriteChartStyleEntry(style.DataLabel);
            WriteChartStyleEntry(style.DataLabelCallout);
            WriteChartStyleEntry(style.DataPoint.Point);
            WriteChartStyleEntry(style.DataPoint.Point3D);
            WriteChartStyleEntry(style.DataPoint.Line);
            WriteChartStyleEntry(style.DataPoint.Wireframe);
            WriteChartStyleEntry(style.DataPoint.Marker.Style);
            writer.Write(style.DataPoint.Marker.Size);
            writer.Write((byte)style.DataPoint.Marker.Symbol);
            WriteChartStyleEntry(style.DataTable);
            WriteChartStyleEntry(style.DownBar);
            WriteChartStyleEntry(style.DropLine);
            WriteChartStyleEntry(style.ErrorBar);
            WriteChartStyleEntry(style.Floor);
            WriteChartStyleEntry(style.GridlineMajor);
            WriteChartStyleEntry(style.GridlineMinor);
            WriteChartStyleEntry(style.HighLowLine);
            WriteChartStyleEntry(style.LeaderLine);
            WriteChartStyleEntry(style.Legend);
            WriteChartStyleEntry(style.PlotArea);
            WriteChartStyleEntry(style.PlotArea3D);
            WriteChartStyleEntry(style.SeriesLine);
            WriteChartStyleEntry(style.Title);
            WriteChartStyleEntry(style.Trendline);
            WriteChartStyleEntry(style.TrendlineLabel);
            WriteChartStyleEntry(style.UpBar);
            WriteChartStyleEntry(style.Wall);
            WriteChartColorStyle(style.ColorStyle);
        }
        #endregion

    }
}
