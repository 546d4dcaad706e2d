/*
 * Rebuilds chart objects from a binary stream, covering both classic chart parts (data references,
 * error bars, trendlines, data points, markers, labels, series lines, up/down bars, band formats)
 * and extended chart parts (format overrides, styles, legend, title, axes, series, data
 * dimensions, external data). Each reader consumes its fields in one fixed order, so the writer's
 * order is the only schema; any mismatch shifts every later value. Most readers start with an
 * Int32 history id and pass it to RegisterHistoryTarget with the object being filled. Collection
 * readers share one shape: register, ClearCore, read an Int32 count, then read that many items
 * through a per-item reader and append them with AddInternal.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Drawings;
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	#region ModelImporter
	partial class ModelImporter {
		#region ReadChartDataReference
		/// <summary>
		/// Layout: history id, a flag byte, then the body only when the flag is 1. Unlike most
		/// readers here, the full reference is registered only after all its fields are read.
		/// </summary>
		IDataReference ReadChartDataReference() {
			int historyId = reader.ReadInt32();
			byte mandatoryFlag = reader.ReadByte();
			// Any flag other than 1, such as 0 or 2, ends the read here with nothing further
			// consumed. The id is still registered to DataReference.Empty, so it resolves on both
			// paths.
			if (mandatoryFlag != 1) {
				RegisterHistoryTarget(historyId, DataReference.Empty);
				return DataReference.Empty;
			}
			ChartViewSeriesDirection viewSeriesDirection = (ChartViewSeriesDirection)reader.ReadByte();
			bool series2DFactor = reader.ReadBoolean();
			// The direction byte and the bool are read before construction because the constructor
			// needs them; the remaining fields are set afterwards.
			ChartDataReference item = new ChartDataReference(model, viewSeriesDirection, series2DFactor);
			ReadFormulaData(item.FormulaData);
			item.ValueType = (DataReferenceValueType)reader.ReadByte();
			item.FormatCode = ReadUnicodeString();
			item.PlotVisibleOnly = reader.ReadBoolean();
			item.FakeNotAllowed = reader.ReadBoolean();
			RegisterHistoryTarget(historyId, item);
			return item;
		}
		#endregion
		#region ReadErrorBars
		/// <summary>
		/// The collection is registered under its own id before being cleared and refilled. A count
		/// of zero or less skips the loop and leaves it empty. Every item is built against
		/// errorBars.Parent.
		/// </summary>
		void ReadErrorBars(ErrorBarsCollection errorBars) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, errorBars);
			errorBars.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				ErrorBars item = ReadErrorBarsItem(errorBars.Parent);
				errorBars.AddInternal(item);
			}
		}
		/// <summary>
		/// The item is constructed first, but its history id is still the first value consumed for
		/// it. Minus and plus each go through ReadChartDataReference, so each carries its own
		/// history id and flag byte and may come back as DataReference.Empty.
		/// </summary>
		ErrorBars ReadErrorBarsItem(IChart parent) {
			ErrorBars item = new ErrorBars(parent);
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, item);
			item.SetIndexInitial(reader.ReadInt32());
			item.SetValueCore(reader.ReadDouble());
			item.SetMinusCore(ReadChartDataReference());
			item.SetPlusCore(ReadChartDataReference());
			ReadShapeProperties(item.ShapeProperties);
			return item;
		}
		#endregion
		#region ReadTrendLines
		/// <summary>
		/// Parent is taken once before clearing and shared by every trendline read in the loop.
		/// </summary>
		void ReadTrendLines(TrendlineCollection trendlines) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, trendlines);
			IChart parent = trendlines.Parent;
			trendlines.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				Trendline item = ReadTrendline(parent);
				trendlines.AddInternal(item);
			}
		}
		/// <summary>
		/// ReadShapeProperties runs twice. The first call, between text and text properties, fills
		/// the label; the last call fills the trendline itself. Reordering them would swap label
		/// and line formatting.
		/// </summary>
		Trendline ReadTrendline(IChart parent) {
			Trendline item = new Trendline(parent);
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, item);
			item.SetIndexInitial(reader.ReadInt32());
			item.SetNameCore(ReadUnicodeString());
			ReadLayoutOptions(item.Label.Layout);
			// ReadChartText receives the chart parent rather than the trendline.
			item.Label.SetTextCore(ReadChartText(parent));
			ReadShapeProperties(item.Label.ShapeProperties);
			ReadTextProperties(item.Label.TextProperties);
			ReadNumberFormatOptions(item.Label.NumberFormat);
			ReadShapeProperties(item.ShapeProperties);
			return item;
		}
		#endregion
		#region ReadDataPoints
		void ReadDataPoints(DataPointCollection dataPoints) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, dataPoints);
			dataPoints.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				DataPoint item = ReadDataPoint(dataPoints.Parent);
				dataPoints.AddInternal(item);
			}
		}
		/// <summary>
		/// The history id is read first, and the next Int32 becomes the constructor argument.
		/// Registration therefore happens only after the point exists, unlike ReadErrorBarsItem,
		/// which constructs before reading anything.
		/// </summary>
		DataPoint ReadDataPoint(IChart parent) {
			int historyId = reader.ReadInt32();
			DataPoint item = new DataPoint(parent, reader.ReadInt32());
			RegisterHistoryTarget(historyId, item);
			item.SetInvertIfNegativeCore(reader.ReadBoolean());
			item.SetBubble3DCore(reader.ReadBoolean());
			item.SetExplosionCore(reader.ReadInt32());
			// ReadMarker consumes its own history id, so the marker is registered separately from
			// the data point.
			ReadMarker(item.Marker);
			ReadPictureOptions(item.PictureOptions);
			ReadShapeProperties(item.ShapeProperties);
			return item;
		}
		#endregion
		#region ReadMarker
		/// <summary>
		/// The symbol is a single byte cast straight to MarkerStyle, and the size is a full Int32.
		/// </summary>
		void ReadMarker(Marker marker) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, marker);
			marker.SetSymbolCore((MarkerStyle)reader.ReadByte());
			marker.SetSizeCore(reader.ReadInt32());
			ReadShapeProperties(marker.ShapeProperties);
		}
		#endregion
		#region ReadDataLabels
		/// <summary>
		/// Two shape-property blocks are read: the first for the labels, the last before the
		/// collection for leader lines. The text properties and number format sit between them in
		/// the stream.
		/// </summary>
		void ReadDataLabels(DataLabels dataLabels) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, dataLabels);
			dataLabels.SetIndexInitial(reader.ReadInt32());
			dataLabels.SetSeparatorCore(ReadUnicodeString());
			ReadShapeProperties(dataLabels.ShapeProperties);
			ReadTextProperties(dataLabels.TextProperties);
			ReadNumberFormatOptions(dataLabels.NumberFormat);
			ReadShapeProperties(dataLabels.LeaderLinesProperties);
			ReadDataLabelCollection(dataLabels.Labels);
		}
		void ReadDataLabelCollection(DataLabelCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			IChart parent = collection.Parent;
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				DataLabel item = ReadDataLabel(parent);
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// Three Int32 values precede the separator: the history id, the constructor argument, and
		/// the value given to SetIndexInitial. They are distinct fields and must stay in this
		/// order.
		/// </summary>
		DataLabel ReadDataLabel(IChart parent) {
			int historyId = reader.ReadInt32();
			DataLabel item = new DataLabel(parent, reader.ReadInt32());
			RegisterHistoryTarget(historyId, item);
			item.SetIndexInitial(reader.ReadInt32());
			item.SetSeparatorCore(ReadUnicodeString());
			ReadShapeProperties(item.ShapeProperties);
			ReadTextProperties(item.TextProperties);
			ReadNumberFormatOptions(item.NumberFormat);
			// Layout is read before the text, the same relative order ReadTrendline uses for its
			// label.
			ReadLayoutOptions(item.Layout);
			item.SetTextCore(ReadChartText(parent));
			return item;
		}
		#endregion
		#region ReadSeriesLines
		/// <summary>
		/// Items are plain ShapeProperties created on the model. Any id an item carries is consumed
		/// inside ReadShapeProperties, not here.
		/// </summary>
		void ReadSeriesLines(SeriesLinesCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				ShapeProperties item = new ShapeProperties(model);
				ReadShapeProperties(item);
				collection.AddInternal(item);
			}
		}
		#endregion
		#region ReadUpDownBars
		/// <summary>
		/// Gap width comes first, then the up-bar and the down-bar properties, in that order.
		/// </summary>
		void ReadUpDownBars(ChartUpDownBars upDownBars) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, upDownBars);
			upDownBars.SetGapWidthCore(reader.ReadInt32());
			ReadShapeProperties(upDownBars.UpBarsProperties);
			ReadShapeProperties(upDownBars.DownBarsProperties);
		}
		#endregion
		#region ReadSecondPiePoints
		/// <summary>
		/// Items are bare Int32 values with no per-item id. For example, a count of 3 followed by
		/// 4, 5 and 6 yields the collection 4, 5, 6.
		/// </summary>
		void ReadSecondPiePoints(SecondPiePointCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				collection.AddInternal(reader.ReadInt32());
		}
		#endregion
		#region ReadBandFormats
		void ReadBandFormats(BandFormatCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				BandFormat item = ReadBandFormat(collection.Parent);
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// As in ReadDataPoint, the history id precedes the Int32 passed to the constructor, and
		/// registration follows construction.
		/// </summary>
		BandFormat ReadBandFormat(IChart parent) {
			int historyId = reader.ReadInt32();
			BandFormat item = new BandFormat(parent, reader.ReadInt32());
			RegisterHistoryTarget(historyId, item);
			ReadShapeProperties(item.ShapeProperties);
			return item;
		}
		/// <summary>
		/// Only the history id is consumed. It is registered to chart.PivotFormats, and nothing is
		/// cleared or added.
		/// </summary>
		void ReadChartPivotFormats(Chart chart) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, chart.PivotFormats);
		}
		/// <summary>
		/// Consumes one Int32 and discards it, keeping the stream position aligned.
		/// </summary>
		void ReadChartPivotFormat() {
			int ignoredObjectHistoryId = reader.ReadInt32();
		}
		void ReadChartPivotSource(Chart chart) {
		}
		#endregion
		#region ReadFormatOverrides
		void ReadFormatOverrides(FormatOverrideCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				FormatOverride item = ReadFormatOverride(collection.Parent);
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// The index is the only scalar field; the rest of the override is its shape properties.
		/// </summary>
		FormatOverride ReadFormatOverride(IChartEx parent) {
			int historyId = reader.ReadInt32();
			FormatOverride item = new FormatOverride(parent);
			RegisterHistoryTarget(historyId, item);
			item.SetIdxCore(reader.ReadInt32());
			ReadShapeProperties(item.ShapeProperties);
			return item;
		}
		#endregion
		#region ReadChartStyle
		/// <summary>
		/// After the style id, thirty style entries follow with no count or tags, so each entry is
		/// identified purely by its position. Marker size (Int32) and marker symbol (byte) sit
		/// between the marker-style entry and the data-table entry. The color style is read last.
		/// </summary>
		void ReadChartStyle(ChartExStyle style) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, style);
			style.SetIdCore(reader.ReadInt32());
			ReadChartStyleEntry(style.Axis.Category);
			ReadChartStyleEntry(style.Axis.Value);
			ReadChartStyleEntry(style.Axis.Series);
			ReadChartStyleEntry(style.AxisTitle);
			ReadChartStyleEntry(style.ChartArea);
			ReadChartStyleEntry(style.DataLabel);
			ReadChartStyleEntry(style.DataLabelCallout);
			ReadChartStyleEntry(style.DataPoint.Point);
			ReadChartStyleEntry(style.DataPoint.Point3D);
			ReadChartStyleEntry(style.DataPoint.Line);
			ReadChartStyleEntry(style.DataPoint.Wireframe);
			ReadChartStyleEntry(style.DataPoint.Marker.Style);
			style.SetMarkerSizeCore(reader.ReadInt32());
			style.SetMarkerSymbolCore(reader.ReadByte());
			ReadChartStyleEntry(style.DataTable);
			ReadChartStyleEntry(style.DownBar);
			ReadChartStyleEntry(style.DropLine);
			ReadChartStyleEntry(style.ErrorBar);
			ReadChartStyleEntry(style.Floor);
			ReadChartStyleEntry(style.GridlineMajor);
			ReadChartStyleEntry(style.GridlineMinor);
			ReadChartStyleEntry(style.HighLowLine);
			ReadChartStyleEntry(style.LeaderLine);
			ReadChartStyleEntry(style.Legend);
			ReadChartStyleEntry(style.PlotArea);
			ReadChartStyleEntry(style.PlotArea3D);
			ReadChartStyleEntry(style.SeriesLine);
			ReadChartStyleEntry(style.Title);
			ReadChartStyleEntry(style.Trendline);
			ReadChartStyleEntry(style.TrendlineLabel);
			ReadChartStyleEntry(style.UpBar);
			ReadChartStyleEntry(style.Wall);
			ReadChartColorStyle(style.ColorStyle);
		}
		/// <summary>
		/// Colors and color-style references each come in fill, line, effect, font order. The three
		/// property blocks between them come in shape, text body, text character order. The entry
		/// ends with a double line-width scale and two flags, for no-fill and then no-line
		/// overrides.
		/// </summary>
		void ReadChartStyleEntry(ChartExStyleEntry styleEntry) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, styleEntry);
			styleEntry.SetIndexInitial(reader.ReadInt32());
			styleEntry.FillColor = ReadDrawingColor();
			styleEntry.LineColor = ReadDrawingColor();
			styleEntry.EffectColor = ReadDrawingColor();
			styleEntry.FontColor = ReadDrawingColor();
			ReadShapeProperties(styleEntry.ShapeProperties);
			ReadTextBodyProperties(styleEntry.TextBodyProperties);
			ReadTextCharacterProperties(styleEntry.TextCharacterProperties);
			ReadColorStyleReference(styleEntry.FillColorStyleRef);
			ReadColorStyleReference(styleEntry.LineColorStyleRef);
			ReadColorStyleReference(styleEntry.EffectColorStyleRef);
			ReadColorStyleReference(styleEntry.FontColorStyleRef);
			styleEntry.SetLineWidthScaleCore(reader.ReadDouble());
			styleEntry.SetAllowNoFillOverrideCore(reader.ReadBoolean());
			styleEntry.SetAllowNoLineOverrideCore(reader.ReadBoolean());
		}
		/// <summary>
		/// The index is read through ReadNullableInt, so it can be absent. The transforms come
		/// last, after the ignore-transforms flag.
		/// </summary>
		void ReadColorStyleReference(ChartExColorStyleReference colorStyleRef) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, colorStyleRef);
			colorStyleRef.SetAutoCore(reader.ReadBoolean());
			colorStyleRef.SetIndexCore(ReadNullableInt());
			colorStyleRef.SetIgnoreStyleTransformsCore(reader.ReadBoolean());
			ReadColorTransforms(colorStyleRef.Transforms);
		}
		/// <summary>
		/// Three history ids appear in the stream: one for the color style, one for Colors before
		/// its count, and one for Variations before its count.
		/// </summary>
		void ReadChartColorStyle(ChartExColorStyle colorStyle) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, colorStyle);
			colorStyle.SetIterationMethodCore(reader.ReadByte());
			colorStyle.SetIdCore(reader.ReadInt32());
			int historyColorsId = reader.ReadInt32();
			RegisterHistoryTarget(historyColorsId, colorStyle.Colors);
			int colorCount = reader.ReadInt32();
			for (int i = 0; i < colorCount; i++)
				colorStyle.Colors.AddInternal(ReadDrawingColor());
			int historyVariationsId = reader.ReadInt32();
			RegisterHistoryTarget(historyVariationsId, colorStyle.Variations);
			int variationCount = reader.ReadInt32();
			for (int i = 0; i < variationCount; i++) {
				// Each variation is a new transform collection on the style's document model. Its
				// Parent is assigned after its transforms are read and before it is added.
				ColorTransformCollection item = new ColorTransformCollection(colorStyle.DocumentModel);
				ReadColorTransforms(item);
				item.Parent = colorStyle.Parent;
				colorStyle.Variations.AddInternal(item);
			}
		}
		#endregion
		#region ReadLegendEx
		/// <summary>
		/// Two booleans (visible, overlay) are followed by two bytes (position, alignment).
		/// </summary>
		void ReadLegendEx(LegendEx legend) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, legend);
			legend.SetVisibleCore(reader.ReadBoolean());
			legend.SetOverlayCore(reader.ReadBoolean());
			legend.SetPositionCore(reader.ReadByte());
			legend.SetAlignmentCore(reader.ReadByte());
			ReadShapeProperties(legend.ShapeProperties);
			ReadTextProperties(legend.TextProperties);
		}
		#endregion
		#region ReadPlotAreaEx
		/// <summary>
		/// No history id is read here. The plot area's own properties come first, then the plot
		/// surface.
		/// </summary>
		void ReadPlotAreaEx(PlotAreaEx plotArea) {
			ReadShapeProperties(plotArea.ShapeProperties);
			ReadShapeProperties(plotArea.PlotSurfaceProperties);
		}
		#endregion
		#region ReadTitleEx
		/// <summary>
		/// Unlike ReadLegendEx there is no visible flag: overlay is followed directly by the
		/// position and alignment bytes, and the text comes before the formatting blocks.
		/// </summary>
		void ReadTitleEx(TitleEx title) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, title);
			title.SetOverlayCore(reader.ReadBoolean());
			title.SetPositionCore(reader.ReadByte());
			title.SetAlignmentCore(reader.ReadByte());
			title.SetTextCore(ReadChartText(title.Parent));
			ReadShapeProperties(title.ShapeProperties);
			ReadTextProperties(title.TextProperties);
		}
		#endregion
		#region ReadAxisExCollection
		void ReadAxisExCollection(AxisExCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				AxisEx item = ReadAxisEx(collection.Parent);
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// The gridline ShapeProperties blocks are read before their show flags. Both tick-mark
		/// kinds are Int32 values, and title, units and scaling each consume their own history id.
		/// </summary>
		AxisEx ReadAxisEx(IChartEx parent) {
			int historyId = reader.ReadInt32();
			AxisEx item = new AxisEx(parent);
			RegisterHistoryTarget(historyId, item);
			item.SetIdCore(reader.ReadInt32());
			item.SetAxisTypeCore(reader.ReadInt32());
			item.SetHiddenCore(reader.ReadBoolean());
			ReadShapeProperties(item.ShapeProperties);
			ReadTextProperties(item.TextProperties);
			ReadShapeProperties(item.MajorGridlines);
			ReadShapeProperties(item.MinorGridlines);
			item.SetShowMajorGridlinesCore(reader.ReadBoolean());
			item.SetShowMinorGridlinesCore(reader.ReadBoolean());
			item.SetMajorTickMarksCore(reader.ReadInt32());
			item.SetMinorTickMarksCore(reader.ReadInt32());
			item.SetShowTickLabelsCore(reader.ReadBoolean());
			ReadNumberFormatOptions(item.NumberFormat);
			ReadAxisTitleEx(item.Title);
			ReadAxisUnitsEx(item.Units);
			ReadScalingEx(item.Scaling);
			return item;
		}
		/// <summary>
		/// Text is read through ReadChartText with the title's own Parent.
		/// </summary>
		void ReadAxisTitleEx(AxisTitleEx title) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, title);
			title.SetTextCore(ReadChartText(title.Parent));
			ReadShapeProperties(title.ShapeProperties);
			ReadTextProperties(title.TextProperties);
		}
		/// <summary>
		/// The unit type is an Int32 and comes before the text.
		/// </summary>
		void ReadAxisUnitsEx(AxisUnitsEx units) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, units);
			units.SetUnitTypeCore(reader.ReadInt32());
			units.SetTextCore(ReadChartText(units.Parent));
			ReadShapeProperties(units.ShapeProperties);
			ReadTextProperties(units.TextProperties);
		}
		/// <summary>
		/// One Int32 index is followed by three doubles: gap width, major unit, minor unit.
		/// </summary>
		void ReadScalingEx(ScalingOptionsEx scaling) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, scaling);
			scaling.SetIndexInitial(reader.ReadInt32());
			scaling.SetGapWidthCore(reader.ReadDouble());
			scaling.SetMajorUnitCore(reader.ReadDouble());
			scaling.SetMinorUnitCore(reader.ReadDouble());
		}
		#endregion
		#region ReadSeriesExCollection
		void ReadSeriesExCollection(SeriesExCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				SeriesEx item = ReadSeriesEx(collection.Parent);
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// After layout, hidden, data id and owner index comes UniqueIdx, a string assigned through
		/// the property rather than a Set...Core method. The series ends with two strings for
		/// value-color positions and value colors.
		/// </summary>
		SeriesEx ReadSeriesEx(IChartEx parent) {
			int historyId = reader.ReadInt32();
			SeriesEx item = new SeriesEx(parent);
			RegisterHistoryTarget(historyId, item);
			item.SetLayoutCore(reader.ReadInt32());
			item.SetHiddenCore(reader.ReadBoolean());
			item.SetDataIdCore(reader.ReadInt32());
			item.SetOwnerIdxCore(reader.ReadInt32());
			item.UniqueIdx = ReadUnicodeString();
			item.SetFormatIdxCore(reader.ReadInt32());
			ReadChartExIdxCollection(item.AxisIdx);
			ReadDataLabelsEx(item.DataLabels);
			ReadDataPointsEx(item.DataPoints);
			ReadLayoutProperties(item.LayoutProperties);
			ReadShapeProperties(item.ShapeProperties);
			item.SetValueColorPositionsContentCore(ReadUnicodeString());
			item.SetValueColorsContentCore(ReadUnicodeString());
			return item;
		}
		/// <summary>
		/// Holds bare Int32 indices with no per-item id. It is reused for axis indices, hidden
		/// labels and subtotals.
		/// </summary>
		void ReadChartExIdxCollection(ChartExIdxUndoableCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				collection.AddInternal(reader.ReadInt32());
		}
		/// <summary>
		/// The apply flag precedes the base label fields. The base fields carry no history id of
		/// their own because this method has already registered the object.
		/// </summary>
		void ReadDataLabelsEx(DataLabelsEx dataLabels) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, dataLabels);
			dataLabels.SetApplyCore(reader.ReadBoolean());
			ReadDataLabelExBase(dataLabels);
			ReadDataLabelExCollection(dataLabels.Labels);
			ReadChartExIdxCollection(dataLabels.HiddenLabels);
		}
		/// <summary>
		/// Reads no history id, so each caller must register the object before calling. The order
		/// is label position, visibility, separator, number format, shape properties, text
		/// properties.
		/// </summary>
		void ReadDataLabelExBase(DataLabelExBase dataLabel) {
			dataLabel.SetLabelPositionCore(reader.ReadInt32());
			dataLabel.SetVisibilityCore(reader.ReadInt32());
			dataLabel.SetSeparatorCore(ReadUnicodeString());
			ReadNumberFormatOptions(dataLabel.NumberFormat);
			ReadShapeProperties(dataLabel.ShapeProperties);
			ReadTextProperties(dataLabel.TextProperties);
		}
		void ReadDataLabelExCollection(DataLabelExCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				DataLabelEx item = ReadDataLabelEx(collection.Parent);
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// The per-label index comes before the shared base fields.
		/// </summary>
		DataLabelEx ReadDataLabelEx(IChartEx parent) {
			int historyId = reader.ReadInt32();
			DataLabelEx item = new DataLabelEx(parent);
			RegisterHistoryTarget(historyId, item);
			item.SetIdxCore(reader.ReadInt32());
			ReadDataLabelExBase(item);
			return item;
		}
		void ReadDataPointsEx(DataPointExCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				DataPointEx item = ReadDataPointEx(collection.Parent);
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// Only the index and shape properties are stored per point.
		/// </summary>
		DataPointEx ReadDataPointEx(IChartEx parent) {
			int historyId = reader.ReadInt32();
			DataPointEx item = new DataPointEx(parent);
			RegisterHistoryTarget(historyId, item);
			item.SetIdxCore(reader.ReadInt32());
			ReadShapeProperties(item.ShapeProperties);
			return item;
		}
		/// <summary>
		/// Four Int32 layout values are followed by the geo content string, then binning, then the
		/// subtotal index list.
		/// </summary>
		void ReadLayoutProperties(SeriesExLayoutProperties properties) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, properties);
			properties.SetElementVisibilityCore(reader.ReadInt32());
			properties.SetParentLabelLayoutCore(reader.ReadInt32());
			properties.SetRegionLabelLayoutCore(reader.ReadInt32());
			properties.SetQuartileMethodCore(reader.ReadInt32());
			properties.SetGeoContentCore(ReadUnicodeString());
			ReadHistogramBinning(properties.Binning);
			ReadChartExIdxCollection(properties.Subtotals);
		}
		/// <summary>
		/// Int32 and double fields interleave: bin size, overflow and underflow values are doubles,
		/// and the type, count and interval fields are Int32.
		/// </summary>
		void ReadHistogramBinning(HistogramBinning binning) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, binning);
			binning.SetBinningTypeCore(reader.ReadInt32());
			binning.SetBinSizeCore(reader.ReadDouble());
			binning.SetBinCountCore(reader.ReadInt32());
			binning.SetIntervalClosedCore(reader.ReadInt32());
			binning.SetOverflowTypeCore(reader.ReadInt32());
			binning.SetOverflowCore(reader.ReadDouble());
			binning.SetUnderflowTypeCore(reader.ReadInt32());
			binning.SetUnderflowCore(reader.ReadDouble());
		}
		void ReadDataExCollection(ChartDataExCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				ChartDataEx item = ReadDataEx(collection.Parent);
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// The id comes right after the history id, before the dimension collection.
		/// </summary>
		ChartDataEx ReadDataEx(IChartEx parent) {
			int historyId = reader.ReadInt32();
			ChartDataEx item = new ChartDataEx(parent);
			RegisterHistoryTarget(historyId, item);
			item.SetIdCore(reader.ReadInt32());
			ReadDataExDimensionCollection(item.Dimensions);
			return item;
		}
		void ReadDataExDimensionCollection(ChartExDataDimensionCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				ChartExDataDimensionBase item = ReadDataExDimension(collection.Parent);
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// The history id precedes the numeric flag. For example, true builds a
		/// ChartExNumericDimension and false a ChartExStringDimension. Both branches register and
		/// then read an Int32 dimension type, and the data reference, name reference and levels
		/// that follow are shared by both.
		/// </summary>
		ChartExDataDimensionBase ReadDataExDimension(IChartEx parent) {
			int historyId = reader.ReadInt32();
			bool isNumeric = reader.ReadBoolean();
			ChartExDataDimensionBase item;
			if (isNumeric) {
				ChartExNumericDimension numericItem = new ChartExNumericDimension(parent);
				RegisterHistoryTarget(historyId, numericItem);
				numericItem.SetDimensionTypeCore(reader.ReadInt32());
				item = numericItem;
			}
			else {
				ChartExStringDimension stringItem = new ChartExStringDimension(parent);
				RegisterHistoryTarget(historyId, stringItem);
				stringItem.SetDimensionTypeCore(reader.ReadInt32());
				item = stringItem;
			}
			item.SetDataReferenceCore(ReadChartExDataReference(parent));
			item.SetNameReferenceCore(ReadChartExDataReference(parent));
			ReadChartExDataLevelCollection(item.DataLevels);
			return item;
		}
		/// <summary>
		/// Reads no history id. When the flag is false only that bool is consumed and null is
		/// returned. Otherwise C# evaluates arguments left to right, so the formula string is read
		/// before the Int32 direction, matching stream order.
		/// </summary>
		ChartExDataReference ReadChartExDataReference(IChartEx parent) {
			bool hasReference = reader.ReadBoolean();
			if (!hasReference)
				return null;
			return new ChartExDataReference(((IChartBase)parent).DocumentModel, ReadUnicodeString(), (ChartViewSeriesDirection)reader.ReadInt32());
		}
		void ReadChartExDataLevelCollection(ChartExDataLevelCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				ChartExDataLevel item = ReadDataExLevel(collection.Parent);
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// The point count, name and format code come before the value collection.
		/// </summary>
		ChartExDataLevel ReadDataExLevel(IChartEx parent) {
			int historyId = reader.ReadInt32();
			ChartExDataLevel item = new ChartExDataLevel(parent);
			RegisterHistoryTarget(historyId, item);
			item.SetPointCountCore(reader.ReadInt32());
			item.SetNameCore(ReadUnicodeString());
			item.SetFormatCodeCore(ReadUnicodeString());
			ReadDataExValueCollection(item.Values);
			return item;
		}
		void ReadDataExValueCollection(ChartExDataValueCollection collection) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				ChartExDataValue item = ReadDataExValue();
				collection.AddInternal(item);
			}
		}
		/// <summary>
		/// Reads no history id. The index comes first, then the flag choosing the payload. For
		/// example, index 2, true, 3.5 gives a numeric value at index 2, while false would read a
		/// string instead of the double.
		/// </summary>
		ChartExDataValue ReadDataExValue() {
			int index = reader.ReadInt32();
			bool isNumeric = reader.ReadBoolean();
			if (isNumeric)
				return new ChartExDataValue(index, reader.ReadDouble());
			return new ChartExDataValue(index, ReadUnicodeString());
		}
		/// <summary>
		/// The id is a string, followed by the auto-update flag.
		/// </summary>
		void ReadExternalData(ChartExternalDataEx externalData) {
			int historyId = reader.ReadInt32();
			RegisterHistoryTarget(historyId, externalData);
			externalData.SetIdCore(ReadUnicodeString());
			externalData.SetAutoUpdateCore(reader.ReadBoolean());
		}
		#endregion
	}
	#endregion
}
