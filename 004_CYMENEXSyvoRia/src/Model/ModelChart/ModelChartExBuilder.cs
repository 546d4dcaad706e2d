/*
 * Converts an extended spreadsheet chart (ChartEx) into a rendering chart model. BuildModelChart
 * is the entry point. It creates the model chart through ChartExCreator, then fills in axes,
 * legend, title and appearance options from the spreadsheet chart's properties and style entries.
 * Every step after creation reads and writes the shared modelChart field, so creation must come
 * first. Fonts are resolved by falling back from run properties to the first paragraph's default
 * character properties, then to the theme's minor Latin typeface and fixed sizes. Colors come from
 * AppearanceCalculator and are converted to grayscale when the chart is in black-and-white mode.
 */
namespace CYMENEX.SyvoRia.Model.ModelChart {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CYMENEX.Charts.Native;
	using CYMENEX.Office;
	using CYMENEX.Office.Drawing;
	using CYMENEX.SyvoRia;
	using CYMENEX.SyvoRia.Model;
	/// <summary>
	/// Builds one model per call to BuildModelChart; ModelChart stays null until that call has run
	/// and then holds the last chart built.
	/// </summary>
	public class ModelChartExBuilder {
		/// <summary>
		/// Fallback sizes used when resolved text properties are default or carry no size; they
		/// share the unit of a stored FontSize divided by 100.
		/// </summary>
		const float defaultChartTitleFontSize = 14;
		const float defaultAxisTitleFontSize = 9;
		const float defaultLegendFontSize = 9;
		/// <summary>
		/// Grid spacing factors: funnel axes and bottom-positioned axes get 20, every other axis
		/// gets 30.
		/// </summary>
		const int horizontalGridSpacingFactor = 20;
		const int verticalGridSpacingFactor = 30;
		readonly ChartEx spreadsheetChart;
		/// <summary>
		/// Assigned by CreateModelChart; every later build step reads it through ModelChart.
		/// </summary>
		CYMENEX.Charts.Model.ChartBase modelChart;
		public ModelChartExBuilder(ChartEx chart) {
			this.spreadsheetChart = chart;
		}
		public CYMENEX.Charts.Model.ChartBase ModelChart { get { return modelChart; } }
		public ChartEx SpreadsheetChart { get { return spreadsheetChart; } }
		DocumentModel DocumentModel { get { return SpreadsheetChart.DocumentModel; } }
		/// <summary>
		/// Suspends history and update notifications while the model is built, so building the
		/// model does not record undo steps or raise change actions.
		/// </summary>
		public CYMENEX.Charts.Model.ChartBase BuildModelChart() {
			DocumentModel.History.DisableHistory();
			DocumentModel.BeginUpdate();
			DocumentModel.History.SuppressRaiseOperationComplete = true;
			DocumentModel.DeferredChanges.SkipChangeActions = true;
			// CreateModelChart must run first because the legend, title and appearance steps all
			// dereference ModelChart.
			try {
				CreateModelChart();
				CreateLegend();
				CreateTitle();
				// Both overloads are called; each as-cast gives null for a chart of the other
				// kind, and each overload returns at once on null.
				SetupChartAppearance(ModelChart as CYMENEX.Charts.Model.Chart);
				SetupChartAppearance(ModelChart as CYMENEX.Charts.Model.HierarchicalChart);
				return modelChart;
			}
			finally {
				DocumentModel.EndUpdate();
				DocumentModel.History.EnableHistory();
			}
		}
		/// <summary>
		/// Assigns the field before CreateAxis, because CreateAxis reads modelChart to find the
		/// cartesian chart.
		/// </summary>
		void CreateModelChart() {
			modelChart = ChartExCreator.CreateChart(SpreadsheetChart);
			CreateAxis();
			var cartesianChart = ModelChart as CYMENEX.Charts.Model.CartesianChart;
			if (cartesianChart != null)
				cartesianChart.UseRangeDependentEnqueuer = false;
			CYMENEX.Charts.Model.Chart chart = ModelChart as CYMENEX.Charts.Model.Chart;
			if (chart != null)
				chart.AutoLayout = false;
		}
		/// <summary>
		/// Leaves ModelChart.Legend unset when the spreadsheet legend is hidden; legend colors are
		/// still filled in later by the appearance steps.
		/// </summary>
		void CreateLegend() {
			LegendEx legend = spreadsheetChart.Legend;
			if (!legend.Visible)
				return;
			CYMENEX.Charts.Model.Legend modelLegend = new CYMENEX.Charts.Model.Legend();
			modelLegend.EnableAntialiasing = spreadsheetChart.GetActualTextAntialiasing();
			modelLegend.LegendPosition = GetLegendPosition(legend.Position, legend.Alignment);
			modelLegend.Orientation = GetLegendOrientation(legend.Position);
			modelLegend.Overlay = legend.Overlay;
			// A legend with no outline still gets a border object: transparent with thickness 1.
			if (legend.ShapeProperties.OutlineType != OutlineType.None) {
				AppearanceCalculator calc = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.Legend, legend.ShapeProperties);
				modelLegend.Border = calc.GetBorder();
				// Only the border color is converted here; fill and text colors are converted with
				// the rest of the appearance options.
				if (SpreadsheetChart.BlackAndWhiteMode)
					modelLegend.Border.Color = ChartAppearanceConverter.ConvertToGrayScale(modelLegend.Border.Color);
			}
			else {
				modelLegend.Border = new CYMENEX.Charts.Model.Border() {
					Color = CYMENEX.Charts.Model.ColorARGB.Transparent,
					Thickness = 1
				};
			}
			modelLegend.Font = CalculateLegendFont(legend);
			ModelChart.Legend = modelLegend;
		}
		/// <summary>
		/// Legend fonts use the Legend style entry and a default of size 9, not bold; isRichText is
		/// false, so the bold and italic flags come from the merged text properties.
		/// </summary>
		CYMENEX.Charts.Model.FontModel CalculateLegendFont(LegendEx legend) {
			string fontName = legend.DocumentModel.OfficeTheme.FontScheme.MinorFont.Latin.Typeface;
			TextProperties props = GetActualTextProperties(SpreadsheetChart.Style.Legend, legend.TextProperties);
			bool isAuto = props.IsDefault;
			return CreateTitleFontCore(props.Paragraphs, isAuto, false, false, fontName, defaultLegendFontSize);
		}
		/// <summary>
		/// Nothing is added to Titles when the title is hidden; rich-text titles also get per-run
		/// formatting, with the title text color as each run's fallback color.
		/// </summary>
		void CreateTitle() {
			if(SpreadsheetChart.Title.Visible) {
				CYMENEX.Charts.Model.ChartTitle chartTitle = new CYMENEX.Charts.Model.ChartTitle();
				chartTitle.EnableAntialiasing = spreadsheetChart.GetActualTextAntialiasing();
				chartTitle.Lines = GetLinesWithCaps(SpreadsheetChart.Title);
				chartTitle.Font = CreateTitleFont(SpreadsheetChart.Title, chartTitle, defaultChartTitleFontSize);
				if (SpreadsheetChart.Title.Text.TextType == ChartTextType.Rich)
					chartTitle.RichFormattedText = CreateTitleRichFormattedText((ChartRichText)SpreadsheetChart.Title.Text, SpreadsheetChart.Title, defaultChartTitleFontSize, GetTitleColor());
				ModelChart.Titles.Add(chartTitle);
			}
		}
		/// <summary>
		/// Only cartesian charts get axes. A funnel uses its first axis, reversed, as the argument
		/// axis and a hidden placeholder as the value axis.
		/// </summary>
		void CreateAxis() {
			CYMENEX.Charts.Model.CartesianChart chart = modelChart as CYMENEX.Charts.Model.CartesianChart;
			if (chart != null) {
				if (SpreadsheetChart.Layout == SeriesExLayout.Funnel) {
					if (SpreadsheetChart.Axes.Count == 0)
						return;
					// A funnel with no axes returns here and leaves both chart axes unset.
					CYMENEX.Charts.Model.Axis yAxis = CreateModelAxis(SpreadsheetChart.Axes[0]);
					yAxis.Reverse = true;
					chart.ArgumentAxis = yAxis;
					// Passing null yields a hidden axis without gridlines; its position,
					// tickmarks, range and appearance are then overridden below.
					CYMENEX.Charts.Model.Axis xAxis = CreateModelAxis(null);
					xAxis.Position = CYMENEX.Charts.Model.AxisPosition.Left;
					xAxis.TickmarksVisible = false;
					xAxis.Range = new CYMENEX.Charts.Model.AxisRange(xAxis);
					xAxis.Appearance = new CYMENEX.Charts.Model.AxisAppearance() {
						Interlaced = false,
					};
					chart.ValueAxis = xAxis;
				}
				else {
					// True until the first non-argument axis is taken; later non-argument axes go
					// to SecondaryValueAxes. For axes [Argument, Value, Value], axis 0 becomes
					// ArgumentAxis, axis 1 ValueAxis and axis 2 a secondary axis.
					bool isValueAxisAssigned = true;
					for (int i = 0; i < SpreadsheetChart.Axes.Count; i++) {
						AxisEx axis = SpreadsheetChart.Axes[i];
						// If several argument axes exist, each one overwrites ArgumentAxis, so the
						// last one wins.
						if (SpreadsheetChart.Axes[i].AxisType == AxisExType.Argument)
							chart.ArgumentAxis = CreateModelAxis(axis);
						else {
							if (isValueAxisAssigned) {
								isValueAxisAssigned = false;
								chart.ValueAxis = CreateModelAxis(axis);
							}
							else
								chart.SecondaryValueAxes.Add(CreateModelAxis(axis));
						}
					}
				}
			}
		}
		CYMENEX.Charts.Model.LegendPosition GetLegendPosition(SidePosition position, PositionAlign align) {
			// A right legend with minimum alignment maps to the top-right position; any other
			// right alignment maps to plain right. An unknown side also falls back to right.
			if (align == PositionAlign.Min && position == SidePosition.Right)
				return CYMENEX.Charts.Model.LegendPosition.TopRight;
			switch (position) {
				case SidePosition.Top:
					return CYMENEX.Charts.Model.LegendPosition.Top;
				case SidePosition.Bottom:
					return CYMENEX.Charts.Model.LegendPosition.Bottom;
				case SidePosition.Left:
					return CYMENEX.Charts.Model.LegendPosition.Left;
				case SidePosition.Right:
					return CYMENEX.Charts.Model.LegendPosition.Right;
			}
			return CYMENEX.Charts.Model.LegendPosition.Right;
			}
		/// <summary>
		/// Top and Bottom give a horizontal legend; every other side, including unknown values,
		/// gives a vertical one.
		/// </summary>
		CYMENEX.Charts.Model.LegendOrientation GetLegendOrientation(SidePosition position) {
			return ((position == SidePosition.Top) || (position == SidePosition.Bottom)) ? CYMENEX.Charts.Model.LegendOrientation.Horizontal : CYMENEX.Charts.Model.LegendOrientation.Vertical;
		}
		/// <summary>
		/// A null axis produces an invisible placeholder with major and minor gridlines off.
		/// </summary>
		CYMENEX.Charts.Model.Axis CreateModelAxis(AxisEx axis) {
			if (axis == null)
				return CreateMissingModelAxis();
			CYMENEX.Charts.Model.Axis modelAxis = new CYMENEX.Charts.Model.Axis();
			SetupModelAxis(axis, modelAxis);
			return modelAxis;
		}
		CYMENEX.Charts.Model.Axis CreateMissingModelAxis() {
			CYMENEX.Charts.Model.Axis modelAxis = new CYMENEX.Charts.Model.Axis();
			SetupMissingModelAxis(modelAxis);
			return modelAxis;
		}
		void SetupMissingModelAxis(CYMENEX.Charts.Model.Axis modelAxis) {
			modelAxis.Visible = false;
			modelAxis.GridLinesVisible = false;
			modelAxis.GridLinesMinorVisible = false;
		}
		/// <summary>
		/// Position is set before GridSpacingFactor because, outside funnels, the factor depends on
		/// it: a Left axis gets 30, a Bottom axis 20.
		/// </summary>
		void SetupModelAxis(AxisEx axis, CYMENEX.Charts.Model.Axis modelAxis) {
			modelAxis.Visible = !axis.Hidden;
			modelAxis.Position = GetAxisPosition(axis);
			if (axis.Parent.Layout == SeriesExLayout.Funnel)
				modelAxis.GridSpacingFactor = horizontalGridSpacingFactor;
			else
				modelAxis.GridSpacingFactor = (modelAxis.Position == CYMENEX.Charts.Model.AxisPosition.Bottom) ? horizontalGridSpacingFactor : verticalGridSpacingFactor;
			// Range setup comes before gridlines and labels; it only touches AutoGrid, GridSpacing
			// and Range.
			SetupAxisRange(axis, modelAxis);
			modelAxis.GridLinesVisible = axis.ShowMajorGridlines;
			modelAxis.GridLinesMinorVisible = axis.ShowMinorGridlines;
			// Tickmarks show unless set to None; cross placement is on if either the major or the
			// minor marks are Cross.
			modelAxis.TickmarksVisible = axis.MajorTickMarks != TickMark.None;
			modelAxis.TickmarksMinorVisible = axis.MinorTickMarks != TickMark.None;
			modelAxis.TickmarksCrossAxis = (axis.MajorTickMarks == TickMark.Cross) || (axis.MinorTickMarks == TickMark.Cross);
			// The title always gets plain text; rich text additionally supplies RichFormattedText,
			// which uses the chart title's text color as its fallback run color.
			modelAxis.Title = new CYMENEX.Charts.Model.AxisTitle(modelAxis);
			modelAxis.Title.Text = axis.Title.Text.PlainText;
			modelAxis.Title.Visible = axis.Title.Visible;
			modelAxis.Title.EnableAntialiasing = spreadsheetChart.GetActualTextAntialiasing();
			modelAxis.Title.Font = CreateAxisTitleFont(axis.Title, modelAxis.Title, defaultAxisTitleFontSize);
			if (axis.Title.Text.TextType == ChartTextType.Rich) {
				modelAxis.Title.RichFormattedText = CreateTitleRichFormattedText((ChartRichText)axis.Title.Text, axis.Title, defaultAxisTitleFontSize, GetTitleColor());
			}
			modelAxis.Label = new CYMENEX.Charts.Model.AxisLabel(modelAxis);
			modelAxis.Label.Visible = axis.ShowTickLabels;
			// The AxisEx itself is assigned as the label formatter.
			modelAxis.Label.Formatter = axis;
			modelAxis.Label.EnableAntialiasing = spreadsheetChart.GetActualTextAntialiasing();
			// Overlap behavior comes from document-wide view options, chosen by axis type.
			SetupAxisLabelOverlapping(modelAxis.Label, GetOverlappingOptions(axis));
			SetupAxisAppearance(axis, modelAxis);
		}
		/// <summary>
		/// Grid spacing precedence is a fixed major unit, then the major unit of a computed range,
		/// then automatic spacing.
		/// </summary>
		void SetupAxisRange(AxisEx axis, CYMENEX.Charts.Model.Axis modelAxis) {
			AxisRange range = GetAxisRange(axis);
			if (axis.Scaling.FixedMajorUnit) {
				modelAxis.AutoGrid = false;
				modelAxis.GridSpacing = axis.Scaling.MajorUnit;
			}
			else if (range != null) {
				modelAxis.AutoGrid = false;
				modelAxis.GridSpacing = range.MajorUnit;
			}
			else {
				modelAxis.AutoGrid = true;
				}
			// A computed range supplies the initial min and max; fixed scaling values then
			// override each end separately. For a computed range of 0 to 50 and a fixed max of 40,
			// the result is 0 to 40 with the computed minimum kept.
			CYMENEX.Charts.Model.AxisRange axisRange = null;
			if (range != null) {
				axisRange = new CYMENEX.Charts.Model.AxisRange(modelAxis) {
					MinValue = range.Min,
					MaxValue = range.Max
				};
			}
			if (axis.Scaling.FixedMin || axis.Scaling.FixedMax) {
				if (axisRange == null)
					axisRange = new CYMENEX.Charts.Model.AxisRange(modelAxis);
				if (axis.Scaling.FixedMin)
					axisRange.MinValue = axis.Scaling.Min;
				if (axis.Scaling.FixedMax)
					axisRange.MaxValue = GetAxisRangeMax(axis, axis.Scaling.Max);
			}
			// When there is neither a computed range nor any fixed end, Range keeps whatever the
			// model axis already has.
			if (axisRange != null)
				modelAxis.Range = axisRange;
		}
		/// <summary>
		/// Picks a computed range by the axis's position in the chart's axis list; null means no
		/// computed range.
		/// </summary>
		AxisRange GetAxisRange(AxisEx axis) {
			int axisIndex = SpreadsheetChart.Axes.IndexOf(axis);
			// The third axis always gets the Pareto line range, whatever its type.
			if (axisIndex == 2)
				return AxisRange.GetParetoLineRange();
			else if (axisIndex == 1 && axis.AxisType == AxisExType.Value && SpreadsheetChart.MinValue.HasValue && SpreadsheetChart.MaxValue.HasValue) {
				double min = Math.Min(0, SpreadsheetChart.MinValue.Value);
				double max = Math.Max(0, SpreadsheetChart.MaxValue.Value);
				return AxisRange.Calculate(min, max, axis.Scaling);
			}
			return null;
		}
		/// <summary>
		/// For the third axis, a fixed maximum of exactly 1 becomes 1.01; any other maximum, and
		/// every other axis, passes through unchanged.
		/// </summary>
		double GetAxisRangeMax(AxisEx axis, double max) {
			int axisIndex = SpreadsheetChart.Axes.IndexOf(axis);
			if (axisIndex == 2 && max == 1)
				return 1.01;
			return max;
		}
		/// <summary>
		/// The Pareto third-axis rule is checked before the funnel and default rules, so it takes
		/// precedence.
		/// </summary>
		CYMENEX.Charts.Model.AxisPosition GetAxisPosition(AxisEx axis) {
			if (SpreadsheetChart.Layout == SeriesExLayout.ParetoLine && SpreadsheetChart.Axes.IndexOf(axis) == 2)
				return CYMENEX.Charts.Model.AxisPosition.Right;
			// A funnel places value axes at the bottom and category axes at the left; other
			// extended charts place value axes at the left and category axes at the bottom.
			if (SpreadsheetChart.Layout == SeriesExLayout.Funnel)
				return axis.AxisType == AxisExType.Value ? CYMENEX.Charts.Model.AxisPosition.Bottom : CYMENEX.Charts.Model.AxisPosition.Left;
			return axis.AxisType == AxisExType.Value ? CYMENEX.Charts.Model.AxisPosition.Left : CYMENEX.Charts.Model.AxisPosition.Bottom;
		}
		SpreadsheetAxisLabelOverlappingOptions GetOverlappingOptions(AxisEx axis) {
			if (axis.AxisType == AxisExType.Value)
				return axis.DocumentModel.ViewOptions.Charts.ValueAxisLabels;
			else
				return axis.DocumentModel.ViewOptions.Charts.CategoryAxisLabels;
		}
		/// <summary>
		/// Each label gets its own new options object holding copies of the four view-option
		/// values.
		/// </summary>
		void SetupAxisLabelOverlapping(CYMENEX.Charts.Model.AxisLabel modelAxisLabel, SpreadsheetAxisLabelOverlappingOptions options) {
			modelAxisLabel.ResolveOverlappingOptions = new CYMENEX.Charts.Model.ModelAxisLabelResolveOverlappingOptions();
			modelAxisLabel.ResolveOverlappingOptions.AllowHide = options.AllowHide;
			modelAxisLabel.ResolveOverlappingOptions.AllowRotate = options.AllowRotate;
			modelAxisLabel.ResolveOverlappingOptions.AllowStagger = options.AllowStagger;
			modelAxisLabel.ResolveOverlappingOptions.MinIndent = options.MinIndent;
		}
		/// <summary>
		/// The black-and-white conversion runs after every color has been filled in, so it must
		/// stay last.
		/// </summary>
		void SetupAxisAppearance(AxisEx axis, CYMENEX.Charts.Model.Axis modelAxis) {
			CYMENEX.Charts.Model.AxisAppearance appearance = new CYMENEX.Charts.Model.AxisAppearance() { Interlaced = false };
			SetupAxisCore(axis, appearance);
			SetupMajorGridlines(axis, appearance);
			SetupMinorGridlines(axis, appearance);
			SetupAxisTitle(axis, appearance);
			if (SpreadsheetChart.BlackAndWhiteMode)
				ChartAppearanceConverter.ConvertAxisAppearance(appearance);
			modelAxis.Appearance = appearance;
		}
		void SetupAxisCore(AxisEx axis, CYMENEX.Charts.Model.AxisAppearance appearance) {
			// Axis lines and label text use the Category style entry for every axis, value axes
			// included.
			AppearanceCalculator calc = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.Axis.Category, axis.ShapeProperties, axis.TextProperties);
			appearance.Color = calc.GetLineColor();
			appearance.Thickness = calc.GetLineThickness();
			appearance.LabelTextColor = calc.GetTextColor();
		}
		void SetupMajorGridlines(AxisEx axis, CYMENEX.Charts.Model.AxisAppearance appearance) {
			AppearanceCalculator calc = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.GridlineMajor, axis.MajorGridlines);
			appearance.GridLinesColor = calc.GetLineColor();
			appearance.GridLinesLineStyle = calc.GetLineStyle();
		}
		void SetupMinorGridlines(AxisEx axis, CYMENEX.Charts.Model.AxisAppearance appearance) {
			AppearanceCalculator calc = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.GridlineMinor, axis.MinorGridlines);
			appearance.GridLinesMinorColor = calc.GetLineColor();
			appearance.GridLinesMinorLineStyle = calc.GetLineStyle();
		}
		void SetupAxisTitle(AxisEx axis, CYMENEX.Charts.Model.AxisAppearance axisAppearance) {
			CYMENEX.Charts.Model.AxisTitleAppearance modelTitleAppearance = new CYMENEX.Charts.Model.AxisTitleAppearance();
			AppearanceCalculator calc = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.AxisTitle, axis.Title.ShapeProperties, axis.Title.TextProperties);
			modelTitleAppearance.TextColor = calc.GetTextColor();
			axisAppearance.TitleAppearance = modelTitleAppearance;
		}
		/// <summary>
		/// Merges the style entry's actual style with the element's own text properties; the result
		/// drives both fonts and caps.
		/// </summary>
		internal static TextProperties GetActualTextProperties(ChartExStyleEntry styleEntry, TextProperties textProperties) {
			ChartExActualStyleInfo entry = styleEntry.GetActualStyle();
			ChartExMergedActualStyleCalculator calculator = new ChartExMergedActualStyleCalculator(entry);
			return calculator.GetMergedTextProperties(textProperties);
		}
		/// <summary>
		/// Only plain-text titles are checked, and only through the first paragraph's default
		/// character properties; a rich title or one with no paragraphs returns false.
		/// </summary>
		bool IsAllCaps(TitleEx chartTitle) {
			if (chartTitle.Text.TextType != ChartTextType.Rich) {
				TextProperties chartTextProperties = GetActualTextProperties(SpreadsheetChart.Style.Title, chartTitle.TextProperties);
				DrawingTextParagraphCollection paragraphs = chartTextProperties.Paragraphs;
				if (paragraphs.Count > 0) {
					DrawingTextParagraph paragraph = paragraphs[0];
					return paragraph.ParagraphProperties.DefaultCharacterProperties.Caps == DrawingTextCapsType.All;
				}
			}
			return false;
		}
		/// <summary>
		/// Uppercases with the document's culture and skips null or empty lines; all other lines
		/// are kept as they are.
		/// </summary>
		string[] GetLinesWithCaps(TitleEx chartTitle) {
			string[] lines = chartTitle.Text.Lines;
			if (IsAllCaps(chartTitle)) {
				for (int i = 0; i < lines.Length; i++) {
					if (!String.IsNullOrEmpty(lines[i]))
						lines[i] = lines[i].ToUpper(chartTitle.DocumentModel.Culture);
				}
			}
			return lines;
		}
		/// <summary>
		/// Rich text uses its own paragraphs and counts as automatic only when it has none; plain
		/// text uses the merged Title style properties and is automatic when they are default.
		/// Non-automatic plain titles default to bold; rich titles get every boolean font flag
		/// false, because their styling goes through RichFormattedText.
		/// </summary>
		CYMENEX.Charts.Model.FontModel CreateTitleFont(TitleEx chartTitle, CYMENEX.Charts.Model.TitleBase chartsModelTitle, float defaultFontSize) {
			chartsModelTitle.Font = new CYMENEX.Charts.Model.FontModel();
			string fontName = chartTitle.DocumentModel.OfficeTheme.FontScheme.MinorFont.Latin.Typeface;
			bool isRichText = chartTitle.Text.TextType == ChartTextType.Rich;
			TextProperties chartTitleActualTextProperties = GetActualTextProperties(SpreadsheetChart.Style.Title, chartTitle.TextProperties);
			DrawingTextParagraphCollection paragraphs = isRichText ? ((ChartRichText)chartTitle.Text).Paragraphs : chartTitleActualTextProperties.Paragraphs;
			bool isAuto = isRichText ? paragraphs.Count == 0 : chartTitleActualTextProperties.IsDefault;
			return CreateTitleFontCore(paragraphs, isAuto, isRichText, true, fontName, defaultFontSize);
		}
		/// <summary>
		/// Same resolution as CreateTitleFont but with the AxisTitle style entry; defaultFontBold
		/// is also true here.
		/// </summary>
		CYMENEX.Charts.Model.FontModel CreateAxisTitleFont(AxisTitleEx axisTitle, CYMENEX.Charts.Model.TitleBase axisModelTitle, float defaultFontSize) {
			axisModelTitle.Font = new CYMENEX.Charts.Model.FontModel();
			string fontName = axisTitle.DocumentModel.OfficeTheme.FontScheme.MinorFont.Latin.Typeface;
			bool isRichText = axisTitle.Text.TextType == ChartTextType.Rich;
			TextProperties chartTextProperties = GetActualTextProperties(SpreadsheetChart.Style.AxisTitle, axisTitle.TextProperties);
			DrawingTextParagraphCollection paragraphs = isRichText ? ((ChartRichText)axisTitle.Text).Paragraphs : chartTextProperties.Paragraphs;
			bool isAuto = isRichText ? paragraphs.Count == 0 : chartTextProperties.IsDefault;
			return CreateTitleFontCore(paragraphs, isAuto, isRichText, true, fontName, defaultFontSize);
			}
		/// <summary>
		/// Returns null for rich text with no paragraphs. Otherwise it maps each run of each
		/// paragraph to a RunModel, keeping the paragraph boundaries.
		/// </summary>
		IList<CYMENEX.Charts.Model.ParagraphModel> CreateTitleRichFormattedText(ChartRichText richEditText, ChartExElement chartTitle, float defaultFontSize, CYMENEX.Charts.Model.ColorARGB defaultColor) {
			if (richEditText.Paragraphs.Count == 0) {
				return null;
			}
			List<CYMENEX.Charts.Model.ParagraphModel> result = new List<CYMENEX.Charts.Model.ParagraphModel>();
			string defaultFontName = chartTitle.DocumentModel.OfficeTheme.FontScheme.MinorFont.Latin.Typeface;
			foreach (DrawingTextParagraph paragraph in richEditText.Paragraphs) {
				CYMENEX.Charts.Model.ParagraphModel modelParagraph = new CYMENEX.Charts.Model.ParagraphModel();
				foreach (IDrawingTextRun textRun in paragraph.Runs) {
					// Every run falls back to the first paragraph's default character properties,
					// not those of its own paragraph.
					modelParagraph.Runs.Add(CreateRunModel(textRun, richEditText.Paragraphs, defaultFontSize, defaultFontName, defaultColor));
				}
				result.Add(modelParagraph);
			}
			return result;
		}
		CYMENEX.Charts.Model.RunModel CreateRunModel(IDrawingTextRun run, DrawingTextParagraphCollection paragraphs, float defaultFontSize, string defaultFontName, CYMENEX.Charts.Model.ColorARGB defaultColor) {
			CYMENEX.Charts.Model.RunModel runModel = new CYMENEX.Charts.Model.RunModel();
			runModel.Text = run.Text;
			// Boolean flags are resolved per run here, with bold defaulting to false.
			runModel.Font = CreateFont(run.RunProperties, paragraphs[0].ParagraphProperties.DefaultCharacterProperties, false, false, defaultFontName, defaultFontSize);
			DrawingSolidFill solidFill = run.RunProperties.Fill as DrawingSolidFill;
			// Only a solid fill supplies a run color; any other fill, or none, uses defaultColor.
			runModel.Color = solidFill != null ? solidFill.Color.FinalColor.ToChartModelColor() : defaultColor;
			return runModel;
		}
		/// <summary>
		/// In the automatic case the font is the default name and size, not bold, whatever
		/// defaultFontBold says. Otherwise paragraphs must hold at least one entry.
		/// </summary>
		CYMENEX.Charts.Model.FontModel CreateTitleFontCore(DrawingTextParagraphCollection paragraphs, bool isAuto, bool isRichText, bool defaultFontBold, string defaultFontName, float defaultFontSize) {
			if (isAuto) {
				return new CYMENEX.Charts.Model.FontModel() { Bold = false, Italic = false, Name = defaultFontName, Size = defaultFontSize };
			}
			else {
				DrawingTextCharacterProperties defaultCharacterProperties = paragraphs[0].ParagraphProperties.DefaultCharacterProperties;
				// For rich text with runs, the first run's properties take priority and the
				// paragraph defaults act as their fallback; in every other case both levels are
				// the paragraph defaults.
				DrawingTextCharacterProperties runProperties = (isRichText && paragraphs[0].Runs.Count > 0) ? paragraphs[0].Runs[0].RunProperties : defaultCharacterProperties;
				return CreateFont(runProperties, defaultCharacterProperties, isRichText, defaultFontBold, defaultFontName, defaultFontSize);
			}
		}
		/// <summary>
		/// Name and size are always resolved. When setBoolProps is true, all six boolean flags are
		/// false no matter what the properties say.
		/// </summary>
		CYMENEX.Charts.Model.FontModel CreateFont(DrawingTextCharacterProperties characterProperties, DrawingTextCharacterProperties defaultCharacterProperties, bool setBoolProps, bool defaultFontBold, string defaultFontName, float defaultFontSize) {
			return new CYMENEX.Charts.Model.FontModel() {
				Bold = !setBoolProps && GetChartFontBold(characterProperties, defaultCharacterProperties, defaultFontBold),
				Italic = !setBoolProps && GetChartFontItalic(characterProperties, defaultCharacterProperties, false),
				Name = GetChartFontName(characterProperties, defaultCharacterProperties, defaultFontName),
				Size = GetChartFontSize(characterProperties, defaultCharacterProperties, defaultFontSize),
				Underline = !setBoolProps && GetChartFontUnderline(characterProperties, defaultCharacterProperties, false),
				Strikeout = !setBoolProps && GetChartFontStrikeout(characterProperties, defaultCharacterProperties, false),
				Subscript = !setBoolProps && GetChartFontSubscript(characterProperties, defaultCharacterProperties, false),
				Superscript = !setBoolProps && GetChartFontSuperscript(characterProperties, defaultCharacterProperties, false)
			};
		}
		/// <summary>
		/// Each Get* resolver below follows the same chain: the explicitly set run value, then the
		/// explicitly set default value, then the supplied fallback.
		/// </summary>
		bool GetChartFontBold(DrawingTextCharacterProperties characterProperties, DrawingTextCharacterProperties defaultCharacterProperties, bool defaultValue) {
			if (characterProperties.Options.HasBold)
				return characterProperties.Bold;
			else if (defaultCharacterProperties.Options.HasBold)
				return defaultCharacterProperties.Bold;
			else
				return defaultValue;
		}
		bool GetChartFontItalic(DrawingTextCharacterProperties characterProperties, DrawingTextCharacterProperties defaultCharacterProperties, bool defaultValue) {
			if (characterProperties.Options.HasItalic)
				return characterProperties.Italic;
			else if (defaultCharacterProperties.Options.HasItalic)
				return defaultCharacterProperties.Italic;
			else
				return defaultValue;
		}
		/// <summary>
		/// Unlike the flag-based resolvers, an empty or null typeface counts as unset here.
		/// </summary>
		string GetChartFontName(DrawingTextCharacterProperties characterProperties, DrawingTextCharacterProperties defaultCharacterProperties, string defaultValue) {
			if (!String.IsNullOrEmpty(characterProperties.Latin.Typeface))
				return characterProperties.Latin.Typeface;
			else if (!String.IsNullOrEmpty(defaultCharacterProperties.Latin.Typeface))
				return defaultCharacterProperties.Latin.Typeface;
			else
				return defaultValue;
		}
		/// <summary>
		/// FontSize is stored in hundredths: 1400 resolves to 14.
		/// </summary>
		float GetChartFontSize(DrawingTextCharacterProperties characterProperties, DrawingTextCharacterProperties defaultCharacterProperties, float defaultValue) {
			if (characterProperties.Options.HasFontSize)
				return (float)(characterProperties.FontSize / 100d);
			else if (defaultCharacterProperties.Options.HasFontSize)
				return (float)(defaultCharacterProperties.FontSize / 100d);
			else
				return defaultValue;
		}
		/// <summary>
		/// Any underline type other than None counts as underlined.
		/// </summary>
		bool GetChartFontUnderline(DrawingTextCharacterProperties runProperties, DrawingTextCharacterProperties defaultProperties, bool defaultValue) {
			if (runProperties.Options.HasUnderline)
				return runProperties.Underline != TextUnderlineType.None;
			else if (defaultProperties.Options.HasUnderline)
				return defaultProperties.Underline != TextUnderlineType.None;
			else
				return defaultValue;
		}
		bool GetChartFontStrikeout(DrawingTextCharacterProperties runProperties, DrawingTextCharacterProperties defaultProperties, bool defaultValue) {
			if (runProperties.Options.HasStrikethrough)
				return runProperties.Strikethrough != TextStrikeType.None;
			else if (defaultProperties.Options.HasStrikethrough)
				return defaultProperties.Strikethrough != TextStrikeType.None;
			else
				return defaultValue;
		}
		/// <summary>
		/// A negative baseline means subscript and a positive one superscript, so a baseline of 0
		/// sets neither.
		/// </summary>
		bool GetChartFontSubscript(DrawingTextCharacterProperties runProperties, DrawingTextCharacterProperties defaultProperties, bool defaultValue) {
			if (runProperties.Options.HasBaseline)
				return runProperties.Baseline < 0;
			else if (defaultProperties.Options.HasBaseline)
				return defaultProperties.Baseline < 0;
			else
				return defaultValue;
		}
		bool GetChartFontSuperscript(DrawingTextCharacterProperties runProperties, DrawingTextCharacterProperties defaultProperties, bool defaultValue) {
			if (runProperties.Options.HasBaseline)
				return runProperties.Baseline > 0;
			else if (defaultProperties.Options.HasBaseline)
				return defaultProperties.Baseline > 0;
			else
				return defaultValue;
		}
		/// <summary>
		/// Applies to Chart models only. Chart area, plot area and legend are filled in first, and
		/// any grayscale conversion runs on the finished options last.
		/// </summary>
		void SetupChartAppearance(CYMENEX.Charts.Model.Chart chart) {
			if (chart == null)
				return;
			CYMENEX.Charts.Model.ChartAppearanceOptions appearanceOptions = new CYMENEX.Charts.Model.ChartAppearanceOptions();
			SetupChartArea(appearanceOptions);
			SetupPlotArea(appearanceOptions);
			SetupLegend(appearanceOptions);
			if (SpreadsheetChart.BlackAndWhiteMode)
				ChartAppearanceConverter.ConvertChartAppearance(appearanceOptions);
			chart.Appearance = appearanceOptions;
		}
		/// <summary>
		/// Chart area colors come from the chart's own shape properties; the title text color is
		/// nested here as well.
		/// </summary>
		void SetupChartArea(CYMENEX.Charts.Model.ChartAppearanceOptions appearanceOptions) {
			CYMENEX.Charts.Model.ChartAppearance modelChartArea = new CYMENEX.Charts.Model.ChartAppearance();
			AppearanceCalculator calc = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.ChartArea, SpreadsheetChart.ShapeProperties);
			modelChartArea.BackColor = calc.GetFillColor();
			modelChartArea.FillStyle = calc.GetFillStyle();
			modelChartArea.Border = calc.GetBorder();
			SetupTitle(modelChartArea);
			appearanceOptions.ChartAppearance = modelChartArea;
		}
		/// <summary>
		/// Plot area colors come from the plot surface properties; the border color is the line
		/// color, and its visibility is computed separately.
		/// </summary>
		void SetupPlotArea(CYMENEX.Charts.Model.ChartAppearanceOptions appearanceOptions) {
			CYMENEX.Charts.Model.DiagramAppearance modelPlotArea = new CYMENEX.Charts.Model.DiagramAppearance();
			AppearanceCalculator calc = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.PlotArea, SpreadsheetChart.PlotArea.PlotSurfaceProperties);
			modelPlotArea.BackColor = calc.GetFillColor();
			modelPlotArea.FillStyle = calc.GetFillStyle();
			modelPlotArea.BorderColor = calc.GetLineColor();
			modelPlotArea.BorderVisible = calc.GetBorderVisible();
			appearanceOptions.DiagramAppearance = modelPlotArea;
		}
		void SetupLegend(CYMENEX.Charts.Model.ChartAppearanceOptions appearanceOptions) {
			appearanceOptions.LegendAppearance = CreateLegendAppearance();
		}
		/// <summary>
		/// Built whether or not the legend is visible.
		/// </summary>
		CYMENEX.Charts.Model.LegendAppearance CreateLegendAppearance() {
			CYMENEX.Charts.Model.LegendAppearance modelLegendAppearance = new CYMENEX.Charts.Model.LegendAppearance();
			AppearanceCalculator calc = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.Legend, SpreadsheetChart.Legend.ShapeProperties, SpreadsheetChart.Legend.TextProperties);
			modelLegendAppearance.BackColor = calc.GetFillColor();
			modelLegendAppearance.FillStyle = calc.GetFillStyle();
			modelLegendAppearance.Border = calc.GetBorder();
			modelLegendAppearance.TextColor = calc.GetTextColor();
			return modelLegendAppearance;
		}
		void SetupTitle(CYMENEX.Charts.Model.ChartAppearance appearanceOptions) {
			appearanceOptions.TitleAppearance = CreateChartTitleAppearance();
		}
		/// <summary>
		/// Hierarchical charts use the same chart-area style and shape properties for their plot
		/// appearance, plus the title text color.
		/// </summary>
		CYMENEX.Charts.Model.ChartAppearance CreatePlotAppearance() {
			CYMENEX.Charts.Model.ChartAppearance modelPlotAppearance = new CYMENEX.Charts.Model.ChartAppearance();
			AppearanceCalculator calc = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.ChartArea, SpreadsheetChart.ShapeProperties);
			modelPlotAppearance.BackColor = calc.GetFillColor();
			modelPlotAppearance.FillStyle = calc.GetFillStyle();
			modelPlotAppearance.Border = calc.GetBorder();
			modelPlotAppearance.TitleAppearance = CreateChartTitleAppearance();
			return modelPlotAppearance;
		}
		/// <summary>
		/// Only the text color is taken from the title style; shape properties are passed to the
		/// calculator but no fill or border is read.
		/// </summary>
		CYMENEX.Charts.Model.ChartTitleAppearance CreateChartTitleAppearance() {
			CYMENEX.Charts.Model.ChartTitleAppearance modelTitleAppearance = new CYMENEX.Charts.Model.ChartTitleAppearance();
			AppearanceCalculator calc = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.Title, SpreadsheetChart.Title.ShapeProperties, SpreadsheetChart.Title.TextProperties);
			modelTitleAppearance.TextColor = calc.GetTextColor();
			return modelTitleAppearance;
		}
		/// <summary>
		/// Builds a new title appearance on each call just to read its text color.
		/// </summary>
		CYMENEX.Charts.Model.ColorARGB GetTitleColor() => CreateChartTitleAppearance().TextColor;
		/// <summary>
		/// Applies to hierarchical models only; plot and legend appearances are set directly on the
		/// chart and converted to grayscale in black-and-white mode.
		/// </summary>
		void SetupChartAppearance(CYMENEX.Charts.Model.HierarchicalChart chart) {
			if (chart == null)
				return;
			chart.PlotAppearance = CreatePlotAppearance();
			chart.LegendAppearance = CreateLegendAppearance();
			if (SpreadsheetChart.BlackAndWhiteMode) {
				ChartAppearanceConverter.ConvertChartAppearance(chart.PlotAppearance);
				ChartAppearanceConverter.ConvertLegendAppearance(chart.LegendAppearance);
			}
		}
	}
}
