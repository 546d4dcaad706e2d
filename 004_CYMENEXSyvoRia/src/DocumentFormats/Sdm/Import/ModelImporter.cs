/*
 * Rebuilds chart parts of a document model from a binary stream by reading fields in a fixed order
 * and passing each value to the matching Core or Initial setter on an object that already exists
 * or was just created. Most objects begin with an Int32 that is passed, together with the object,
 * to RegisterHistoryTarget. Readers call each other from the outside in: a view collection reads
 * views, each view reads its series, and each series reads its base data, text, shape properties
 * and data references. Polymorphic parts such as chart text, axes, views and series carry a type
 * code that a switch uses to pick the concrete class. Every method advances the one shared reader,
 * so the order of reads is the format itself: moving, adding or dropping any single read shifts
 * every field after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	public partial class ModelImporter : IHistoryReader {
		HistoryItemFactory historyFactory;
		Dictionary<int, Action> objectReaders;
		readonly DocumentModel model;
		/// <summary>
		/// Shared stream cursor for every Read method here. Each method consumes exactly the bytes
		/// of its object and leaves the cursor at the start of the next field its caller expects.
		/// </summary>
		BinaryReader reader;
		/// <summary>
		/// Layout: header/footer options, then for page margins and then page setup a history Int32
		/// followed by an index Int32 passed to SetIndexInitial, and a final Boolean passed to
		/// SetIsDefinedCore.
		/// </summary>
		void ReadPrintSettings(PrintSettings printSettings) {
			ReadHeaderFooterOptions(printSettings.HeaderFooter);
			RegisterHistoryTarget(reader.ReadInt32(), printSettings.PageMargins);
			printSettings.PageMargins.SetIndexInitial(reader.ReadInt32());
			RegisterHistoryTarget(reader.ReadInt32(), printSettings.PageSetup);
			printSettings.PageSetup.SetIndexInitial(reader.ReadInt32());
			printSettings.SetIsDefinedCore(reader.ReadBoolean());
		}
		void ReadPlotArea(PlotArea plotArea) {
			ReadLayoutOptions(plotArea.Layout);
			ReadShapeProperties(plotArea.ShapeProperties);
		}
		/// <summary>
		/// Reads a history Int32, then four pairs of a Double value and a LayoutMode byte in left,
		/// top, width, height order, then one LayoutTarget byte. That is 4 + 4 × (8 + 1) + 1 = 41
		/// bytes per layout block. Many readers below embed this block, so changing its size shifts
		/// all of them.
		/// </summary>
		void ReadLayoutOptions(LayoutOptions options) {
			RegisterHistoryTarget(reader.ReadInt32(), options);
			options.SetLeftCore(new ManualLayoutPosition(reader.ReadDouble(), (LayoutMode)reader.ReadByte()));
			options.SetTopCore(new ManualLayoutPosition(reader.ReadDouble(), (LayoutMode)reader.ReadByte()));
			options.SetWidthCore(new ManualLayoutPosition(reader.ReadDouble(), (LayoutMode)reader.ReadByte()));
			options.SetHeightCore(new ManualLayoutPosition(reader.ReadDouble(), (LayoutMode)reader.ReadByte()));
			options.SetTargetCore((LayoutTarget)reader.ReadByte());
		}
		/// <summary>
		/// Picture options and shape properties come before the thickness Int32, so thickness is
		/// the last field of the block.
		/// </summary>
		void ReadSurfaceOptions(SurfaceOptions options) {
			RegisterHistoryTarget(reader.ReadInt32(), options);
			ReadPictureOptions(options.PictureOptions);
			ReadShapeProperties(options.ShapeProperties);
			options.SetThicknessCore(reader.ReadInt32());
		}
		void ReadView3DOptions(View3DOptions options) {
			RegisterHistoryTarget(reader.ReadInt32(), options);
			options.SetIndexInitial(reader.ReadInt32());
		}
		void ReadPictureOptions(PictureOptions options) {
			RegisterHistoryTarget(reader.ReadInt32(), options);
			options.SetIndexInitial(reader.ReadInt32());
			options.SetPictureStackUnitCore(reader.ReadDouble());
		}
		/// <summary>
		/// The overlay flag precedes the text, and the text is read with the title's parent as
		/// owner. Layout, shape and text properties follow in that order.
		/// </summary>
		void ReadTitleOptions(TitleOptions options) {
			RegisterHistoryTarget(reader.ReadInt32(), options);
			options.SetOverlayCore(reader.ReadBoolean());
			// Assigned through the Text property, whereas the other fields here go through Core
			// setters.
			options.Text = ReadChartText(options.Parent);
			ReadLayoutOptions(options.Layout);
			ReadShapeProperties(options.ShapeProperties);
			ReadTextProperties(options.TextProperties);
		}
		/// <summary>
		/// Unlike most readers, the type byte comes before the history Int32. Both are always
		/// consumed, and some cases then read more. An unlisted type returns null after only those
		/// 5 bytes have been read, and nothing is registered under its history index.
		/// </summary>
		IChartText ReadChartText(IChartBase parent) {
			ChartTextType textType = (ChartTextType)reader.ReadByte();
			int historyIndex = reader.ReadInt32();
			switch(textType) {
				case ChartTextType.None:
					RegisterHistoryTarget(historyIndex, ChartText.Empty);
					return ChartText.Empty;
				// Auto text reads one extra subtype byte. Only Title creates a new object bound to
				// parent. Axis and every other subtype return shared instances, so one instance
				// can be registered under several history indexes.
				case ChartTextType.Auto: {
						var autoTextType = (ChartAutoTextType)reader.ReadByte();
						if(autoTextType == ChartAutoTextType.Title) {
							ChartTitleAutoText title = new ChartTitleAutoText(parent);
							RegisterHistoryTarget(historyIndex, title);
							return title;
						} else if(autoTextType == ChartAutoTextType.Axis) {
							RegisterHistoryTarget(historyIndex, AxisTitleAutoText.Instance);
							return AxisTitleAutoText.Instance;
						} else {
							RegisterHistoryTarget(historyIndex, ChartText.Auto);
							return ChartText.Auto;
						}
					}
				// The string is read after registration, so the stream order is history index,
				// then the string.
				case ChartTextType.Value: {
						ChartTextValue textValue = new ChartTextValue(parent);
						RegisterHistoryTarget(historyIndex, textValue);
						textValue.SetPlainTextCore(ReadUnicodeString());
						return textValue;
					}
				// The formula data is followed by a direction Int32 that is passed to
				// SetFormulaDirectionCore.
				case ChartTextType.Ref: {
						ChartTextRef textRef = new ChartTextRef(parent);
						RegisterHistoryTarget(historyIndex, textRef);
						ReadFormulaData(textRef.FormulaData);
						textRef.SetFormulaDirectionCore(reader.ReadInt32());
						return textRef;
					}
				case ChartTextType.Rich: {
						ChartRichText richText = new ChartRichText(parent);
						RegisterHistoryTarget(historyIndex, richText);
						ReadTextProperties(richText.TextProperties);
						return richText;
					}
				default:
					return null;
			}
		}
		/// <summary>
		/// Order: history Int32, visible and overlay Booleans, position byte, layout, shape and
		/// text properties, then the entry list.
		/// </summary>
		void ReadLegend(Legend legend) {
			RegisterHistoryTarget(reader.ReadInt32(), legend);
			legend.SetVisibleCore(reader.ReadBoolean());
			legend.SetOverlayCore(reader.ReadBoolean());
			legend.SetPositionCore((LegendPosition)reader.ReadByte());
			ReadLayoutOptions(legend.Layout);
			ReadShapeProperties(legend.ShapeProperties);
			ReadTextProperties(legend.TextProperties);
			ReadLegendEntries(legend.Entries);
		}
		void ReadLegendEntries(LegendEntryCollection collection) {
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			// Clearing first makes the stream's entries replace any the collection already held
			// instead of being added to them.
			collection.ClearCore();
			// Count-prefixed list. A count of zero leaves the collection empty, and a negative
			// count reads no entries.
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				LegendEntry entry = ReadLegendEntry(collection.Parent);
				collection.AddInternal(entry);
			}
		}
		/// <summary>
		/// Each entry holds a history Int32, an index Int32 set through the Index property, a
		/// delete flag, and its text properties.
		/// </summary>
		LegendEntry ReadLegendEntry(IChart parent) {
			LegendEntry entry = new LegendEntry(parent);
			RegisterHistoryTarget(reader.ReadInt32(), entry);
			entry.Index = reader.ReadInt32();
			entry.SetDeleteCore(reader.ReadBoolean());
			ReadTextProperties(entry.TextProperties);
			return entry;
		}
		/// <summary>
		/// Same prefix as the view options: history Int32, then an index Int32, then shape and text
		/// properties.
		/// </summary>
		void ReadDataTableOptions(DataTableOptions options) {
			RegisterHistoryTarget(reader.ReadInt32(), options);
			options.SetIndexInitial(reader.ReadInt32());
			ReadShapeProperties(options.ShapeProperties);
			ReadTextProperties(options.TextProperties);
		}
		/// <summary>
		/// Reads the axes in two passes, because an axis may cross an axis that is stored after it.
		/// For example, with two axes where the first stores 1 and the second stores 0, group[1]
		/// does not exist while the first axis is being read. The second pass therefore links axis
		/// 0 to axis 1 and axis 1 to axis 0.
		/// </summary>
		void ReadAxisGroup(AxisGroup group, IChart parent) {
			RegisterHistoryTarget(reader.ReadInt32(), group);
			// Emptied before and after each group so that cross indexes from another group cannot
			// mix with this one.
			axisCrossTable.Clear();
			group.ClearCore();
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				// Each axis is preceded by its type code byte, which ReadAxis maps to a concrete
				// class.
				byte typeCode = reader.ReadByte();
				group.AddInternal(ReadAxis(typeCode, parent));
			}
			for(int i = 0; i < count; i++) {
				AxisBase axis = group[i];
				int crossedIndex = axisCrossTable[axis];
				// A negative stored index means the axis crosses no other axis in this group. Any
				// other value is a position in this group.
				if(crossedIndex >= 0)
					axis.CrossesAxis = group[crossedIndex];
			}
			axisCrossTable.Clear();
		}
		/// <summary>
		/// Codes: 0 category, 1 value, 2 date, 3 series. Category and series axes share the layout
		/// of tick label skip followed by tick mark skip. Value and date axes share major and minor
		/// unit Doubles, and only the value axis adds display unit options. Any other code returns
		/// null without reading further.
		/// </summary>
		AxisBase ReadAxis(byte typeCode, IChart parent) {
			switch(typeCode) {
				case 0: {
						CategoryAxis categoryAxis = new CategoryAxis(parent);
						ReadAxisBase(categoryAxis);
						categoryAxis.SetTickLabelSkipCore(reader.ReadInt32());
						categoryAxis.SetTickMarkSkipCore(reader.ReadInt32());
						return categoryAxis;
					}
				case 1: {
						ValueAxis valueAxis = new ValueAxis(parent);
						ReadAxisBase(valueAxis);
						valueAxis.SetMajorUnitCore(reader.ReadDouble());
						valueAxis.SetMinorUnitCore(reader.ReadDouble());
						ReadDisplayUnitOptions(valueAxis.DisplayUnit);
						return valueAxis;
					}
				case 2: {
						DateAxis dateAxis = new DateAxis(parent);
						ReadAxisBase(dateAxis);
						dateAxis.SetMajorUnitCore(reader.ReadDouble());
						dateAxis.SetMinorUnitCore(reader.ReadDouble());
						return dateAxis;
					}
				case 3: {
						SeriesAxis seriesAxis = new SeriesAxis(parent);
						ReadAxisBase(seriesAxis);
						seriesAxis.SetTickLabelSkipCore(reader.ReadInt32());
						seriesAxis.SetTickMarkSkipCore(reader.ReadInt32());
						return seriesAxis;
					}
				default:
					return null;
			}
		}
		/// <summary>
		/// Common prefix read by every axis type before its type-specific fields.
		/// </summary>
		void ReadAxisBase(AxisBase axis) {
			RegisterHistoryTarget(reader.ReadInt32(), axis);
			axis.SetIndexInitial(reader.ReadInt32());
			// Only the crossing position is recorded here, because the axis it points to may not
			// have been read yet. ReadAxisGroup applies it after all axes exist.
			axisCrossTable.Add(axis, reader.ReadInt32());
			axis.SetCrossesValueCore(reader.ReadDouble());
			axis.SetPositionCore((AxisPosition)reader.ReadByte());
			ReadShapeProperties(axis.ShapeProperties);
			ReadTextProperties(axis.TextProperties);
			// Major and then minor gridlines are each read as a plain shape-properties block.
			ReadShapeProperties(axis.MajorGridlines);
			ReadShapeProperties(axis.MinorGridlines);
			ReadTitleOptions(axis.Title);
			// Scaling has no helper of its own. Its history Int32 and index Int32 are read inline
			// between the title and the number format.
			RegisterHistoryTarget(reader.ReadInt32(), axis.Scaling);
			axis.Scaling.SetIndexInitial(reader.ReadInt32());
			ReadNumberFormatOptions(axis.NumberFormat);
		}
		/// <summary>
		/// The number format arrives as an index Int32 followed by a source-linked flag.
		/// </summary>
		void ReadNumberFormatOptions(NumberFormatOptions options) {
			RegisterHistoryTarget(reader.ReadInt32(), options);
			options.SetNumberFormatIndexCore(reader.ReadInt32());
			options.SetSourceLinkedCore(reader.ReadBoolean());
		}
		void ReadDisplayUnitOptions(DisplayUnitOptions options) {
			RegisterHistoryTarget(reader.ReadInt32(), options);
			options.SetIndexInitial(reader.ReadInt32());
			ReadLayoutOptions(options.Layout);
			ReadShapeProperties(options.ShapeProperties);
			ReadTextProperties(options.TextProperties);
			// Here the display-unit text is the last field, after layout, shape and text
			// properties. In title options the text comes right after the overlay flag instead.
			options.SetTextCore(ReadChartText(options.Parent));
		}
		/// <summary>
		/// The parent is captured before the collection is cleared and is handed to each view as
		/// its owner.
		/// </summary>
		void ReadChartViews(ChartViewCollection collection) {
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			IChart parent = collection.Parent;
			collection.ClearCore();
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				IChartView view = ReadChartView(parent);
				collection.AddInternal(view);
			}
		}
		/// <summary>
		/// All three header fields are read before the view is built, because the type byte decides
		/// which class to create. Registration happens only after the view exists and its axes are
		/// set, not first as in most readers.
		/// </summary>
		IChartView ReadChartView(IChart parent) {
			int historyIndex = reader.ReadInt32();
			ChartViewType viewType = (ChartViewType)reader.ReadByte();
			bool onPrimaryAxes = reader.ReadBoolean();
			IChartView view = ReadChartViewCore(parent, viewType);
			// The flag picks between the parent's primary and secondary axis groups.
			view.Axes = onPrimaryAxes ? parent.PrimaryAxes : parent.SecondaryAxes;
			RegisterHistoryTarget(historyIndex, view);
			// Series come last, after the view-specific fields from ReadChartViewCore.
			ReadChartSeries(view);
			return view;
		}
		/// <summary>
		/// Maps the view type byte to a reader for that view's own fields. Each of these readers
		/// starts with an index Int32 for SetIndexInitial. Unlisted types return null without
		/// reading anything more.
		/// </summary>
		IChartView ReadChartViewCore(IChart parent, ChartViewType viewType) {
			switch(viewType) {
				case ChartViewType.Area:
					return ReadAreaChartView(parent);
				case ChartViewType.Area3D:
					return ReadArea3DChartView(parent);
				case ChartViewType.Bar:
					return ReadBarChartView(parent);
				case ChartViewType.Bar3D:
					return ReadBar3DChartView(parent);
				case ChartViewType.Bubble:
					return ReadBubbleChartView(parent);
				case ChartViewType.Doughnut:
					return ReadDoughnutChartView(parent);
				case ChartViewType.Line:
					return ReadLineChartView(parent);
				case ChartViewType.Line3D:
					return ReadLine3DChartView(parent);
				case ChartViewType.OfPie:
					return ReadOfPieChartView(parent);
				case ChartViewType.Pie:
					return ReadPieChartView(parent);
				case ChartViewType.Pie3D:
					return ReadPie3DChartView(parent);
				case ChartViewType.Radar:
					return ReadRadarChartView(parent);
				case ChartViewType.Scatter:
					return ReadScatterChartView(parent);
				case ChartViewType.Stock:
					return ReadStockChartView(parent);
				case ChartViewType.Surface:
					return ReadSurfaceChartView(parent);
				case ChartViewType.Surface3D:
					return ReadSurface3DChartView(parent);
			}
			return null;
		}
		/// <summary>
		/// Surface views, both flat and 3D, are the only ones here that read no data labels. They
		/// carry band formats after the index instead.
		/// </summary>
		IChartView ReadSurface3DChartView(IChart parent) {
			Surface3DChartView view = new Surface3DChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadBandFormats(view.BandFormats);
			return view;
		}
		IChartView ReadSurfaceChartView(IChart parent) {
			SurfaceChartView view = new SurfaceChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadBandFormats(view.BandFormats);
			return view;
		}
		/// <summary>
		/// The stock view shares the line view's tail: drop lines, high-low lines, then up-down
		/// bars.
		/// </summary>
		IChartView ReadStockChartView(IChart parent) {
			StockChartView view = new StockChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			ReadShapeProperties(view.DropLinesProperties);
			ReadShapeProperties(view.HiLowLinesProperties);
			ReadUpDownBars(view.UpDownBars);
			return view;
		}
		IChartView ReadScatterChartView(IChart parent) {
			ScatterChartView view = new ScatterChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			view.SetScatterStyleCore((ScatterChartStyle)reader.ReadByte());
			return view;
		}
		IChartView ReadRadarChartView(IChart parent) {
			RadarChartView view = new RadarChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			view.SetRadarStyleCore((RadarChartStyle)reader.ReadByte());
			return view;
		}
		IChartView ReadPie3DChartView(IChart parent) {
			Pie3DChartView view = new Pie3DChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			return view;
		}
		IChartView ReadPieChartView(IChart parent) {
			PieChartView view = new PieChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			view.SetFirstSliceAngleCore(reader.ReadInt32());
			return view;
		}
		/// <summary>
		/// The gap width and second pie size Int32s come before the series lines. The split
		/// position Double and split type byte follow them, and the second-pie points come last.
		/// </summary>
		IChartView ReadOfPieChartView(IChart parent) {
			OfPieChartView view = new OfPieChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			view.SetGapWidthCore(reader.ReadInt32());
			view.SetSecondPieSizeCore(reader.ReadInt32());
			ReadSeriesLines(view.SeriesLines);
			view.SetSplitPosCore(reader.ReadDouble());
			view.SetSplitTypeCore((OfPieSplitType)reader.ReadByte());
			ReadSecondPiePoints(view.SecondPiePoints);
			return view;
		}
		IChartView ReadLine3DChartView(IChart parent) {
			Line3DChartView view = new Line3DChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			ReadShapeProperties(view.DropLinesProperties);
			view.SetGapDepthCore(reader.ReadInt32());
			return view;
		}
		IChartView ReadLineChartView(IChart parent) {
			LineChartView view = new LineChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			ReadShapeProperties(view.DropLinesProperties);
			ReadShapeProperties(view.HiLowLinesProperties);
			ReadUpDownBars(view.UpDownBars);
			return view;
		}
		IChartView ReadDoughnutChartView(IChart parent) {
			DoughnutChartView view = new DoughnutChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			view.SetFirstSliceAngleCore(reader.ReadInt32());
			view.SetHoleSizeCore(reader.ReadInt32());
			return view;
		}
		IChartView ReadBubbleChartView(IChart parent) {
			BubbleChartView view = new BubbleChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			view.SetBubbleScaleCore(reader.ReadInt32());
			return view;
		}
		/// <summary>
		/// The 3D bar view reads a gap depth and a bar shape byte in place of the 2D view's overlap
		/// and series lines.
		/// </summary>
		IChartView ReadBar3DChartView(IChart parent) {
			Bar3DChartView view = new Bar3DChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			view.SetGapWidthCore(reader.ReadInt32());
			view.SetGapDepthCore(reader.ReadInt32());
			view.SetShapeCore((BarShape)reader.ReadByte());
			return view;
		}
		IChartView ReadBarChartView(IChart parent) {
			BarChartView view = new BarChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			view.SetGapWidthCore(reader.ReadInt32());
			view.SetOverlapCore(reader.ReadInt32());
			ReadSeriesLines(view.SeriesLines);
			return view;
		}
		IChartView ReadArea3DChartView(IChart parent) {
			Area3DChartView view = new Area3DChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			ReadShapeProperties(view.DropLinesProperties);
			view.SetGapDepthCore(reader.ReadInt32());
			return view;
		}
		IChartView ReadAreaChartView(IChart parent) {
			AreaChartView view = new AreaChartView(parent);
			view.SetIndexInitial(reader.ReadInt32());
			ReadDataLabels(view.DataLabels);
			ReadShapeProperties(view.DropLinesProperties);
			return view;
		}
		/// <summary>
		/// Count-prefixed list in which each series is preceded by a type byte. The collection is
		/// registered and cleared before the series are added.
		/// </summary>
		void ReadChartSeries(IChartView view) {
			SeriesCollection collection = view.Series;
			RegisterHistoryTarget(reader.ReadInt32(), collection);
			collection.ClearCore();
			int count = reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				ChartSeriesType seriesType = (ChartSeriesType)reader.ReadByte();
				ISeries series = ReadSeries(view, seriesType);
				collection.AddInternal(series);
			}
		}
		/// <summary>
		/// The series type byte picks the series class. Unlisted types return null, and that null
		/// is then added to the collection.
		/// </summary>
		ISeries ReadSeries(IChartView view, ChartSeriesType seriesType) {
			switch(seriesType) {
				case ChartSeriesType.Area:
					return ReadAreaSeries(view);
				case ChartSeriesType.Bar:
					return ReadBarSeries(view);
				case ChartSeriesType.Bubble:
					return ReadBubbleSeries(view);
				case ChartSeriesType.Line:
					return ReadLineSeries(view);
				case ChartSeriesType.Pie:
					return ReadPieSeries(view);
				case ChartSeriesType.Radar:
					return ReadRadarSeries(view);
				case ChartSeriesType.Scatter:
					return ReadScatterSeries(view);
				case ChartSeriesType.Surface:
					return ReadSurfaceSeries(view);
				default:
					return null;
			}
		}
		/// <summary>
		/// A surface series has no fields beyond the common prefix. It is the only series type that
		/// does not end with a data-labels range.
		/// </summary>
		ISeries ReadSurfaceSeries(IChartView view) {
			SurfaceSeries series = new SurfaceSeries(view);
			ReadSeriesBase(series);
			return series;
		}
		/// <summary>
		/// The scatter and line series share one layout: labels, points, error bars, trend lines,
		/// marker, smooth flag, then the labels range.
		/// </summary>
		ISeries ReadScatterSeries(IChartView view) {
			ScatterSeries series = new ScatterSeries(view);
			ReadSeriesBase(series);
			ReadDataLabels(series.DataLabels);
			ReadDataPoints(series.DataPoints);
			ReadErrorBars(series.ErrorBars);
			ReadTrendLines(series.Trendlines);
			ReadMarker(series.Marker);
			series.SetSmoothCore(reader.ReadBoolean());
			series.SetDataLabelsRangeCore(ReadChartDataReference());
			return series;
		}
		ISeries ReadRadarSeries(IChartView view) {
			RadarSeries series = new RadarSeries(view);
			ReadSeriesBase(series);
			ReadDataLabels(series.DataLabels);
			ReadDataPoints(series.DataPoints);
			ReadMarker(series.Marker);
			series.SetDataLabelsRangeCore(ReadChartDataReference());
			return series;
		}
		ISeries ReadPieSeries(IChartView view) {
			PieSeries series = new PieSeries(view);
			ReadSeriesBase(series);
			ReadDataLabels(series.DataLabels);
			ReadDataPoints(series.DataPoints);
			series.SetExplosionCore(reader.ReadInt32());
			series.SetDataLabelsRangeCore(ReadChartDataReference());
			return series;
		}
		ISeries ReadLineSeries(IChartView view) {
			LineSeries series = new LineSeries(view);
			ReadSeriesBase(series);
			ReadDataLabels(series.DataLabels);
			ReadDataPoints(series.DataPoints);
			ReadErrorBars(series.ErrorBars);
			ReadTrendLines(series.Trendlines);
			ReadMarker(series.Marker);
			series.SetSmoothCore(reader.ReadBoolean());
			series.SetDataLabelsRangeCore(ReadChartDataReference());
			return series;
		}
		/// <summary>
		/// The bubble size reference is read between the trend lines and the invert and 3D flags.
		/// The invert fill format follows those flags.
		/// </summary>
		ISeries ReadBubbleSeries(IChartView view) {
			BubbleSeries series = new BubbleSeries(view);
			ReadSeriesBase(series);
			ReadDataLabels(series.DataLabels);
			ReadDataPoints(series.DataPoints);
			ReadErrorBars(series.ErrorBars);
			ReadTrendLines(series.Trendlines);
			series.SetBubbleSizeCore(ReadChartDataReference());
			series.SetInvertIfNegativeCore(reader.ReadBoolean());
			series.SetBubble3DCore(reader.ReadBoolean());
			ReadShapeProperties(series.InvertSolidFillFormat);
			series.SetDataLabelsRangeCore(ReadChartDataReference());
			return series;
		}
		/// <summary>
		/// Picture options come right after the trend lines. Then come the invert flag, the shape
		/// byte and the invert fill format.
		/// </summary>
		ISeries ReadBarSeries(IChartView view) {
			BarSeries series = new BarSeries(view);
			ReadSeriesBase(series);
			ReadDataLabels(series.DataLabels);
			ReadDataPoints(series.DataPoints);
			ReadErrorBars(series.ErrorBars);
			ReadTrendLines(series.Trendlines);
			ReadPictureOptions(series.PictureOptions);
			series.SetInvertIfNegativeCore(reader.ReadBoolean());
			series.SetShapeCore((BarShape)reader.ReadByte());
			ReadShapeProperties(series.InvertSolidFillFormat);
			series.SetDataLabelsRangeCore(ReadChartDataReference());
			return series;
		}
		ISeries ReadAreaSeries(IChartView view) {
			AreaSeries series = new AreaSeries(view);
			ReadSeriesBase(series);
			ReadDataLabels(series.DataLabels);
			ReadDataPoints(series.DataPoints);
			ReadErrorBars(series.ErrorBars);
			ReadTrendLines(series.Trendlines);
			ReadPictureOptions(series.PictureOptions);
			series.SetDataLabelsRangeCore(ReadChartDataReference());
			return series;
		}
		/// <summary>
		/// Common prefix of every series type: history Int32, index Int32, order Int32, text, shape
		/// properties, then the arguments reference and the values reference.
		/// </summary>
		void ReadSeriesBase(SeriesBase series) {
			RegisterHistoryTarget(reader.ReadInt32(), series);
			series.SetIndexCore(reader.ReadInt32());
			series.SetOrderCore(reader.ReadInt32());
			// The series text is read with series.Parent as owner, so the text belongs to the
			// series' parent rather than to the series itself.
			series.SetTextCore(ReadChartText(series.Parent));
			ReadShapeProperties(series.ShapeProperties);
			series.SetArgumentsCore(ReadChartDataReference());
			series.SetValuesCore(ReadChartDataReference());
		}
	}
}
