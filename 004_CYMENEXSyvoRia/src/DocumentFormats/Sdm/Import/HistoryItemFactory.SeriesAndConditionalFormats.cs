/*
 * Rebuilds undo-history items from a binary stream during import. Each Produce method gets the id
 * of the object a change applied to and reads that change's payload from the shared reader. It
 * turns object ids into model objects through reader.GetObject and wraps the result in the
 * matching history item. Most payloads are an old value followed by a new value in the same
 * encoding: enums as single bytes, integers, doubles, booleans, strings, cell ranges or object
 * ids. All methods read from one reader, so each must consume its own fields in stream order
 * before the next item is read.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;

internal partial class HistoryItemFactory {
    /// <summary>
    /// Both styles are stored as single bytes, old value first, and cast straight to the enum. The
    /// view is resolved from targetObjectId; if that id maps to anything other than a
    /// RadarChartView, the as cast passes null.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceRadarChartStylePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        RadarChartStyle oldValue = (RadarChartStyle)reader.ReadByte();
        RadarChartStyle newValue = (RadarChartStyle)reader.ReadByte();
        return new RadarChartStylePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as RadarChartView, oldValue, newValue);
    }
    /// <summary>
    /// Same byte-pair layout as the radar style item, here for a ScatterChartView target.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceScatterChartStylePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        ScatterChartStyle oldValue = (ScatterChartStyle)reader.ReadByte();
        ScatterChartStyle newValue = (ScatterChartStyle)reader.ReadByte();
        return new ScatterChartStylePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ScatterChartView, oldValue, newValue);
    }
    /// <summary>
    /// Hole size is read as two integers, old then new, for a DoughnutChartView target.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceDoughnutChartHoleSizePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new DoughnutChartHoleSizePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as DoughnutChartView, oldValue, newValue);
    }
    /// <summary>
    /// Bubble scale uses the same integer pair as the doughnut hole size; only the target type and
    /// the history item differ.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceBubbleScalePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new BubbleScalePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as BubbleChartView, oldValue, newValue);
    }
    /// <summary>
    /// Reads the second pie size as an old/new integer pair for an OfPieChartView target.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceOfPieSecondPieSizePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new OfPieSecondPieSizePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as OfPieChartView, oldValue, newValue);
    }
    /// <summary>
    /// Unlike the pie size and the split type beside it, the split position is read as a pair of
    /// doubles, so the stream must hold doubles here.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceOfPieSplitPosPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        double oldValue = reader.ReadDouble();
        double newValue = reader.ReadDouble();
        return new OfPieSplitPosPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as OfPieChartView, oldValue, newValue);
    }
    /// <summary>
    /// Split type is one byte per value, cast to OfPieSplitType, old value first.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceOfPieSplitTypePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        OfPieSplitType oldValue = (OfPieSplitType)reader.ReadByte();
        OfPieSplitType newValue = (OfPieSplitType)reader.ReadByte();
        return new OfPieSplitTypePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as OfPieChartView, oldValue, newValue);
    }
    /// <summary>
    /// The target is resolved to the ISupportsInvertIfNegative interface rather than a concrete
    /// series class, so any model object implementing it can be the subject of this change.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceInvertIfNegativePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        bool oldValue = reader.ReadBoolean();
        bool newValue = reader.ReadBoolean();
        return new InvertIfNegativePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ISupportsInvertIfNegative, oldValue, newValue);
    }
    /// <summary>
    /// Index and order are separate integer properties of SeriesBase with separate history items,
    /// and each reads its own old/new pair.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceSeriesIndexPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new SeriesIndexPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as SeriesBase, oldValue, newValue);
    }
    /// <summary>
    /// Same integer-pair layout as the series index item, but it builds a different history item,
    /// so the two factories cannot be merged.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceSeriesOrderPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new SeriesOrderPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as SeriesBase, oldValue, newValue);
    }
    /// <summary>
    /// Data references are not read inline. Each value is an object id, read as an integer and
    /// resolved through reader.GetObject, so this relies on the reader being able to resolve those
    /// ids at this point. An id that resolves to something other than an IDataReference becomes
    /// null.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceSeriesArgumentsPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        IDataReference oldValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        IDataReference newValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        return new SeriesArgumentsPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as SeriesBase, oldValue, newValue);
    }
    /// <summary>
    /// Identical to the arguments item, with the two resolved references going to the series values
    /// item instead.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceSeriesValuesPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        IDataReference oldValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        IDataReference newValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        return new SeriesValuesPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as SeriesBase, oldValue, newValue);
    }
    /// <summary>
    /// The target must resolve to a SeriesWithDataLabelsAndPoints; a series object of any other
    /// type becomes null through the as cast.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceSeriesDataLabelsRangePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        IDataReference oldValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        IDataReference newValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        return new SeriesDataLabelsRangePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as SeriesWithDataLabelsAndPoints, oldValue, newValue);
    }
    /// <summary>
    /// Bar shape is an enum stored as one byte per value, old then new.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceBarSeriesShapePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        BarShape oldValue = (BarShape)reader.ReadByte();
        BarShape newValue = (BarShape)reader.ReadByte();
        return new BarSeriesShapePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as BarSeries, oldValue, newValue);
    }
    /// <summary>
    /// Series explosion is an integer pair on a PieSeries; the per-point explosion further down
    /// uses the same layout on a DataPoint.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProducePieSeriesExplosionPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new PieSeriesExplosionPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as PieSeries, oldValue, newValue);
    }
    /// <summary>
    /// Reads two booleans for the smoothing flag of a SeriesWithMarkerAndSmooth.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceSeriesSmoothPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        bool oldValue = reader.ReadBoolean();
        bool newValue = reader.ReadBoolean();
        return new SeriesSmoothPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as SeriesWithMarkerAndSmooth, oldValue, newValue);
    }
    /// <summary>
    /// Bubble sizes are an old/new pair of data-reference ids, resolved through the reader like
    /// series arguments and values.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceBubbleSizePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        IDataReference oldValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        IDataReference newValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        return new BubbleSizePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as BubbleSeries, oldValue, newValue);
    }
    /// <summary>
    /// The series-level 3D flag is read as a boolean pair; the DataPoint version that follows uses
    /// the same layout.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceBubble3DPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        bool oldValue = reader.ReadBoolean();
        bool newValue = reader.ReadBoolean();
        return new Bubble3DPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as BubbleSeries, oldValue, newValue);
    }
    /// <summary>
    /// Per-point version of the 3D bubble flag, targeting a single DataPoint.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceDataPointBubble3DPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        bool oldValue = reader.ReadBoolean();
        bool newValue = reader.ReadBoolean();
        return new DataPointBubble3DPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as DataPoint, oldValue, newValue);
    }
    CYMENEX.Office.History.HistoryItem ProduceDataPointExplosionPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new DataPointExplosionPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as DataPoint, oldValue, newValue);
    }
    /// <summary>
    /// Marker symbol is one byte per value, cast to MarkerStyle.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceMarkerSymbolPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        MarkerStyle oldValue = (MarkerStyle)reader.ReadByte();
        MarkerStyle newValue = (MarkerStyle)reader.ReadByte();
        return new MarkerSymbolPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as Marker, oldValue, newValue);
    }
    /// <summary>
    /// Marker size shares the Marker target with the symbol item but reads integers.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceMarkerSizePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new MarkerSizePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as Marker, oldValue, newValue);
    }
    /// <summary>
    /// The separator is read as two strings, old then new, for any DataLabelBase target.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceDataLabelSeparatorPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        string oldValue = reader.ReadString();
        string newValue = reader.ReadString();
        return new DataLabelSeparatorPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as DataLabelBase, oldValue, newValue);
    }
    /// <summary>
    /// Minus and plus error-bar ranges are separate history items, and each reads its own pair of
    /// data-reference ids.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceErrorBarsMinusPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        IDataReference oldValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        IDataReference newValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        return new ErrorBarsMinusPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ErrorBars, oldValue, newValue);
    }
    CYMENEX.Office.History.HistoryItem ProduceErrorBarsPlusPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        IDataReference oldValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        IDataReference newValue = reader.GetObject(reader.ReadInt32()) as IDataReference;
        return new ErrorBarsPlusPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ErrorBars, oldValue, newValue);
    }
    /// <summary>
    /// The error-bar amount is read as a pair of doubles rather than as reference ids.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceErrorBarsValuePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        double oldValue = reader.ReadDouble();
        double newValue = reader.ReadDouble();
        return new ErrorBarsValuePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ErrorBars, oldValue, newValue);
    }
    /// <summary>
    /// Trendline name is read as an old/new string pair.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceTrendlineNamePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        string oldValue = reader.ReadString();
        string newValue = reader.ReadString();
        return new TrendlineNamePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as Trendline, oldValue, newValue);
    }
    /// <summary>
    /// The format code belongs to the ChartDataReference itself, so the target is resolved to that
    /// type rather than to a series.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceChartDataFormatCodePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
        string oldValue = reader.ReadString();
        string newValue = reader.ReadString();
        return new ChartDataFormatCodePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ChartDataReference, oldValue, newValue);
    }
    /// <summary>
    /// Unlike the paired items, this reads a single cell range and no old value. The range is read
    /// against model; if ReadCellRange returns a range that is not a CellIntervalRange, the as cast
    /// passes null.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceChartsRowColumnVisibilityChangedHistoryItem(int documentPartId, int targetObjectId) {
        CellIntervalRange range = reader.ReadCellRange(model) as CellIntervalRange;
        return new ChartsRowColumnVisibilityChangedHistoryItem(reader.GetObject(targetObjectId) as Worksheet, range);
    }

    /// <summary>
    /// The comment items below are built without model and take only the resolved target plus the
    /// values read.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceCommentChangeAuthorIdHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();//AuthorId
        int newValue = reader.ReadInt32();//AuthorId
        return new CommentChangeAuthorIdHistoryItem(reader.GetObject(targetObjectId) as Comment, oldValue, newValue);
    }
    /// <summary>
    /// Old and new anchor positions are each read by CellPosition.Read from the same reader, so
    /// their order in the stream matches the order of these two calls.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceCommentChangeReferenceHistoryItem(int documentPartId, int targetObjectId) {
        CellPosition oldValue = CellPosition.Read(reader);
        CellPosition newValue = CellPosition.Read(reader);
        return new CommentChangeReferenceHistoryItem(reader.GetObject(targetObjectId) as Comment, oldValue, newValue);
    }
    /// <summary>
    /// Targets a single CommentRun rather than the Comment and reads its old and new text.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceCommentChangeRunTextHistoryItem(int documentPartId, int targetObjectId) {
        string oldValue = reader.ReadString();
        string newValue = reader.ReadString();
        return new CommentChangeRunTextHistoryItem(reader.GetObject(targetObjectId) as CommentRun, oldValue, newValue);
    }
    /// <summary>
    /// The added run is named by an object id read from the stream and resolved the same way as the
    /// target.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceCommentRunAddHistoryItem(int documentPartId, int targetObjectId) {
        int runId = reader.ReadInt32();
        return new CommentRunAddHistoryItem(reader.GetObject(targetObjectId) as Comment, reader.GetObject(runId) as CommentRun);
    }
    /// <summary>
    /// Clearing the runs carries no payload, so nothing is read from the reader and its position is
    /// unchanged.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceCommentRunClearHistoryItem(int documentPartId, int targetObjectId) {
        return new CommentRunClearHistoryItem(reader.GetObject(targetObjectId) as Comment);
    }
    /// <summary>
    /// Removal records only the index of the run; no run object is resolved.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceCommentRunRemoveAtHistoryItem(int documentPartId, int targetObjectId) {
        int runIndex = reader.ReadInt32();
        return new CommentRunRemoveAtHistoryItem(reader.GetObject(targetObjectId) as Comment, runIndex);
    }
    /// <summary>
    /// The index is read before the run id, though the constructor takes the run first and the
    /// index last. Swapping these reads would resolve the index as an object id and use the id as a
    /// position.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceCommentRunInsertHistoryItem(int documentPartId, int targetObjectId) {
        int runIndex = reader.ReadInt32();
        int runId = reader.ReadInt32();
        return new CommentRunInsertHistoryItem(reader.GetObject(targetObjectId) as Comment, reader.GetObject(runId) as CommentRun, runIndex);
    }
    /// <summary>
    /// Both ranges are read with ReadCellRangeBase against model and passed on as returned, without
    /// the interval-only cast used for chart visibility.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingCellRangeHistoryItem(int documentPartId, int targetObjectId) {
        CellRangeBase oldValue = reader.ReadCellRangeBase(model);
        CellRangeBase newValue = reader.ReadCellRangeBase(model);
        return new ConditionalFormattingCellRangeHistoryItem(reader.GetObject(targetObjectId) as ConditionalFormatting, oldValue, newValue);
    }
    /// <summary>
    /// The rule id comes after the old and new values in the stream but before them in the
    /// constructor call, so the reads must stay in the order old, new, rule id.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingColorChangeHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        int ruleId = reader.ReadInt32();
        return new ConditionalFormattingColorChangeHistoryItem(model, reader.GetObject(targetObjectId) as ConditionalFormatting, ruleId, oldValue, newValue);
    }
    /// <summary>
    /// Same layout as the color change: old value, new value, then the id of the rule they belong
    /// to.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingValueChangeHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        int ruleId = reader.ReadInt32();
        return new ConditionalFormattingValueChangeHistoryItem(model, reader.GetObject(targetObjectId) as ConditionalFormatting, ruleId, oldValue, newValue);
    }
    /// <summary>
    /// Built from the target alone; nothing is read, so the reader is left where it was.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingFormatIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
        return new ConditionalFormattingFormatIndexChangeHistoryItem(reader.GetObject(targetObjectId) as ConditionalFormatting);
    }
    /// <summary>
    /// Like the format index item, this reads nothing from the reader.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
        return new ConditionalFormattingIndexChangeHistoryItem(reader.GetObject(targetObjectId) as ConditionalFormatting);
    }
    /// <summary>
    /// Priority is an old/new integer pair and, unlike the color and value items, is not followed
    /// by a rule id.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingPriorityChangeHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new ConditionalFormattingPriorityChangeHistoryItem(reader.GetObject(targetObjectId) as ConditionalFormatting, oldValue, newValue);
    }
    /// <summary>
    /// Reads an index and then a count for a Worksheet target; these two integers are not an
    /// old/new pair.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceRemoveInsertNoApiInvalidationConditionalFormattingHistoryItem(int documentPartId, int targetObjectId) {
        int index = reader.ReadInt32();
        int count = reader.ReadInt32();
        return new RemoveInsertNoApiInvalidationConditionalFormattingHistoryItem(reader.GetObject(targetObjectId) as Worksheet, index, count);
    }
    /// <summary>
    /// Average condition is a one-byte enum pair on an AverageFormulaConditionalFormatting.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingAverageConditionHistoryItem(int documentPartId, int targetObjectId) {
        ConditionalFormattingAverageCondition oldValue = (ConditionalFormattingAverageCondition)reader.ReadByte();
        ConditionalFormattingAverageCondition newValue = (ConditionalFormattingAverageCondition)reader.ReadByte();
        return new ConditionalFormattingAverageConditionHistoryItem(reader.GetObject(targetObjectId) as AverageFormulaConditionalFormatting, oldValue, newValue);
    }
    /// <summary>
    /// The standard deviation setting of the same average rule type, read as two integers.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingAverageStdDevHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new ConditionalFormattingAverageStdDevHistoryItem(reader.GetObject(targetObjectId) as AverageFormulaConditionalFormatting, oldValue, newValue);
    }
    /// <summary>
    /// Expression condition, one byte per value, on an ExpressionFormulaConditionalFormatting.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingExpressionConditionHistoryItem(int documentPartId, int targetObjectId) {
        ConditionalFormattingExpressionCondition oldValue = (ConditionalFormattingExpressionCondition)reader.ReadByte();
        ConditionalFormattingExpressionCondition newValue = (ConditionalFormattingExpressionCondition)reader.ReadByte();
        return new ConditionalFormattingExpressionConditionHistoryItem(reader.GetObject(targetObjectId) as ExpressionFormulaConditionalFormatting, oldValue, newValue);
    }
    /// <summary>
    /// Range condition uses the same byte-pair layout on a RangeFormulaConditionalFormatting.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingRangeConditionHistoryItem(int documentPartId, int targetObjectId) {
        ConditionalFormattingRangeCondition oldValue = (ConditionalFormattingRangeCondition)reader.ReadByte();
        ConditionalFormattingRangeCondition newValue = (ConditionalFormattingRangeCondition)reader.ReadByte();
        return new ConditionalFormattingRangeConditionHistoryItem(reader.GetObject(targetObjectId) as RangeFormulaConditionalFormatting, oldValue, newValue);
    }
    /// <summary>
    /// Rank condition is read as bytes; the rank number itself is a separate integer item just
    /// below.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingRankConditionHistoryItem(int documentPartId, int targetObjectId) {
        ConditionalFormattingRankCondition oldValue = (ConditionalFormattingRankCondition)reader.ReadByte();
        ConditionalFormattingRankCondition newValue = (ConditionalFormattingRankCondition)reader.ReadByte();
        return new ConditionalFormattingRankConditionHistoryItem(reader.GetObject(targetObjectId) as RankFormulaConditionalFormatting, oldValue, newValue);
    }
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingRankRankHistoryItem(int documentPartId, int targetObjectId) {
        int oldValue = reader.ReadInt32();
        int newValue = reader.ReadInt32();
        return new ConditionalFormattingRankRankHistoryItem(reader.GetObject(targetObjectId) as RankFormulaConditionalFormatting, oldValue, newValue);
    }
    /// <summary>
    /// Special condition is one byte per value on a SpecialFormulaConditionalFormatting.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingSpecialConditionHistoryItem(int documentPartId, int targetObjectId) {
        ConditionalFormattingSpecialCondition oldValue = (ConditionalFormattingSpecialCondition)reader.ReadByte();
        ConditionalFormattingSpecialCondition newValue = (ConditionalFormattingSpecialCondition)reader.ReadByte();
        return new ConditionalFormattingSpecialConditionHistoryItem(reader.GetObject(targetObjectId) as SpecialFormulaConditionalFormatting, oldValue, newValue);
    }
    /// <summary>
    /// Text condition is one byte per value on a TextFormulaConditionalFormatting.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingTextConditionHistoryItem(int documentPartId, int targetObjectId) {
        ConditionalFormattingTextCondition oldValue = (ConditionalFormattingTextCondition)reader.ReadByte();
        ConditionalFormattingTextCondition newValue = (ConditionalFormattingTextCondition)reader.ReadByte();
        return new ConditionalFormattingTextConditionHistoryItem(reader.GetObject(targetObjectId) as TextFormulaConditionalFormatting, oldValue, newValue);
    }
    /// <summary>
    /// Time period is one byte per value, cast to ConditionalFormattingTimePeriod.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingTimePeriodConditionHistoryItem(int documentPartId, int targetObjectId) {
        ConditionalFormattingTimePeriod oldValue = (ConditionalFormattingTimePeriod)reader.ReadByte();
        ConditionalFormattingTimePeriod newValue = (ConditionalFormattingTimePeriod)reader.ReadByte();
        return new ConditionalFormattingTimePeriodConditionHistoryItem(reader.GetObject(targetObjectId) as TimePeriodFormulaConditionalFormatting, oldValue, newValue);
    }
    /// <summary>
    /// Parsed expressions are decoded within a worksheet and cell context, so the target is
    /// resolved first. It must be a ValueBasedFormulaConditionalFormatting, because
    /// condFormat.Sheet is read before anything else and a null from the as cast would throw there.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingValueBasedValueHistoryItem(int documentPartId, int targetObjectId) {
        ValueBasedFormulaConditionalFormatting condFormat = reader.GetObject(targetObjectId) as ValueBasedFormulaConditionalFormatting;
        ParsedExpression oldValue, newValue;
        // model.DataContext is shared by the whole model, so the sheet and cell pushed below stay
        // in effect for every read until they are popped.
        WorkbookDataContext context = model.DataContext;
        context.PushCurrentWorksheet(condFormat.Sheet);
        // Both expressions are decoded with the current cell set to row 0, column 0 on the
        // format's own sheet.
        context.PushCurrentCell(0, 0);
        try {
            oldValue = reader.ReadExpressionBinary(context);
            newValue = reader.ReadExpressionBinary(context);
        }
        finally {
            // The pops run in reverse push order inside finally, so the context stack is restored
            // even if a read throws. Otherwise later decoding elsewhere would still run against
            // this sheet and cell.
            context.PopCurrentCell();
            context.PopCurrentWorksheet();
        }
        return new ConditionalFormattingValueBasedValueHistoryItem(condFormat, oldValue, newValue);
    }
    /// <summary>
    /// Same decoding as the value-based item above, for a
    /// RangeValueBasedFormulaConditionalFormatting target and its Value2 history item. The pushes
    /// and pops here must stay paired in the same way.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceConditionalFormattingValueBasedValue2HistoryItem(int documentPartId, int targetObjectId) {
        RangeValueBasedFormulaConditionalFormatting condFormat = reader.GetObject(targetObjectId) as RangeValueBasedFormulaConditionalFormatting;
        ParsedExpression oldValue, newValue;
        WorkbookDataContext context = model.DataContext;
        context.PushCurrentWorksheet(condFormat.Sheet);
        context.PushCurrentCell(0, 0);
        try {
            oldValue = reader.ReadExpressionBinary(context);
            newValue = reader.ReadExpressionBinary(context);
        }
        finally {
            context.PopCurrentCell();
            context.PopCurrentWorksheet();
        }
        return new ConditionalFormattingValueBasedValue2HistoryItem(condFormat, oldValue, newValue);
    }
    /// <summary>
    /// Embedded flag of a DrawingBlip, read as an old/new boolean pair.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceDrawingBlipEmbeddedChangeHistoryItem(int documentPartId, int targetObjectId) {
        bool oldValue = reader.ReadBoolean();
        bool newValue = reader.ReadBoolean();
        return new DrawingBlipEmbeddedChangeHistoryItem(reader.GetObject(targetObjectId) as DrawingBlip, oldValue, newValue);
    }
    /// <summary>
    /// The link is read as two strings, old then new, for the same DrawingBlip target type.
    /// </summary>
    CYMENEX.Office.History.HistoryItem ProduceDrawingBlipLinkChangeHistoryItem(int documentPartId, int targetObjectId) {
        string oldValue = reader.ReadString();
        string newValue = reader.ReadString();
        return new DrawingBlipLinkChangeHistoryItem(reader.GetObject(targetObjectId) as DrawingBlip, oldValue, newValue);
    }
}
