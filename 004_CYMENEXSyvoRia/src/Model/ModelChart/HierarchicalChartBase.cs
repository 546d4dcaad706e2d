/*
 * Base class for building a hierarchical model chart from the first series of a spreadsheet chart.
 * Create asks the subclass for the model chart, then builds arguments, values and colors from the
 * series data. It wraps them in a data source made by the subclass and registered with the
 * spreadsheet chart, and only after that maps data members, label formatting and appearance.
 * Border, palette and label colors come from the chart's style entries, falling back to the color
 * style or to black when an entry gives no explicit color. In black-and-white mode they are all
 * converted to grayscale.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model.ModelChart {
	public abstract class HierarchicalChartBase<T> where T : HierarchicalChart {
		/// <summary>
		/// Point size for data labels when the text properties are automatic or give no size.
		/// </summary>
		protected const float defaultDataLabelsFontSize = 9.0f;
		protected HierarchicalChartBase(ChartEx spreadsheetChart) {
			Guard.ArgumentNotNull(spreadsheetChart, "spreadsheetChart");
			this.SpreadsheetChart = spreadsheetChart;
		}
		protected ChartEx SpreadsheetChart { get; }
		public ChartBase Create() {
			T modelChart = CreateModelChart();
			// Only the first series is used. A chart with no series, or whose first series has no
			// data, is returned bare, with no data source, labels or appearance set.
			if (SpreadsheetChart.Series.Count == 0)
				return modelChart;
			SeriesEx series = SpreadsheetChart.Series[0];
			ChartDataReference values = SetupDataSource(modelChart, series);
			if (values == null)
				return modelChart;
			SetupDataMembers(modelChart);
			SetupLabels(modelChart, series, values);
			// Appearance runs after the data source is set, because the palette size is taken from
			// the data source's item count.
			SetupAppearance(modelChart, series);
			return modelChart;
		}
		private void SetupLabels(T chart, SeriesEx serie, ChartDataReference values) {
			chart.LabelFormatter = CreateDataLabelFormatter(serie, values);
		}
		private ChartDataReference SetupDataSource(ChartBase chart, SeriesEx serie) {
			ChartDataEx data = ChartDataExCreator.GetDataEx(serie);
			if (data == null)
				return null;
			ChartDataReference arguments = ChartDataExCreator.CreateSeriesArguments(data, serie.Layout);
			ChartDataReference values = ChartDataExCreator.CreateSeriesValues(data);
			IDataReference colors = ChartExColorReferenceCreator.GetColorReference(serie);
			IChartDataSource dataSource = CreateDataSource(arguments, values, colors);
			SpreadsheetChart.RegisterChartDataSource(dataSource);
			chart.DataSource = dataSource;
			return values;
		}
		protected abstract IChartDataSource CreateDataSource(IDataReference arguments, IDataReference values, IDataReference colors);
		protected abstract T CreateModelChart();
		protected abstract void SetupDataMembers(T chart);
		protected virtual void SetupAppearance(T chart, SeriesEx series) {
			chart.ItemAppearance = new HierarchicalItemAppearance() { LabelAppearance = new LabelAppearance() };
			Palette palette = new Palette(chart);
			ChartExStyleEntry styleEntry = SpreadsheetChart.Style.DataPoint.Point;
			ShapeProperties actualShapeProperties = ChartExAppearanceCalculator.GetActualShapeProperties(styleEntry, series.ShapeProperties).Item1;
			chart.ItemAppearance.BorderVisible = actualShapeProperties.Outline.Fill.FillType != DrawingFillType.None;
			chart.ItemAppearance.BorderColor = PrepareBorderColor(actualShapeProperties.Outline.Fill, styleEntry.LineColor, styleEntry.LineColorStyleRef);
			PopulatePalette(palette, actualShapeProperties.Fill, styleEntry.FillColor, styleEntry.FillColorStyleRef, GetSourceItemCount(chart));
			SetupDataLabelsAppearance(chart, series, GetDataLabelsBackColor(actualShapeProperties));
			// Black-and-white mode runs after all colors are computed and converts the border, the
			// label text and every palette entry to grayscale.
			if (SpreadsheetChart.BlackAndWhiteMode) {
				chart.ItemAppearance.BorderColor = ChartAppearanceConverter.ConvertToGrayScale(chart.ItemAppearance.BorderColor);
				chart.ItemAppearance.LabelAppearance.TextColor = ChartAppearanceConverter.ConvertToGrayScale(chart.ItemAppearance.LabelAppearance.TextColor);
				ChartAppearanceConverter.ConvertPalette(palette);
			}
			chart.Palette = palette;
		}
		/// <summary>
		/// Data labels are treated as sitting on white when items have a solid fill and on a
		/// transparent background otherwise; subclasses may override this.
		/// </summary>
		protected virtual ColorARGB GetDataLabelsBackColor(ShapeProperties shapeProperties) {
			return shapeProperties.Fill.FillType == DrawingFillType.Solid ? new ColorARGB(255, 255, 255, 255) : ColorARGB.Transparent;
		}
		private void SetupDataLabelsAppearance(T chart, SeriesEx series, ColorARGB backgroundColor) {
			chart.ItemAppearance.LabelAppearance.Visible = DataLabelsHelper.IsDataLabelsVisible(series.DataLabels);
			SetupDataLabelsFont(chart.ItemAppearance.LabelAppearance, series.DataLabels, defaultDataLabelsFontSize);
			ChartExStyleEntry styleEntry = SpreadsheetChart.Style.DataLabel;
			TextProperties textProperties = ModelChartExBuilder.GetActualTextProperties(styleEntry, series.DataLabels.TextProperties);
			DrawingTextParagraphCollection paragraphs = textProperties.Paragraphs;
			// The label fill comes from the first paragraph's default character properties, or is
			// automatic when there are no paragraphs.
			IDrawingFill labelFill = paragraphs.Count > 0 ? paragraphs.First.ParagraphProperties.DefaultCharacterProperties.Fill : DrawingFill.Automatic;
			ColorARGB textColor = PrepareTextColor(labelFill, styleEntry.FontColor, styleEntry.FontColorStyleRef, backgroundColor);
			chart.ItemAppearance.LabelAppearance.TextColor = textColor;
			chart.ItemAppearance.LabelAppearance.TextGlowColor = GetTextGlowColor(textColor);
		}
		ColorARGB GetTextGlowColor(ColorARGB textColor) {
			return ColorARGB.Transparent;
		}
		/// <summary>
		/// The fill visits a text color builder seeded with the resolved style color and the
		/// background color, and the builder's result becomes the label color.
		/// </summary>
		protected ColorARGB PrepareTextColor(IDrawingFill fill, DrawingColor styleColor, ChartExColorStyleReference styleColorRef, ColorARGB backgroundColor) {
			styleColor = GetActualStyleColor(styleColor, styleColorRef);
			ChartAppearanceTextColorBuilder builder = new ChartAppearanceTextColorBuilder(styleColor, backgroundColor);
			fill.Visit(builder);
			return builder.ResultColorARGB;
		}
		protected void SetupDataLabelsFont(LabelAppearance labelAppearance, DataLabelsEx dataLables, float defaultFontSize) {
			labelAppearance.Font = new FontModel();
			// The theme's minor Latin font is the fallback typeface for labels.
			string bodyFontName = dataLables.DocumentModel.OfficeTheme.FontScheme.MinorFont.Latin.Typeface;
			ChartExStyleEntry styleEntry = SpreadsheetChart.Style.DataLabel;
			TextProperties textProperties = ModelChartExBuilder.GetActualTextProperties(styleEntry, dataLables.TextProperties);
			SetupDataLabelsFontCore(labelAppearance, textProperties.Paragraphs, textProperties.IsDefault, bodyFontName, defaultFontSize);
		}
		void SetupDataLabelsFontCore(LabelAppearance labelAppearance, DrawingTextParagraphCollection paragraphs, bool isAuto, string bodyFontName, float defaultFontSize) {
			// Automatic text properties, or no paragraphs at all, give a plain label in the body
			// font at the default size; otherwise the first paragraph's defaults are used.
			if (isAuto || paragraphs.Count == 0) {
				labelAppearance.Font.Bold = false;
				labelAppearance.Font.Italic = false;
				labelAppearance.Font.Name = bodyFontName;
				labelAppearance.Font.Size = defaultFontSize;
			} else {
				DrawingTextCharacterProperties properties = paragraphs[0].ParagraphProperties.DefaultCharacterProperties;
				// Bold and italic apply only when the option flag is set and the value is true.
				labelAppearance.Font.Bold = properties.Options.HasBold && properties.Bold;
				labelAppearance.Font.Italic = properties.Options.HasItalic && properties.Italic;
				labelAppearance.Font.Name = !string.IsNullOrEmpty(properties.Latin.Typeface) ? properties.Latin.Typeface : bodyFontName;
				// FontSize is stored in hundredths of a point, so 1100 becomes 11.
				labelAppearance.Font.Size = properties.Options.HasFontSize ? (float)(properties.FontSize / 100.0) : defaultFontSize;
			}
		}
		protected ColorARGB PrepareBorderColor(IDrawingFill fill, DrawingColor styleColor, ChartExColorStyleReference styleColorRef) {
			bool styleColorIsAuto = IsAutoStyleColor(styleColor, styleColorRef);
			// An automatic style color is replaced by a fixed color built from a constant ARGB
			// value, and the builder is told the color is automatic; otherwise the style color is
			// resolved as it is for text.
			styleColor = styleColorIsAuto ? DrawingColor.Create(SpreadsheetChart.DocumentModel, Color.FromArgb(0x20000000)) : GetActualStyleColor(styleColor, styleColorRef);
			ChartAppearanceBorderColorBuilder builder = new ChartAppearanceBorderColorBuilder(styleColor, styleColorIsAuto);
			fill.Visit(builder);
			return builder.ResultColorARGB;
		}
		bool IsAutoStyleColor(DrawingColor styleColor, ChartExColorStyleReference styleColorRef) {
			return styleColor.IsEmpty && styleColorRef.Auto;
		}
		/// <summary>
		/// An explicit style color wins and a default reference gives black. Otherwise the color
		/// style picks a color by index and count, which start at 0 and the series count. When the
		/// first series has a FormatIdx, they become that index and the item count derived from
		/// format indexes.
		/// </summary>
		DrawingColor GetActualStyleColor(DrawingColor styleColor, ChartExColorStyleReference styleColorRef) {
			if (!styleColor.IsEmpty)
				return styleColor;
			if (styleColorRef.IsDefault)
				return DrawingColor.Create(SpreadsheetChart.DocumentModel, Color.Black);
			int index = 0;
			int count = SpreadsheetChart.Series.Count;
			SeriesEx rootSeries = SpreadsheetChart.Series[0];
			if (rootSeries.HasFormatIdx) {
				index = rootSeries.FormatIdx;
				count = ChartExCreator.GetItemCountByFormatIdx(SpreadsheetChart);
			}
			return SpreadsheetChart.Style.ColorStyle.GetColor(styleColorRef, index, count);
		}
		int GetSourceItemCount(T chart) {
			// A data source that is not a collection counts as zero items, which leaves an
			// automatic palette empty.
			System.Collections.ICollection collection = chart.DataSource as System.Collections.ICollection;
			return collection != null ? collection.Count : 0;
		}
		void PopulatePalette(Palette palette, IDrawingFill fill, DrawingColor styleColor, ChartExColorStyleReference styleColorRef, int itemsCount) {
			// An automatic style color gives one palette entry per item, colored by its position:
			// with 5 items, the entries use GetColor with indexes 0 to 4 of 5. Otherwise the
			// palette holds a single entry with the resolved color at index 0.
			if (styleColor.IsEmpty && styleColorRef.Auto) {
				for (int i = 0; i < itemsCount; i++) {
					DrawingColor actualStyleColor = SpreadsheetChart.Style.ColorStyle.GetColor(styleColorRef, i, itemsCount);
					palette.Entries.Add(CreatePaletteEntry(fill, actualStyleColor));
				}
			} else {
				DrawingColor actualStyleColor = GetActualStyleColor(styleColor, styleColorRef, 0, itemsCount);
				palette.Entries.Add(CreatePaletteEntry(fill, actualStyleColor));
			}
		}
		PaletteEntry CreatePaletteEntry(IDrawingFill fill, DrawingColor actualStyleColor) {
			// The item fill visits a builder seeded with a new fill style and the style color, and
			// the resulting ARGB color becomes the entry.
			ChartAppearanceFillBuilder builder = new ChartAppearanceFillBuilder(new FillStyle(), actualStyleColor);
			fill.Visit(builder);
			return new PaletteEntry(builder.ResultColorARGB);
		}
		/// <summary>
		/// Unlike the two-argument overload, this one takes the index and count from its caller
		/// instead of from the first series.
		/// </summary>
		DrawingColor GetActualStyleColor(DrawingColor styleColor, ChartExColorStyleReference styleColorRef, int itemIndex, int itemsCount) {
			if (styleColor.IsEmpty)
				return styleColorRef.IsDefault ? DrawingColor.Create(SpreadsheetChart.DocumentModel, Color.Black) : SpreadsheetChart.Style.ColorStyle.GetColor(styleColorRef, itemIndex, itemsCount);
			else
				return styleColor;
		}
		protected IDataLabelFormatter CreateDataLabelFormatter(SeriesEx serie, ChartDataReference values) {
			// Hidden labels get an EmptyDataLabelFormatter; visible labels get the subclass's
			// formatter.
			bool dataLabelsVisible = DataLabelsHelper.IsDataLabelsVisible(serie.DataLabels);
			if (dataLabelsVisible)
				return CreateNotEmptyDataLabelFormatter(serie, values);
			else
				return new EmptyDataLabelFormatter();
		}
		protected abstract IDataLabelFormatter CreateNotEmptyDataLabelFormatter(SeriesEx serie, ChartDataReference values);
	}
}
