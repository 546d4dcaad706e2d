/*
 * Turns a category range and a value range into a ChartDataEx for one chart. It also builds a
 * series name from a cell range, from literal text or from the automatic default.
 */
namespace CYMENEX.SyvoRia.Model {
    /// <summary>
    /// Holds the target chart and the series direction, and every data reference it creates carries
    /// that direction.
    /// </summary>
    public class ChartExDataBuilder {
        public ChartExDataBuilder(IChartEx chart, ChartViewSeriesDirection direction) {
            this.Chart = chart;
            Direction = direction;
        }

        IChartEx Chart { get; }
        ChartViewSeriesDirection Direction { get; }
        /// <summary>
        /// Either range may be null and is then skipped, so with both null the result has no
        /// dimensions. When both are given, the string category dimension is added before the
        /// numeric one.
        /// </summary>
        public ChartDataEx Build(CellRange argumentaRange, CellRange valuesRange) {
            ChartDataEx dataBase = new ChartDataEx(this.Chart);

            if (argumentaRange != null) {
                ChartExStringDimension dimension = new ChartExStringDimension(this.Chart) {
                    DimensionType = ChartExStringDimensionType.Category,
                    DataReference = CreateDataReference(argumentaRange)
                };
                dataBase.Dimensions.Add(dimension);
            }

            if (valuesRange != null) {
                ChartExNumericDimension dimension = new ChartExNumericDimension(this.Chart) { 
                    DimensionType = GetNumericDimensionType(),
                    DataReference = CreateDataReference(valuesRange)
                };
                dataBase.Dimensions.Add(dimension);
            }
           
            return dataBase;
        }

        /// <summary>
        /// Formats the range as a reference string using the document's R1C1 setting, relative to
        /// the range's own top-left cell and that cell's row and column types.
        /// </summary>
        private ChartExDataReference CreateDataReference(CellRange range) {
            DocumentModel documentModel = Chart.DocumentModel;
            string strRef = CellRangeToString.GetReferenceCommon(range, documentModel.DataContext.UseR1C1ReferenceStyle, range.TopLeft, range.TopLeft.RowType, range.TopLeft.ColumnType, true);
            return new ChartExDataReference(documentModel, strRef, Direction);
        }

        /// <summary>
        /// Sunburst and TreeMap charts read their numbers as sizes, and every other layout reads
        /// them as values.
        /// </summary>
        ChartExNumericDimensionType GetNumericDimensionType() =>
            Chart.Layout == SeriesExLayout.Sunburst || Chart.Layout == SeriesExLayout.TreeMap
                ? ChartExNumericDimensionType.Size
                : ChartExNumericDimensionType.Value;

        /// <summary>
        /// A range takes priority over literal text. The text is used only when it is neither null
        /// nor empty; otherwise ChartText.Auto is returned.
        /// </summary>
        public IChartText CreateSeriesName(CellRange seriesNameRange, string seriesNameValue) {
            if (seriesNameRange != null)
                return CreateSeriesNameRef(seriesNameRange);
            if (!string.IsNullOrEmpty(seriesNameValue))
                return CreateSeriesNameValue(seriesNameValue);

            return ChartText.Auto;
        }

        IChartText CreateSeriesNameRef(CellRange seriesNameRange) {
            ChartTextRef textRef = new ChartTextRef(Chart);
            textRef.SetRange(seriesNameRange);

            return textRef;
        }

        IChartText CreateSeriesNameValue(string seriesNameValue) {
            ChartTextValue textValue = new ChartTextValue(Chart);
            textValue.PlainText = seriesNameValue;

            return textValue;
        }
    }
}
