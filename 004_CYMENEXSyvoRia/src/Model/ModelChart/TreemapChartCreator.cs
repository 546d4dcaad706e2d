/*
 * Sets up a TreeMap model chart for a spreadsheet chart through the hierarchical-chart base. It
 * supplies the chart object and a TreemapDataSource, binds the flat adapter to the item fields,
 * and styles the items and group headers. Group borders depend on whether the data point outline
 * has a fill. Group label text color is weighed against the chart area fill, and black-and-white
 * mode turns the border and label colors gray.
 */
using System.Linq;

using CYMENEX.Office.Drawing;
using CYMENEX.Charts.Model;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class TreemapChartCreator : HierarchicalChartBase<TreeMap> {

        public TreemapChartCreator(ChartEx spreadsheetChart)
            : base(spreadsheetChart) {
        }

        #region HierarchicalChartBase abstruct members

        protected override TreeMap CreateModelChart() {
            return new TreeMap();
        }

        protected override IChartDataSource CreateDataSource(IDataReference arguments, IDataReference values, IDataReference colors) {
            return new TreemapDataSource(arguments, values, colors);
        }

        /// <summary>
        /// The data member strings name TreemapDataItem properties: Group, Argument, Value and
        /// Color.
        /// </summary>
        protected override void SetupDataMembers(TreeMap chart) {
            chart.DataAdapter = new HierarchicalChartFlatDataAdapter() {
                GroupDataMembers = new string[] { "Group" },
                LabelDataMember = "Argument",
                ValueDataMember = "Value",
                ColorDataMember = "Color",
            };
        }

        /// <summary>
        /// Base appearance is applied first; item labels are then aligned near horizontally and far
        /// vertically.
        /// </summary>
        protected override void SetupAppearance(TreeMap chart, SeriesEx series) {
            base.SetupAppearance(chart, series);
            chart.ItemAppearance.LabelAppearance.HorizontalAlignment = CYMENEX.Charts.Model.StringAlignment.StringAlignmentNear;
            chart.ItemAppearance.LabelAppearance.VerticalAlignment = CYMENEX.Charts.Model.StringAlignment.StringAlignmentFar;

            ChartExStyleEntry dataStyle = SpreadsheetChart.Style.DataPoint.Point;
            // Item1 of the calculated shape properties supplies the outline that decides group
            // border visibility and color.
            ShapeProperties textPointShapeProperties = ChartExAppearanceCalculator.GetActualShapeProperties(dataStyle, series.ShapeProperties).Item1;

            // A new GroupAppearance replaces whatever the chart held, so the settings below start
            // from defaults.
            chart.GroupAppearance = new HierarchicalItemAppearance() {
                LabelAppearance = new LabelAppearance()
            };

            chart.GroupAppearance.BorderVisible = textPointShapeProperties.Outline.Fill.FillType != DrawingFillType.None;

            chart.GroupAppearance.BorderColor = PrepareBorderColor(textPointShapeProperties.Outline.Fill, dataStyle.LineColor, dataStyle.LineColorStyleRef);
            SetupGroupLabelsAppearance(chart, series, GetGroupLabelsBackColor());

            // Gray conversion runs after both colors are set, so it acts on the final computed
            // values.
            if (SpreadsheetChart.BlackAndWhiteMode) {
                chart.GroupAppearance.BorderColor = ChartAppearanceConverter.ConvertToGrayScale(chart.GroupAppearance.BorderColor);
                chart.GroupAppearance.LabelAppearance.TextColor = ChartAppearanceConverter.ConvertToGrayScale(chart.GroupAppearance.LabelAppearance.TextColor);
            }
        }
        /// <summary>
        /// Item data labels get no background fill.
        /// </summary>
        protected override ColorARGB GetDataLabelsBackColor(ShapeProperties shapeProperties) {
            return ColorARGB.Transparent;
        }
        /// <summary>
        /// The chart area's fill color serves as the background that group label text color is
        /// chosen against.
        /// </summary>
        ColorARGB GetGroupLabelsBackColor() {
            AppearanceCalculator calculator = new AppearanceCalculator(SpreadsheetChart, SpreadsheetChart.Style.ChartArea, SpreadsheetChart.ShapeProperties);
            ColorARGB color = calculator.GetFillColor();

            return color;
        }
        void SetupGroupLabelsAppearance(TreeMap chart, SeriesEx series, ColorARGB backgroundColor) {
            // Group labels are hidden when the series' parent label layout is None; 9f is passed
            // to the base font helper as the size value.
            chart.GroupAppearance.LabelAppearance.Visible = series.LayoutProperties.ParentLabelLayout != ChartExParentLabelLayout.None;
            SetupDataLabelsFont(chart.GroupAppearance.LabelAppearance, series.DataLabels, 9f);
            ChartExStyleEntry dataLabelStyle = SpreadsheetChart.Style.DataLabel;
            TextProperties textPropertyes = ModelChartExBuilder.GetActualTextProperties(dataLabelStyle, series.DataLabels.TextProperties);
            DrawingTextParagraphCollection paragraphes = textPropertyes.Paragraphs;
            // With no paragraphs the text fill falls back to automatic; otherwise the first
            // paragraph's default character fill is used.
            IDrawingFill fontColor = (paragraphes.Count <= 0) ? DrawingFill.Automatic : paragraphes.First.ParagraphProperties.DefaultCharacterProperties.Fill;
            chart.GroupAppearance.LabelAppearance.TextColor = PrepareTextColor(fontColor, dataLabelStyle.FontColor, dataLabelStyle.FontColorStyleRef, backgroundColor);
            chart.GroupAppearance.LabelAppearance.TextGlowColor = ColorARGB.Transparent;
        }
        protected override IDataLabelFormatter CreateNotEmptyDataLabelFormatter(SeriesEx serie, ChartDataReference values) {
            return new TreemapDataLabelFormatter(serie, values);
        }
        #endregion
    }
}
