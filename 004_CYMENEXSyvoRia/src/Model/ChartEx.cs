/*
 * Fills chart style entries with default text, fill and outline settings for several extended
 * chart kinds. The abstract base overrides the element hooks of ChartExStyleBuilderBase, and each
 * hook that builds an entry calls BuildEntry for the shared style references, font and text color.
 * It then adds fills and outlines made from theme scheme colors, often shifted by luminance
 * transforms. Helper methods supply two recurring shaded colors and a standard thin outline. The
 * box-and-whisker, funnel, histogram and sunburst builders each return their own StyleId, and some
 * replace the data point or data label look; every other element is styled by the base.
 */
#region Using Directives

using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;

#endregion

namespace CYMENEX.SyvoRia.Model {
    #region ChartExDefaultStyleBuilderBase
    /// <summary>
    /// Base for the default extended-chart styles. Derived classes pick the style through StyleId
    /// and may override the virtual BuildDataPoint(ChartExStyleEntry) to restyle the series shapes.
    /// The private 3D, line, marker and wireframe builders cannot be replaced.
    /// </summary>
    public abstract class ChartExDefaultStyleBuilderBase : ChartExStyleBuilderBase {
        /// <summary>
        /// Text1 with luminance modulation 65000 and offset 35000, which are 65% and 35% in
        /// DrawingML's thousandths-of-a-percent units. A Text1 luminance of 0 becomes 0 × 0.65 +
        /// 0.35 = 0.35, a mid gray. Used for most label text and for some lines.
        /// </summary>
        protected DrawingColor CreateDefaultColor(ChartExStyleEntry styleEntry) {
            var result = CreateSchemeColor(styleEntry, SchemeColorValues.Text1);
            result.Transforms.Add(new LuminanceModulationColorTransform(65000));
            result.Transforms.Add(new LuminanceOffsetColorTransform(35000));
            return result;
        }

        /// <summary>
        /// Text1 scaled to 15% and offset by 85%, so a luminance of 0 becomes 0.85, a light gray.
        /// Used for axis and gridline outlines and for table and bar borders.
        /// </summary>
        protected DrawingColor CreateOutlineColor(ChartExStyleEntry styleEntry) {
            var result = CreateSchemeColor(styleEntry, SchemeColorValues.Text1);
            result.Transforms.Add(new LuminanceModulationColorTransform(15000));
            result.Transforms.Add(new LuminanceOffsetColorTransform(85000));
            return result;
        }

        /// <summary>
        /// Sets the part that every entry shares. Line, fill and effect references use index 0, the
        /// font reference is the minor scheme font, and the text color is the one passed in. A
        /// negative fontSize leaves the entry's font size unchanged, which is why callers with no
        /// text pass -1.
        /// </summary>
        protected void BuildEntry(ChartExStyleEntry styleEntry, DrawingColor fontColor, int fontSize) {
            styleEntry.LineReferenceIdx = 0;
            styleEntry.FillReferenceIdx = 0;
            styleEntry.EffectReferenceIdx = 0;
            styleEntry.FontReferenceIdx = XlFontSchemeStyles.Minor;
            styleEntry.FontColor = fontColor;
            // Zero passes this check and would be stored as a size of zero, so "no size" has to be
            // a negative number.
            if (0 <= fontSize)
                styleEntry.TextCharacterProperties.FontSize = fontSize;
        }

        /// <summary>
        /// Standard thin outline: a solid fill in the given color with flat caps, single compound,
        /// center stroke alignment and round joins. Callers that set only some outline properties
        /// skip this helper.
        /// </summary>
        protected void BuildOutline(ChartExStyleEntry styleEntry, DrawingColor color) {
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, color);
            // 9525 EMU is 0.75 pt, at 12700 EMU per point. The converter turns it into the
            // document's model units, so the width does not depend on the model's unit system.
            styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(9525);
            styleEntry.ShapeProperties.Outline.EndCapStyle = OutlineEndCapStyle.Flat;
            styleEntry.ShapeProperties.Outline.CompoundType = OutlineCompoundType.Single;
            styleEntry.ShapeProperties.Outline.StrokeAlignment = OutlineStrokeAlignment.Center;
            styleEntry.ShapeProperties.Outline.JoinStyle = LineJoinStyle.Round;
        }

        /// <summary>
        /// Axis titles get the gray default text at size 900, with no outline or fill.
        /// </summary>
        protected override void BuildAxisTitle(ChartExStyleEntry styleEntry) => BuildEntry(styleEntry, CreateDefaultColor(styleEntry), 900);

        /// <summary>
        /// Category axis: gray text at size 900, and a light gray 0.75 pt axis line from
        /// BuildOutline.
        /// </summary>
        protected override void BuildCategoryAxis(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateDefaultColor(styleEntry), 900);
            BuildOutline(styleEntry, CreateOutlineColor(styleEntry));
        }

        /// <summary>
        /// The only entry with size 1000 text. Its text color is plain Text1 with no transforms,
        /// and it is filled with Background1 and given the light gray outline.
        /// </summary>
        protected override void BuildChartArea(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), 1000);
            var color = CreateSchemeColor(styleEntry, SchemeColorValues.Background1);
            styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, color);
            BuildOutline(styleEntry, CreateOutlineColor(styleEntry));
            // Both override flags are set here and on the two plot area entries. No other entry in
            // this code sets them.
            styleEntry.AllowNoFillOverride = true;
            styleEntry.AllowNoLineOverride = true;
        }

        protected override void BuildDataLabel(ChartExStyleEntry styleEntry) => BuildEntry(styleEntry, CreateDefaultColor(styleEntry), 900);

        /// <summary>
        /// Callout text is based on Dark1 rather than Text1, shifted by the same 65%/35% as
        /// CreateDefaultColor. The box is filled with Light1 and outlined in Dark1 at 25%/75%.
        /// </summary>
        protected override void BuildDataLabelCallout(ChartExStyleEntry styleEntry) {
            var color = CreateSchemeColor(styleEntry, SchemeColorValues.Dark1);
            color.Transforms.Add(new LuminanceModulationColorTransform(65000));
            color.Transforms.Add(new LuminanceOffsetColorTransform(35000));
            BuildEntry(styleEntry, color, 900);
            // A new color is requested for each use, so the transforms added to the text color
            // above are not applied to this fill.
            color = CreateSchemeColor(styleEntry, SchemeColorValues.Light1);
            styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, color);
            color = CreateSchemeColor(styleEntry, SchemeColorValues.Dark1);
            color.Transforms.Add(new LuminanceModulationColorTransform(25000));
            color.Transforms.Add(new LuminanceOffsetColorTransform(75000));
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, color);
            styleEntry.TextBodyProperties.Anchor = DrawingTextAnchoringType.Middle;
            styleEntry.TextBodyProperties.AnchorCenter = true;
            styleEntry.TextBodyProperties.AutoFit = DrawingTextAutoFit.Automatic;
            // Insets in EMU: 18288 is 0.02 inch and 36576 is 0.04 inch, at 914400 EMU per inch.
            // The right inset is twice the other three.
            styleEntry.TextBodyProperties.Inset.Bottom = styleEntry.DocumentModel.UnitConverter.EmuToModelUnitsF(18288);
            styleEntry.TextBodyProperties.Inset.Right = styleEntry.DocumentModel.UnitConverter.EmuToModelUnitsF(36576);
            styleEntry.TextBodyProperties.Inset.Top = styleEntry.DocumentModel.UnitConverter.EmuToModelUnitsF(18288);
            styleEntry.TextBodyProperties.Inset.Left = styleEntry.DocumentModel.UnitConverter.EmuToModelUnitsF(18288);
            styleEntry.TextBodyProperties.HorizontalOverflow = DrawingTextHorizontalOverflowType.Overflow;
            styleEntry.TextBodyProperties.ParagraphSpacing = true;
            styleEntry.TextBodyProperties.Rotation = 0;
            styleEntry.TextBodyProperties.TextWrapping = DrawingTextWrappingType.Square;
            styleEntry.TextBodyProperties.VerticalOverflow = DrawingTextVerticalOverflowType.Overflow;
            styleEntry.TextBodyProperties.VerticalText = DrawingTextVerticalTextType.Horizontal;
        }

        /// <summary>
        /// Builds the five parts of a data point style in a fixed order. The point entry goes
        /// through the virtual overload, so subclasses can change it while the 3D, line, marker and
        /// wireframe entries stay as the base defines them.
        /// </summary>
        protected override void BuildDataPoint(IChartStyleDataPoint dataPoint) {
            BuildDataPoint(dataPoint.Point);
            BuildDataPoint3D(dataPoint.Point3D);
            BuildDataPointLine(dataPoint.Line);
            BuildDataPointMarker(dataPoint.Marker.Style);
            // Size and symbol are set on the marker object itself, after its style entry has been
            // built.
            dataPoint.Marker.Size = 5;
            dataPoint.Marker.Symbol = MarkerStyle.Circle;
            BuildDataPointWireframe(dataPoint.Wireframe);
        }

        /// <summary>
        /// Default series shape. The fill uses the Style scheme color with the fill color reference
        /// on Auto, and no outline is set. BoxAndWhisker and Sunburst override this method.
        /// </summary>
        protected virtual void BuildDataPoint(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            styleEntry.FillColorStyleRef.Auto = true;
            styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Style));
        }

        private void BuildDataPoint3D(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            styleEntry.FillColorStyleRef.Auto = true;
            styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Style));
        }

        /// <summary>
        /// Series lines: the Style color with the line color reference on Auto, 28575 EMU (2.25 pt)
        /// wide with round caps.
        /// </summary>
        private void BuildDataPointLine(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            styleEntry.LineColorStyleRef.Auto = true;
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Style));
            styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(28575);
            styleEntry.ShapeProperties.Outline.EndCapStyle = OutlineEndCapStyle.Round;
        }

        /// <summary>
        /// Marker shape: filled with the Style color (fill reference on Auto) and ringed by a 0.75
        /// pt Light1 outline.
        /// </summary>
        private void BuildDataPointMarker(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            styleEntry.FillColorStyleRef.Auto = true;
            styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Style));
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Light1));
            styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(9525);
        }

        /// <summary>
        /// Same outline as BuildDataPointLine: Style color, 2.25 pt, round caps.
        /// </summary>
        private void BuildDataPointWireframe(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            styleEntry.LineColorStyleRef.Auto = true;
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Style));
            styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(28575);
            styleEntry.ShapeProperties.Outline.EndCapStyle = OutlineEndCapStyle.Round;
        }

        /// <summary>
        /// Gray text at size 900 and a light gray 0.75 pt border. Cap, join and alignment stay
        /// unset because BuildOutline is not used.
        /// </summary>
        protected override void BuildDataTable(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateDefaultColor(styleEntry), 900);
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateOutlineColor(styleEntry));
            styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(9525);
        }

        /// <summary>
        /// Text color is plain Dark1. The fill is Dark1 darkened to 65%/35%, and the border uses
        /// CreateDefaultColor, which is based on Text1 and not Dark1.
        /// </summary>
        protected override void BuildDownBar(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Dark1), -1);
            var color = CreateSchemeColor(styleEntry, SchemeColorValues.Dark1);
            color.Transforms.Add(new LuminanceModulationColorTransform(65000));
            color.Transforms.Add(new LuminanceOffsetColorTransform(35000));
            styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, color);
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateDefaultColor(styleEntry));
            styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(9525);
        }

        /// <summary>
        /// Drop lines and error bars share the same setup: a thin outline in the 35% gray rather
        /// than the light outline gray.
        /// </summary>
        protected override void BuildDropLine(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            BuildOutline(styleEntry, CreateDefaultColor(styleEntry));
        }

        protected override void BuildErrorBar(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            BuildOutline(styleEntry, CreateDefaultColor(styleEntry));
        }

        /// <summary>
        /// Floor and wall get only the shared entry settings, with no fill or outline.
        /// </summary>
        protected override void BuildFloor(ChartExStyleEntry styleEntry) => BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);

        /// <summary>
        /// Major and minor gridlines are built the same way, with a 0.75 pt light gray line.
        /// </summary>
        protected override void BuildGridlineMajor(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            BuildOutline(styleEntry, CreateOutlineColor(styleEntry));
        }

        protected override void BuildGridlineMinor(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            BuildOutline(styleEntry, CreateOutlineColor(styleEntry));
        }

        /// <summary>
        /// Text1 at 75%/25%, so a luminance of 0 gives 0.25, darker than the 0.35 default gray.
        /// </summary>
        protected override void BuildHiLowLine(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            var color = CreateSchemeColor(styleEntry, SchemeColorValues.Text1);
            color.Transforms.Add(new LuminanceModulationColorTransform(75000));
            color.Transforms.Add(new LuminanceOffsetColorTransform(25000));
            BuildOutline(styleEntry, color);
        }

        /// <summary>
        /// Text1 at 35%/65%, so a luminance of 0 gives 0.65, between the default gray and the
        /// outline gray.
        /// </summary>
        protected override void BuildLeaderLine(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            var color = CreateSchemeColor(styleEntry, SchemeColorValues.Text1);
            color.Transforms.Add(new LuminanceModulationColorTransform(35000));
            color.Transforms.Add(new LuminanceOffsetColorTransform(65000));
            BuildOutline(styleEntry, color);
        }

        /// <summary>
        /// Legend text matches axis titles: gray, size 900.
        /// </summary>
        protected override void BuildLegend(ChartExStyleEntry styleEntry) => BuildEntry(styleEntry, CreateDefaultColor(styleEntry), 900);

        /// <summary>
        /// Plot areas get no fill or outline, only the two override flags, unlike the chart area.
        /// </summary>
        protected override void BuildPlotArea(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            styleEntry.AllowNoFillOverride = true;
            styleEntry.AllowNoLineOverride = true;
        }

        protected override void BuildPlotArea3D(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            styleEntry.AllowNoFillOverride = true;
            styleEntry.AllowNoLineOverride = true;
        }

        /// <summary>
        /// Built the same way as BuildCategoryAxis.
        /// </summary>
        protected override void BuildSeriesAxis(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateDefaultColor(styleEntry), 900);
            BuildOutline(styleEntry, CreateOutlineColor(styleEntry));
        }

        /// <summary>
        /// The only line whose color is a fixed RGB value of 217, 217, 217 rather than a theme
        /// scheme color, so it does not follow theme changes. The width is 0.75 pt with flat caps
        /// and round joins.
        /// </summary>
        protected override void BuildSeriesLine(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            var color = CYMENEX.Office.Drawing.DrawingColor.Create(styleEntry.DocumentModel, DXColor.FromArgb(217, 217, 217));
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, color);
            styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(9525);
            styleEntry.ShapeProperties.Outline.EndCapStyle = OutlineEndCapStyle.Flat;
            styleEntry.ShapeProperties.Outline.JoinStyle = LineJoinStyle.Round;
        }

        /// <summary>
        /// Title text uses the largest size in this builder, 1400, compared with 900 for other
        /// labels.
        /// </summary>
        protected override void BuildTitle(ChartExStyleEntry styleEntry) => BuildEntry(styleEntry, CreateDefaultColor(styleEntry), 1400);

        /// <summary>
        /// A 19050 EMU (1.5 pt) dashed line in the Style color with the line reference on Auto and
        /// round caps.
        /// </summary>
        protected override void BuildTrendline(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            styleEntry.LineColorStyleRef.Auto = true;
            var color = CreateSchemeColor(styleEntry, SchemeColorValues.Style);
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, color);
            styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(19050);
            styleEntry.ShapeProperties.Outline.EndCapStyle = OutlineEndCapStyle.Round;
            styleEntry.ShapeProperties.Outline.Dashing = OutlineDashing.SystemDash;
        }

        protected override void BuildTrendlineLabel(ChartExStyleEntry styleEntry) => BuildEntry(styleEntry, CreateDefaultColor(styleEntry), 900);

        /// <summary>
        /// Up bars are filled with Light1 and bordered in light gray, while down bars are filled
        /// with a darkened Dark1.
        /// </summary>
        protected override void BuildUpBar(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Dark1), -1);
            var color = CreateSchemeColor(styleEntry, SchemeColorValues.Light1);
            styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, color);
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateOutlineColor(styleEntry));
            styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(9525);
        }

        /// <summary>
        /// Unlike the category and series axes, the value axis gets no outline.
        /// </summary>
        protected override void BuildValueAxis(ChartExStyleEntry styleEntry) => BuildEntry(styleEntry, CreateDefaultColor(styleEntry), 900);

        protected override void BuildWall(ChartExStyleEntry styleEntry) => BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
    }
    #endregion
    #region BoxAndWhiskerDefaultStyleBuilder
    /// <summary>
    /// Box-and-whisker style. Only the series shape differs from the base.
    /// </summary>
    public class BoxAndWhiskerDefaultStyleBuilder : ChartExDefaultStyleBuilderBase {
        protected override int StyleId { get { return 406; } }

        /// <summary>
        /// Both the fill and the line references are set to Auto, and both use the Style color. No
        /// outline width is set.
        /// </summary>
        protected override void BuildDataPoint(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            styleEntry.LineColorStyleRef.Auto = true;
            styleEntry.FillColorStyleRef.Auto = true;
            styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Style));
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Style));
        }
    }
    #endregion
    #region FunnelDefaultStyleBuilder
    /// <summary>
    /// Funnel style: no overrides beyond the style id.
    /// </summary>
    public class FunnelDefaultStyleBuilder : ChartExDefaultStyleBuilderBase {
        protected override int StyleId { get { return 419; } }
    }
    #endregion
    #region HistogramDefaultStyleBuilder
    /// <summary>
    /// Histogram style: no overrides beyond the style id.
    /// </summary>
    public class HistogramDefaultStyleBuilder : ChartExDefaultStyleBuilderBase {
        protected override int StyleId { get { return 366; } }
    }
    #endregion
    #region SunburstDefaultStyleBuilder
    /// <summary>
    /// Sunburst style. Data labels and series shapes differ from the base.
    /// </summary>
    public class SunburstDefaultStyleBuilder : ChartExDefaultStyleBuilderBase {
        protected override int StyleId { get { return 381; } }

        /// <summary>
        /// Data label text is Light1 instead of the gray default.
        /// </summary>
        protected override void BuildDataLabel(ChartExStyleEntry styleEntry) => BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Light1), 900);

        /// <summary>
        /// Segments are filled with the Style color and separated by a 1.5 pt Light1 outline, which
        /// is thicker than the base marker outline.
        /// </summary>
        protected override void BuildDataPoint(ChartExStyleEntry styleEntry) {
            BuildEntry(styleEntry, CreateSchemeColor(styleEntry, SchemeColorValues.Text1), -1);
            styleEntry.FillColorStyleRef.Auto = true;
            styleEntry.ShapeProperties.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Style));
            styleEntry.ShapeProperties.Outline.Fill = DrawingSolidFill.Create(styleEntry.DocumentModel, CreateSchemeColor(styleEntry, SchemeColorValues.Light1));
            styleEntry.ShapeProperties.Outline.Width = styleEntry.DocumentModel.UnitConverter.EmuToModelUnits(19050);
        }
    }
    #endregion
}
