/*
 * Derives display values for one chart element from its style entry combined with its own shape
 * and text properties: fill colour and style, border, line thickness and dash, and text colour.
 * The merged shape and text properties are computed on first use and then cached, so later getters
 * reuse them. Colours resolve from an explicit style colour, then from a style reference looked up
 * through the chart's colour style, and finally fall back to black. ItemIndex and ItemCount are
 * read at each colour lookup, so set them before calling any colour getter.
 */
namespace CYMENEX.SyvoRia.Model.ModelChart {
	using System;
	using global::System.Diagnostics;

	using global::System.Collections.Generic;

	using sd = global::System.Drawing;

	using CYMENEX.Charts.Model.ChartEx;
	using CYMENEX.Office;
	using CYMENEX.Office.Drawing;
	using CYMENEX.Office.Drawing.Visitor;

	internal class AppearanceCalculator {
		private ShapeProperties actualShapeProperties;
		private TextProperties actualTextProperties;

		public AppearanceCalculator(ChartEx chart, ChartExStyleEntry styleEntry, ShapeProperties shapeProperties)
			: this(chart, styleEntry, shapeProperties, null) {
		}

		/// <summary>
		/// Position of this element among ItemCount siblings; it is passed to the colour style when
		/// a style colour reference is resolved.
		/// </summary>
		public int ItemIndex { get; set; } = 0;

		public int ItemCount { get; set; } = 1;

		public AppearanceCalculator(ChartEx chart, ChartExStyleEntry styleEntry, ShapeProperties shapeProperties, TextProperties textProperties) {
			this.Chart = chart;
			this.StyleEntry = styleEntry;
			this.ShapeProperties = shapeProperties;
			this.TextProperties = textProperties;
		}

		public ChartEx Chart { get; }
		public ChartExStyleEntry StyleEntry { get; }
		public ShapeProperties ShapeProperties { get; }
		public TextProperties TextProperties { get; }

		private ShapeProperties ActualShapeProperties {
			get {
				if (actualShapeProperties == null) {
					// Only the first item of the returned tuple is kept.
					var result = ChartExAppearanceCalculator.GetActualShapeProperties(StyleEntry, ShapeProperties);
					actualShapeProperties = result.Item1;
				}
				return actualShapeProperties;
			}
		}

		private TextProperties ActualTextProperties {
			get {
				if (actualTextProperties == null) {
					// The text properties come from merging this element's own text properties
					// with the style entry's actual style.
					var styleInfo = StyleEntry.GetActualStyle();
					var mergedStyleCalculator = new ChartExMergedActualStyleCalculator(styleInfo);
					actualTextProperties = mergedStyleCalculator.GetMergedTextProperties(TextProperties);
				}
				return actualTextProperties;
			}
		}

		/// <summary>
		/// Visits the resolved fill with a builder seeded with the style colour and returns the
		/// colour the builder produced.
		/// </summary>
		public global::CYMENEX.Charts.Model.ColorARGB GetFillColor() {
			DrawingColor styleDrawingColor = GetActualStyleColor(StyleEntry.FillColor, StyleEntry.FillColorStyleRef);
			var fillStyle = new global::CYMENEX.Charts.Model.FillStyle();
			var fillBuilder = new ChartAppearanceFillBuilder(fillStyle, styleDrawingColor);
			ActualShapeProperties.Fill.Visit(fillBuilder);
			return fillBuilder.ResultColorARGB;
		}

		/// <summary>
		/// Does the same visit as GetFillColor, but returns the FillStyle the builder filled in
		/// rather than its colour.
		/// </summary>
		public global::CYMENEX.Charts.Model.FillStyle GetFillStyle() {
			DrawingColor styleDrawingColor = GetActualStyleColor(StyleEntry.FillColor, StyleEntry.FillColorStyleRef);
			var fillStyle = new global::CYMENEX.Charts.Model.FillStyle();
			var fillBuilder = new ChartAppearanceFillBuilder(fillStyle, styleDrawingColor);
			ActualShapeProperties.Fill.Visit(fillBuilder);
			return fillStyle;
		}

		public global::CYMENEX.Charts.Model.Border GetBorder() {
			var border = new global::CYMENEX.Charts.Model.Border();
			border.Color = GetLineColor();
			border.Thickness = GetLineThickness(ActualShapeProperties.Outline.Width);
			return border;
		}

		public global::CYMENEX.Charts.Model.ColorARGB GetLineColor() {
			DrawingColor styleDrawingColor = GetActualStyleColor(StyleEntry.LineColor, StyleEntry.LineColorStyleRef);

			var fillBuilder = new ChartAppearanceColorBuilder(styleDrawingColor, false);
			ActualShapeProperties.Outline.Fill.Visit(fillBuilder);
			return fillBuilder.ResultColorARGB;
		}

		public bool GetBorderVisible() {
			var outline = ActualShapeProperties.Outline;
			// The border counts as visible only when the outline is not default and its fill is
			// not NoFill.
			return (!outline.IsDefault && outline.Fill.FillType != DrawingFillType.NoFill);
		}

		public int GetLineThickness() {
			return GetLineThickness(ActualShapeProperties.Outline.Width);
		}

		/// <summary>
		/// Resolution order: use the explicit style colour if it is not empty; otherwise use the
		/// style reference, if it is not default, resolved with ItemIndex and ItemCount; otherwise
		/// use black.
		/// </summary>
		private DrawingColor GetActualStyleColor(DrawingColor styleColor, ChartExColorStyleReference styleColorRef) {
			if (styleColor.IsEmpty) {
				if (!styleColorRef.IsDefault)
					return Chart.Style.ColorStyle.GetColor(styleColorRef, ItemIndex, ItemCount);
				return DrawingColor.Create(Chart.DocumentModel, System.Drawing.Color.Black);
			}
			return styleColor;
		}

		private int GetLineThickness(int outlineModelUnits) {
			var unitConverter = Chart.DocumentModel.UnitConverter;
			// Converts the outline width to screen pixels, truncating toward zero and clamping to
			// at least 1. For example, 0.6 px truncates to 0 and becomes 1, so a zero-width
			// outline still reports one pixel.
			return Math.Max(1, (int)(unitConverter.ModelUnitsToPixelsF(outlineModelUnits, unitConverter.ScreenDpi)));
		}

		public global::CYMENEX.Charts.Model.ColorARGB GetTextColor() {
			var paragraphs = ActualTextProperties.Paragraphs;
			// With no paragraphs the text colour is opaque black; otherwise only the first
			// paragraph's default character fill is consulted.
			if (paragraphs.Count > 0) {
				var fill = paragraphs.First.ParagraphProperties.DefaultCharacterProperties.Fill;

				DrawingColor appColor = GetActualStyleColor(StyleEntry.FontColor, StyleEntry.FontColorStyleRef);

				var fillBuilder = new ChartAppearanceTextColorBuilder(appColor);
				fill.Visit(fillBuilder);
				return fillBuilder.ResultColorARGB;
			}
			return new global::CYMENEX.Charts.Model.ColorARGB(255, 0, 0, 0);
		}

		public global::CYMENEX.Charts.Model.LineStyle GetLineStyle() {
			var lineStyle = new global::CYMENEX.Charts.Model.LineStyle() {
				Thickness = GetLineThickness(ActualShapeProperties.Outline.Width),
				DashStyle = ChartUtils.GetDashStyle(ActualShapeProperties.Outline.Dashing)
			};
			return lineStyle;
		}
	}
}
