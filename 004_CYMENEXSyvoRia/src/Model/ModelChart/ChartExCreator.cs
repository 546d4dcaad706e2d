/*
 * Turns a ChartEx spreadsheet chart into a chart model. The static CreateChart picks a creator
 * subclass from the chart layout, and Create builds a CartesianChart and fills its series. For
 * each source series, PopulateSeries sets CurrentSeries, asks the subclass for a model series, and
 * then runs SetupSeries, which wires data references, data members, transparency, labels and
 * appearance in a fixed order. Series style colors that are left empty are resolved from the
 * chart's color style. The palette index is either a running seriesIndex, which SetupAppearance
 * advances on each call, or the series' FormatIdx. GetActualShapeProperties records whether the
 * style fill equals the outline color, and PrepareOutline reads that flag later to decide whether
 * to darken borders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Charts.Model;
using CYMENEX.Data.Internal;
using CYMENEX.Office.Drawing;
using ChartModelFillMode = CYMENEX.Charts.Model.FillMode;
using DrawingOutline = CYMENEX.Office.Drawing.Outline;
namespace CYMENEX.SyvoRia.Model.ModelChart {
	/// <summary>
	/// Base for per-layout creators; subclasses supply CreateModelSerie and may override the setup
	/// steps, while this class resolves style colors, fills, borders, shadows and labels.
	/// </summary>
	public abstract class ChartExCreator {
		/// <summary>
		/// Counts SetupAppearance calls and serves as the palette index for series without
		/// FormatIdx; it is never reset, so running PopulateSeries again on the same instance keeps
		/// counting.
		/// </summary>
		int seriesIndex;
		protected ChartExCreator(ChartEx spreadsheetChart) {
			SpreadsheetChart = spreadsheetChart;
		}
		protected ChartEx SpreadsheetChart { get; private set; }
		/// <summary>
		/// Set by PopulateSeries before any setup for that series; GetActualStyleColor and
		/// GetActualPosition read it, so they depend on it already being assigned.
		/// </summary>
		protected SeriesEx CurrentSeries { get; set; }
		/// <summary>
		/// Subclasses return true to let borders be darkened when the style fill and outline colors
		/// match.
		/// </summary>
		protected virtual bool DarkenBorderColor { get { return false; } }
		/// <summary>
		/// Holds the result of the most recent GetActualShapeProperties call, so PrepareOutline
		/// must follow the matching GetActualShapeProperties call to see the right value.
		/// </summary>
		bool StyleFillColorEqualsOutlineColor { get; set; }
		/// <summary>
		/// Returns null for RegionMap and for any layout not listed, so callers must handle a null
		/// chart.
		/// </summary>
		public static ChartBase CreateChart(ChartEx spreadsheetChart) {
			switch (spreadsheetChart.Layout) {
				case SeriesExLayout.BoxWhisker:
					return new BoxWhiskerChartCreator(spreadsheetChart).Create();
				case SeriesExLayout.ClusteredColumn:
					return new HistogramChartCreator(spreadsheetChart).Create();
				case SeriesExLayout.Funnel:
					return new FunnelChartCreator(spreadsheetChart).Create();
				case SeriesExLayout.ParetoLine:
					return new ParetoLineChartCreator(spreadsheetChart).Create();
				case SeriesExLayout.RegionMap:
					return null;
				case SeriesExLayout.Sunburst:
					return new SunburstChartCreator(spreadsheetChart).Create();
				case SeriesExLayout.TreeMap:
					return new TreemapChartCreator(spreadsheetChart).Create();
				case SeriesExLayout.Waterfall:
					return new WaterfallChartCreator(spreadsheetChart).Create();
				default:
					return null;
			}
		}
		/// <summary>
		/// Subclasses may override this to return a different chart type.
		/// </summary>
		public virtual ChartBase Create() {
			CartesianChart chart = new CartesianChart();
			PopulateSeries(chart.Series);
			return chart;
		}
		/// <summary>
		/// Series for which CreateModelSerie returns null are skipped; since the base
		/// CreateModelSerie always returns null, the base class alone yields a chart with no
		/// series.
		/// </summary>
		protected virtual void PopulateSeries(SeriesCollection series) {
			foreach (SeriesEx serieEx in GetSourceSeries()) {
				CurrentSeries = serieEx;
				SeriesModel modelSerie = CreateModelSerie(serieEx);
				if (modelSerie != null) {
					SetupSeries(modelSerie, serieEx);
					series.Add(modelSerie);
				}
			}
		}
		/// <summary>
		/// Labels are set before appearance because SetupAppearance only builds label appearance
		/// when modelSeries.Label is already non-null.
		/// </summary>
		protected virtual void SetupSeries(SeriesModel modelSeries, SeriesEx series) {
			modelSeries.DisplayName = series.GetSeriesText();
			ChartDataReference arguments = CreateSeriesArguments(series);
			ChartDataReference values = CreateSeriesValues(series);
			SetupSeriesDataMembers(modelSeries, series, arguments, values);
			SetupSeriesTransparency(modelSeries, series);
			SetupSeriesDataLabels(modelSeries, series, arguments, values);
			SetupAppearance(modelSeries, series);
		}
		/// <summary>
		/// A null reference from ChartDataExCreator is passed on unchanged, and
		/// SetupSeriesDataMembers then leaves the series without a data source.
		/// </summary>
		protected internal virtual ChartDataReference CreateSeriesArguments(SeriesEx series) {
			ChartDataReference arguments = ChartDataExCreator.CreateSeriesArguments(series);
			if (arguments == null)
				return null;
			SetupArgumentsDataReference(arguments, series);
			return arguments;
		}
		protected internal virtual ChartDataReference CreateSeriesValues(SeriesEx series) {
			return ChartDataExCreator.CreateSeriesValues(series);
		}
		protected virtual void SetupAppearance(SeriesModel modelSeries, SeriesEx series) {
			if (modelSeries.Appearance == null)
				modelSeries.Appearance = new SeriesAppearance();
			var entryStyle = SpreadsheetChart.Style.DataPoint.Point;
			var shapeProperties = GetActualShapeProperties(entryStyle, series.ShapeProperties);
			// The callback copies the fill builder's resulting color into Appearance.Color, which
			// GetBackgroundColor reads below for label text contrast.
			modelSeries.Appearance.FillStyle = PrepareFill(shapeProperties.Fill, entryStyle.FillColor, entryStyle.FillColorStyleRef, (ColorARGB color) => { modelSeries.Appearance.Color = color; });
			// This runs after GetActualShapeProperties for the same series, so the darken flag
			// used inside PrepareOutline matches this series.
			modelSeries.Appearance.Border = PrepareOutline(shapeProperties.Outline, entryStyle.LineColor, entryStyle.LineColorStyleRef);
			if (modelSeries.Label != null)
				modelSeries.Appearance.LabelAppearance = PrepareLabelAppearance(series.DataLabels, GetBackgroundColor(modelSeries.Appearance));
			modelSeries.Appearance.Shadow = PrepareShadow(shapeProperties.EffectStyle.ContainerEffect);
			// Black-and-white conversion runs after fill, border, labels and shadow are set, so it
			// works on the finished appearance.
			if (SpreadsheetChart.BlackAndWhiteMode)
				ChartAppearanceConverter.ConvertSeriesAppearance(modelSeries.Appearance);
			// The increment comes last, so the first series resolves its style color with index 0.
			seriesIndex++;
		}
		/// <summary>
		/// A gradient fill yields opaque white as the background for text-color decisions; a null
		/// appearance yields transparent.
		/// </summary>
		protected ColorARGB GetBackgroundColor(SeriesAppearance appearance) {
			if (appearance == null)
				return ColorARGB.Transparent;
			if (appearance.FillStyle != null && appearance.FillStyle.FillMode == ChartModelFillMode.Gradient)
				return new ColorARGB(255, 255, 255, 255);
			return appearance.Color;
		}
		protected Shadow PrepareShadow(ContainerEffect container) {
			OuterShadowEffect shadowEffect = GetOuterShadowEffect(container);
			if (shadowEffect == null)
				return null;
			Shadow shadow = new Shadow();
			shadow.Color = shadowEffect.Color.FinalColor.ToChartModelColor();
			// The distance is divided by 12700 and truncated; e.g. 38100 gives 3, while 20000
			// gives 1.
			shadow.Size = (int)(shadowEffect.Info.OffsetShadow.Distance / 12700L);
			return shadow;
		}
		/// <summary>
		/// Only the first OuterShadowEffect is used, and only when ApplyEffectList is set;
		/// otherwise the series gets no shadow.
		/// </summary>
		OuterShadowEffect GetOuterShadowEffect(ContainerEffect container) {
			if (container.ApplyEffectList) {
				foreach (IDrawingEffect effect in container.Effects) {
					OuterShadowEffect shadowEffect = effect as OuterShadowEffect;
					if (shadowEffect != null)
						return shadowEffect;
				}
			}
			return null;
		}
		/// <summary>
		/// Besides returning the merged properties, this stores the calculator's second result in
		/// StyleFillColorEqualsOutlineColor as a side effect.
		/// </summary>
		protected ShapeProperties GetActualShapeProperties(ChartExStyleEntry styleEntry, ShapeProperties modelProperties) {
			Tuple<ShapeProperties, bool> result = ChartExAppearanceCalculator.GetActualShapeProperties(styleEntry, modelProperties);
			StyleFillColorEqualsOutlineColor = result.Item2;
			return result.Item1;
		}
		protected TextProperties GetActualTextProperties(ChartExStyleEntry styleEntry, TextProperties modelProperties) {
			ChartExActualStyleInfo actualStyle = styleEntry.GetActualStyle();
			ChartExMergedActualStyleCalculator calculator = new ChartExMergedActualStyleCalculator(actualStyle);
			return calculator.GetMergedTextProperties(modelProperties);
		}
		/// <summary>
		/// The style color is resolved first. The builder then fills fillStyle while visiting the
		/// drawing fill, and the callback receives the builder's single resulting color.
		/// </summary>
		protected FillStyle PrepareFill(IDrawingFill fill, DrawingColor styleColor, ChartExColorStyleReference styleColorRef, Action<ColorARGB> setFillColor) {
			styleColor = GetActualStyleColor(styleColor, styleColorRef);
			FillStyle fillStyle = new FillStyle();
			ChartAppearanceFillBuilder builder = new ChartAppearanceFillBuilder(fillStyle, styleColor);
			fill.Visit(builder);
			setFillColor(builder.ResultColorARGB);
			return fillStyle;
		}
		/// <summary>
		/// There are three cases. An explicit color is returned as is. An empty color with a
		/// non-default reference is taken from the palette. An empty color with a default reference
		/// becomes black. E.g. with three series and no FormatIdx, the second series uses index 1
		/// of 3; a series with FormatIdx 5 uses index 5 of max(3, 6) = 6.
		/// </summary>
		DrawingColor GetActualStyleColor(DrawingColor styleColor, ChartExColorStyleReference styleColorRef) {
			if (styleColor.IsEmpty) {
				if (!styleColorRef.IsDefault) {
					int index = seriesIndex;
					int count = SpreadsheetChart.Series.Count;
					if (CurrentSeries.HasFormatIdx) {
						index = CurrentSeries.FormatIdx;
						count = GetItemCountByFormatIdx(SpreadsheetChart);
					}
					return SpreadsheetChart.Style.ColorStyle.GetColor(styleColorRef, index, count);
				}
				else
					return DrawingColor.Create(SpreadsheetChart.DocumentModel, System.Drawing.Color.Black);
			}
			else
				return styleColor;
		}
		/// <summary>
		/// The count is at least the series count and grows to cover the highest FormatIdx plus
		/// one; e.g. two series, one with FormatIdx 4, give 5.
		/// </summary>
		public static int GetItemCountByFormatIdx(ChartEx chart) {
			int result = chart.Series.Count;
			foreach (SeriesEx serie in chart.Series) {
				if (serie.HasFormatIdx)
					result = Math.Max(result, serie.FormatIdx + 1);
			}
			return result;
		}
		protected SeriesLabelAppearance PrepareLabelAppearance(DataLabelsEx dataLabels, ColorARGB backgroundColor) {
			SeriesLabelAppearance labelAppearance = new SeriesLabelAppearance();
			ChartExStyleEntry entryStyle = SpreadsheetChart.Style.DataLabel;
			// Automatic label shape properties skip the style entirely and give a transparent,
			// unfilled, borderless label.
			if (dataLabels.ShapeProperties.IsAutomatic) {
				labelAppearance.BackColor = ColorARGB.Transparent;
				labelAppearance.FillStyle = new FillStyle() { FillMode = ChartModelFillMode.None };
				labelAppearance.Border = new Border() { Color = ColorARGB.Transparent };
			}
			else {
				ShapeProperties shapeProperties = GetActualShapeProperties(entryStyle, dataLabels.ShapeProperties);
				labelAppearance.FillStyle = PrepareFill(shapeProperties.Fill, entryStyle.FillColor, entryStyle.FillColorStyleRef, (ColorARGB color) => { labelAppearance.BackColor = color; });
				labelAppearance.Border = PrepareOutline(shapeProperties.Outline, entryStyle.LineColor, entryStyle.LineColorStyleRef);
			}
			TextProperties props = GetActualTextProperties(entryStyle, dataLabels.TextProperties);
			DrawingTextParagraphCollection paragraphs = props.Paragraphs;
			// TextColor is only set when the merged text properties have at least one paragraph;
			// the first paragraph's default character fill decides it.
			if (paragraphs.Count > 0) {
				IDrawingFill textFill = paragraphs.First.ParagraphProperties.DefaultCharacterProperties.Fill;
				// The series color counts as background only for labels drawn inside the element;
				// outside labels are measured against transparent.
				ColorARGB realBackgroundColor = IsDataLabelInside(dataLabels.LabelPosition) ? backgroundColor : ColorARGB.Transparent;
				labelAppearance.TextColor = PrepareTextColor(textFill, entryStyle.FontColor, entryStyle.FontColorStyleRef, realBackgroundColor);
			}
			labelAppearance.LineVisible = false;
			return labelAppearance;
		}
		/// <summary>
		/// Default is resolved per layout first, so a Default position on a treemap counts as
		/// inside.
		/// </summary>
		bool IsDataLabelInside(DataLabelPosition position) {
			position = GetActualPosition(position);
			return position == DataLabelPosition.Center || position == DataLabelPosition.InsideBase || position == DataLabelPosition.InsideEnd;
		}
		/// <summary>
		/// Default is mapped from CurrentSeries.Layout; layouts not listed, such as RegionMap, keep
		/// Default.
		/// </summary>
		protected DataLabelPosition GetActualPosition(DataLabelPosition position) {
			if (position == DataLabelPosition.Default) {
				switch (CurrentSeries.Layout) {
					case SeriesExLayout.BoxWhisker:
					case SeriesExLayout.ParetoLine:
						return DataLabelPosition.Left;
					case SeriesExLayout.ClusteredColumn:
					case SeriesExLayout.Waterfall:
						return DataLabelPosition.OutsideEnd;
					case SeriesExLayout.Funnel:
					case SeriesExLayout.Sunburst:
						return DataLabelPosition.Center;
					case SeriesExLayout.TreeMap:
						return DataLabelPosition.InsideBase;
				}
			}
			return position;
		}
		protected Border PrepareOutline(DrawingOutline outline, DrawingColor styleColor, ChartExColorStyleReference styleColorRef) {
			Border lineBorder = new Border();
			// Darkening applies only when a subclass enables DarkenBorderColor and the last
			// shape-property lookup found the style fill equal to the outline color.
			lineBorder.Color = PrepareColor(outline.Fill, styleColor, styleColorRef, DarkenBorderColor && StyleFillColorEqualsOutlineColor);
			lineBorder.Thickness = GetLineThickness(outline.Width);
			return lineBorder;
		}
		protected LineStyle PrepareLineStyle(DrawingOutline outline) {
			LineStyle lineBorder = new LineStyle();
			lineBorder.Thickness = GetLineThickness(outline.Width);
			lineBorder.DashStyle = ChartUtils.GetDashStyle(outline.Dashing);
			return lineBorder;
		}
		protected ColorARGB PrepareColor(IDrawingFill fill, DrawingColor styleColor, ChartExColorStyleReference styleColorRef, bool darkenColor) {
			styleColor = GetActualStyleColor(styleColor, styleColorRef);
			ChartAppearanceColorBuilder builder = new ChartAppearanceColorBuilder(styleColor, darkenColor);
			fill.Visit(builder);
			return builder.ResultColorARGB;
		}
		protected ColorARGB PrepareTextColor(IDrawingFill fill, DrawingColor styleColor, ChartExColorStyleReference styleColorRef, ColorARGB backgroundColor) {
			styleColor = GetActualStyleColor(styleColor, styleColorRef);
			ChartAppearanceTextColorBuilder builder = new ChartAppearanceTextColorBuilder(styleColor, backgroundColor);
			fill.Visit(builder);
			return builder.ResultColorARGB;
		}
		/// <summary>
		/// Model units are converted to pixels at screen DPI and truncated, with a floor of 1, so a
		/// zero or sub-pixel width still draws one pixel wide.
		/// </summary>
		int GetLineThickness(int outlineModelUnits) {
			var converter = SpreadsheetChart.DocumentModel.UnitConverter;
			return Math.Max(1,(int)converter.ModelUnitsToPixelsF(outlineModelUnits, converter.ScreenDpi));
		}
		protected virtual void SetupSeriesDataMembers(SeriesModel modelSeries, SeriesEx series, ChartDataReference arguments, ChartDataReference values) {
			// If either reference is missing, the series gets no scale types, data members or data
			// source.
			if (arguments == null || values == null)
				return;
			modelSeries.ArgumentScaleType = GetArgumentScaleType(arguments, series);
			modelSeries.ValueScaleType = GetValueScaleType(values);
			IDataReference colorReference = GetColorReference(series);
			SetupSeriesDataMembersCore(modelSeries, colorReference);
			// Only one value reference is passed, matching the single "Value0" member set in
			// SetupSeriesDataMembersCore.
			ChartDataSource chartDataSource = new ChartDataSource(arguments, new IDataReference[] { values }) { ColorData = colorReference };
			// The data source is registered with the chart before the series is given it.
			SpreadsheetChart.RegisterChartDataSource(chartDataSource);
			modelSeries.DataSource = chartDataSource;
		}
		protected virtual void SetupSeriesTransparency(SeriesModel modelSeries, SeriesEx series) {
			// Only model series that implement ISupportTransparencySeries are affected; the others
			// keep their defaults.
			ISupportTransparencySeries transparentSeries = modelSeries as ISupportTransparencySeries;
			if (transparentSeries != null) {
				IDrawingFill fill = series.ShapeProperties.Fill;
				if (fill.FillType == DrawingFillType.Solid) {
					DrawingSolidFill fillSolid = fill as DrawingSolidFill;
					// Transparency is the inverse of alpha; e.g. alpha 204 gives 51, and an opaque
					// fill gives 0.
					transparentSeries.Transparency = (byte) (255 - fillSolid.Color.FinalColor.A);
				}
				else
					transparentSeries.Transparency = 0;
			}
		}
		protected virtual void SetupSeriesDataLabels(SeriesModel modelSeries, SeriesEx series, ChartDataReference arguments, ChartDataReference values) {
			if (series == null)
				return;
			// Visibility comes from the helper, but the label object is built even when the labels
			// are hidden.
			modelSeries.LabelsVisibility = DataLabelsHelper.IsDataLabelsVisible(series.DataLabels);
			SeriesLabel exLabel = new SeriesLabel(modelSeries);
			exLabel.Position = GetDataLabelsPosition(series.DataLabels);
			exLabel.TextOrientation = GetDataLabelsTextOrientation(series.DataLabels);
			exLabel.Formatter = CreateDataLabelFormatter(series, arguments, values);
			exLabel.EnableAntialiasing = SpreadsheetChart.GetActualTextAntialiasing();
			modelSeries.Label = exLabel;
		}
		protected virtual IDataLabelFormatter CreateDataLabelFormatter(SeriesEx series, ChartDataReference arguments, ChartDataReference values) {
			// Without both references no formatter is created and the label's Formatter stays
			// null.
			if (arguments == null || values == null)
				return null;
			return new SeriesExDataLabelFormatter(series, arguments, values);
		}
		protected void SetupSeriesBarWidth(BarSeries barSeries) {
			// Only the first argument axis is used, and the width changes only when FixedGapWidth
			// is set.
			AxisEx axisEx = SpreadsheetChart.Axes.Where(x => x.AxisType == AxisExType.Argument).FirstOrDefault();
			if (axisEx != null && axisEx.Scaling.FixedGapWidth)
				barSeries.BarWidth = 1.0 / (axisEx.Scaling.GapWidth + 1.0);
		}
		protected virtual IEnumerable<SeriesEx> GetSourceSeries() {
			return SpreadsheetChart.Series;
		}
		protected virtual SeriesModel CreateModelSerie(SeriesEx series) {
			return null;
		}
		protected virtual void SetupArgumentsDataReference(ChartDataReference arguments, SeriesEx serie) {
			// The base clears FakeNotAllowed on every argument reference; subclasses may override
			// this.
			arguments.FakeNotAllowed = false;
		}
		protected virtual void SetupSeriesDataMembersCore(SeriesModel modelSeries, IDataReference colorReference) {
			// The member names are set together with the data source that SetupSeriesDataMembers
			// builds; Color is mapped only when a color reference exists.
			modelSeries.DataMembers[DataMemberType.Argument] = "Argument";
			modelSeries.DataMembers[DataMemberType.Value] = "Value0";
			if (colorReference != null)
				modelSeries.DataMembers[DataMemberType.Color] = "Color";
		}
		protected IDataReference GetColorReference(SeriesEx series) {
			return ChartExColorReferenceCreator.GetColorReference(series);
		}
		protected ArgumentScaleType GetArgumentScaleType(IDataReference arguments, SeriesEx series) {
			// Numeric arguments become Numerical only for XY series. IsXYSeries here always
			// returns false, so they fall to Qualitative. Other value types throw.
			switch (arguments.ValueType) {
				case DataReferenceValueType.DateTime:
					return ArgumentScaleType.DateTime;
				case DataReferenceValueType.Number:
					if (IsXYSeries(series))
						return ArgumentScaleType.Numerical;
					return ArgumentScaleType.Qualitative;
				case DataReferenceValueType.String:
					return ArgumentScaleType.Auto;
				default:
					throw new ArgumentException("Invalid DataReferenceValueType: " + arguments.ValueType.ToString());
			}
		}
		protected ValueScaleType GetValueScaleType(IDataReference values) {
			// Only DateTime and Number are accepted, so string values throw ArgumentException.
			switch (values.ValueType) {
				case DataReferenceValueType.DateTime:
					return ValueScaleType.DateTime;
				case DataReferenceValueType.Number:
					return ValueScaleType.Numerical;
				default:
					throw new ArgumentException("Invalid DataReferenceValueType: " + values.ValueType.ToString());
			}
		}
		protected bool IsXYSeries(SeriesEx series) {
			return false;
		}
		SeriesLabelPosition GetDataLabelsPosition(DataLabelsEx seriesDataLabels) {
			// Positions without a match, including a Default left unresolved by GetActualPosition,
			// fall to Center.
			DataLabelPosition position = GetActualPosition(DataLabelsHelper.GetDataLabelsPosition(seriesDataLabels));
			switch (position) {
				case DataLabelPosition.Left:
					return SeriesLabelPosition.Left;
				case DataLabelPosition.Top:
					return SeriesLabelPosition.Top;
				case DataLabelPosition.Right:
					return SeriesLabelPosition.Right;
				case DataLabelPosition.Bottom:
					return SeriesLabelPosition.Bottom;
				case DataLabelPosition.Center:
					return SeriesLabelPosition.Center;
				case DataLabelPosition.BestFit:
					return SeriesLabelPosition.BestFit;
				case DataLabelPosition.InsideBase:
					return SeriesLabelPosition.InsideBase;
				case DataLabelPosition.InsideEnd:
					return SeriesLabelPosition.InsideEnd;
				case DataLabelPosition.OutsideEnd:
					return SeriesLabelPosition.OutsideEnd;
				default:
					return SeriesLabelPosition.Center;
			}
		}
		TextOrientation GetDataLabelsTextOrientation(DataLabelsEx seriesDataLabels) {
			DataLabelTextDirection textDirection = DataLabelsHelper.GetDataLabelTextDirection(seriesDataLabels);
			// Any direction other than the two rotations gives horizontal text.
			if (textDirection == DataLabelTextDirection.Rotated90)
				return TextOrientation.RotatedUp90;
			if (textDirection == DataLabelTextDirection.Rotated270)
				return TextOrientation.RotatedDown90;
			return TextOrientation.Horizontal;
		}
	}
}
