/*
 * Builds a lookup table that maps concrete model types to an ObjectWriterInfo, each built from an
 * integer code and a write callback that takes the object as a plain object. Related types are
 * grouped so that many keys share one callback and one code, such as every conditional formatting
 * variant, chart view, color transform and drawing effect. In this table different callbacks never
 * share a code, but one callback, WriteChartExDataDimensionObject, is reached through two codes.
 * The codes 1 to 95 all appear, plus 1002. Because the callbacks are delegates bound to this
 * exporter instance, the table belongs to that instance, and CreateObjectWriters must have run
 * before any code looks up objectWriters.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using CYMENEX.Office.Drawing;
    using CYMENEX.Office.DrawingML;
    using CYMENEX.Office.History;
    using CYMENEX.SyvoRia;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.SyvoRia.Model.External;

    public partial class ModelExporter : IChartTextVisitor, IAxisVisitor, IChartViewVisitor, ISeriesVisitor, IDataReferenceVisitor, IDrawingEffectVisitor, IColorTransformVisitor, IDrawingFillVisitor, IDrawingText3DVisitor, IDrawingTextAutoFitVisitor, IDrawingBulletVisitor, IDrawingTextRunVisitor, IPathInstructionWalker, IDrawingObjectVisitor, IChainPrecedentVisitor, IHistoryWriter, IPivotCacheRecordValueVisitor, IPivotCellDataFieldCalculationInfoVisitor
    {
        /// <summary>
        /// Replaces objectWriters with a newly allocated dictionary and fills it one Add call per
        /// concrete type. Calling it again discards the previous table and builds the same entries,
        /// bound to the same instance. Each Type key can be added only once, because Dictionary.Add
        /// throws ArgumentException on a repeated key. Registering a type that is already listed
        /// therefore fails while the table is being built, instead of silently replacing the
        /// earlier entry.
        /// </summary>
        private void CreateObjectWriters()
        {
            // The field is given a fresh dictionary rather than having an existing one cleared.
            // Any reference to the old table taken earlier keeps its old contents, while the field
            // now points at the new one.
            this.objectWriters = new Dictionary<Type, ObjectWriterInfo>();
            // Each entry pairs a code with a writer. For example, looking up typeof(Cell) yields
            // ObjectWriterInfo(1, WriteCellObject), whose delegate calls WriteCellObject on this
            // exporter. The delegate's parameter type is object, so WriteCellObject receives the
            // Cell typed as object, and the code is not passed to it as an argument.
            this.objectWriters.Add(typeof(Cell), new ObjectWriterInfo(1, new Action<object>(this.WriteCellObject)));
            this.objectWriters.Add(typeof(Row), new ObjectWriterInfo(2, new Action<object>(this.WriteRowObject)));
            this.objectWriters.Add(typeof(Column), new ObjectWriterInfo(3, new Action<object>(this.WriteColumnObject)));
            this.objectWriters.Add(typeof(TableColumn), new ObjectWriterInfo(4, new Action<object>(this.WriteTableColumnObject)));
            this.objectWriters.Add(typeof(Table), new ObjectWriterInfo(5, new Action<object>(this.WriteTableObject)));
            this.objectWriters.Add(typeof(TableStyle), new ObjectWriterInfo(6, new Action<object>(this.WriteTableStyleObject)));
            this.objectWriters.Add(typeof(ModelHyperlink), new ObjectWriterInfo(7, new Action<object>(this.WriteHyperlinkObject)));
            this.objectWriters.Add(typeof(Comment), new ObjectWriterInfo(8, new Action<object>(this.WriteCommentObject)));
            this.objectWriters.Add(typeof(CommentRun), new ObjectWriterInfo(9, new Action<object>(this.WriteCommentRunObject)));
            // ThreadedComment is registered with 95 between the entries for codes 9 and 10. Codes
            // therefore do not follow the order of the Add calls, and each type's code must be
            // read from its own entry rather than inferred from its position.
            this.objectWriters.Add(typeof(ThreadedComment), new ObjectWriterInfo(95, new Action<object>(this.WriteThreadedCommentObject)));
            this.objectWriters.Add(typeof(DataValidation), new ObjectWriterInfo(10, new Action<object>(this.WriteDataValidationObject)));
            this.objectWriters.Add(typeof(IgnoredError), new ObjectWriterInfo(11, new Action<object>(this.WriteIgnoredErrorObject)));
            // The ten conditional formatting types, from ColorScaleConditionalFormatting through
            // RangeFormulaConditionalFormatting, all map to code 12 and
            // WriteConditionalFormattingObject. The code alone cannot tell them apart, so that
            // writer has to handle every one of these variants. A new conditional formatting type
            // needs its own line here, because a dictionary keyed by Type matches only the exact
            // Type used as the key.
            this.objectWriters.Add(typeof(ColorScaleConditionalFormatting), new ObjectWriterInfo(12, new Action<object>(this.WriteConditionalFormattingObject)));
            this.objectWriters.Add(typeof(DataBarConditionalFormatting), new ObjectWriterInfo(12, new Action<object>(this.WriteConditionalFormattingObject)));
            this.objectWriters.Add(typeof(IconSetConditionalFormatting), new ObjectWriterInfo(12, new Action<object>(this.WriteConditionalFormattingObject)));
            this.objectWriters.Add(typeof(AverageFormulaConditionalFormatting), new ObjectWriterInfo(12, new Action<object>(this.WriteConditionalFormattingObject)));
            this.objectWriters.Add(typeof(RankFormulaConditionalFormatting), new ObjectWriterInfo(12, new Action<object>(this.WriteConditionalFormattingObject)));
            this.objectWriters.Add(typeof(SpecialFormulaConditionalFormatting), new ObjectWriterInfo(12, new Action<object>(this.WriteConditionalFormattingObject)));
            this.objectWriters.Add(typeof(TimePeriodFormulaConditionalFormatting), new ObjectWriterInfo(12, new Action<object>(this.WriteConditionalFormattingObject)));
            this.objectWriters.Add(typeof(TextFormulaConditionalFormatting), new ObjectWriterInfo(12, new Action<object>(this.WriteConditionalFormattingObject)));
            this.objectWriters.Add(typeof(ExpressionFormulaConditionalFormatting), new ObjectWriterInfo(12, new Action<object>(this.WriteConditionalFormattingObject)));
            this.objectWriters.Add(typeof(RangeFormulaConditionalFormatting), new ObjectWriterInfo(12, new Action<object>(this.WriteConditionalFormattingObject)));
            this.objectWriters.Add(typeof(Scenario), new ObjectWriterInfo(13, new Action<object>(this.WriteScenarioObject)));
            this.objectWriters.Add(typeof(InputCell), new ObjectWriterInfo(14, new Action<object>(this.WriteInputCellObject)));
            this.objectWriters.Add(typeof(SparklineGroup), new ObjectWriterInfo(15, new Action<object>(this.WriteSparklineGroupObject)));
            this.objectWriters.Add(typeof(ModelSparkline), new ObjectWriterInfo(16, new Action<object>(this.WriteSparklineObject)));
            this.objectWriters.Add(typeof(HFPicture), new ObjectWriterInfo(17, new Action<object>(this.WriteHFPictureObject)));
            // CellRange ends the run of codes 1 to 18 that begins the table. The entries that
            // follow jump to 37, 77, 38 and onward, so the next free number cannot be read from
            // neighbouring lines.
            this.objectWriters.Add(typeof(CellRange), new ObjectWriterInfo(18, new Action<object>(this.WriteCellRangeObject)));
            // SharedFormula and ArrayFormula sit next to each other but take codes 37 and 77, each
            // with its own writer. DefinedName below takes 78, the highest code in the table apart
            // from the VmlShape entry.
            this.objectWriters.Add(typeof(SharedFormula), new ObjectWriterInfo(37, new Action<object>(this.WriteSharedFormulaObject)));
            this.objectWriters.Add(typeof(ArrayFormula), new ObjectWriterInfo(77, new Action<object>(this.WriteArrayFormulaObject)));
            this.objectWriters.Add(typeof(ExternalLink), new ObjectWriterInfo(38, new Action<object>(this.WriteExternalLinkObject)));
            this.objectWriters.Add(typeof(AutoFilterColumn), new ObjectWriterInfo(39, new Action<object>(this.WriteAutoFilterColumnObject)));
            this.objectWriters.Add(typeof(SortCondition), new ObjectWriterInfo(40, new Action<object>(this.WriteSortConditionObject)));
            this.objectWriters.Add(typeof(CustomFilter), new ObjectWriterInfo(41, new Action<object>(this.WriteCustomFilterObject)));
            this.objectWriters.Add(typeof(DefinedName), new ObjectWriterInfo(78, new Action<object>(this.WriteDefinedNameObject)));
            // Nineteen types, from Picture through SimpleTextBox, share code 19 and
            // WriteFloatingObject. These include pictures, charts, shapes, group and connection
            // shapes, the form controls, SmartArtDiagram, SlicerFloatingObject,
            // TimelineFloatingObject, ChartEx and SimpleTextBox. Since the code is the same for
            // all of them, that single writer must distinguish them itself.
            this.objectWriters.Add(typeof(Picture), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(Chart), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(ModelShape), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(GroupShape), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(ConnectionShape), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(ButtonFormControl), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(CheckBoxFormControl), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(SpinButtonFormControl), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(ListBoxFormControl), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(OptionButtonFormControl), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(GroupBoxFormControl), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(LabelFormControl), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(ScrollBarFormControl), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(ActiveXFormControl), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(SmartArtDiagram), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(SlicerFloatingObject), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(TimelineFloatingObject), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(ChartEx), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            this.objectWriters.Add(typeof(SimpleTextBox), new ObjectWriterInfo(19, new Action<object>(this.WriteFloatingObject)));
            // VmlShape is the only entry outside the range 1 to 95. It uses 1002 and its own
            // writer, WriteVmlShape, so it is not part of the code-19 group above.
            this.objectWriters.Add(typeof(VmlShape), new ObjectWriterInfo(1002, new Action<object>(this.WriteVmlShape)));
            // The four axis types share code 20 and WriteAxisObject. AxisEx further down is a
            // separate key with code 85 and WriteAxisExObject, so it does not pass through this
            // group's writer.
            this.objectWriters.Add(typeof(CategoryAxis), new ObjectWriterInfo(20, new Action<object>(this.WriteAxisObject)));
            this.objectWriters.Add(typeof(DateAxis), new ObjectWriterInfo(20, new Action<object>(this.WriteAxisObject)));
            this.objectWriters.Add(typeof(ValueAxis), new ObjectWriterInfo(20, new Action<object>(this.WriteAxisObject)));
            this.objectWriters.Add(typeof(SeriesAxis), new ObjectWriterInfo(20, new Action<object>(this.WriteAxisObject)));
            // All sixteen chart view types, the 2D and 3D variants alike, map to code 22 and
            // WriteChartViewObject. Adding a new view type requires a matching entry here.
            this.objectWriters.Add(typeof(Area3DChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(AreaChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(Bar3DChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(BarChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(BubbleChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(DoughnutChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(Line3DChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(LineChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(OfPieChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(Pie3DChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(PieChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(RadarChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(ScatterChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(StockChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(Surface3DChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            this.objectWriters.Add(typeof(SurfaceChartView), new ObjectWriterInfo(22, new Action<object>(this.WriteChartViewObject)));
            // The eight series types share code 23 and WriteSeriesObject. SeriesEx is registered
            // separately below with code 86.
            this.objectWriters.Add(typeof(AreaSeries), new ObjectWriterInfo(23, new Action<object>(this.WriteSeriesObject)));
            this.objectWriters.Add(typeof(BarSeries), new ObjectWriterInfo(23, new Action<object>(this.WriteSeriesObject)));
            this.objectWriters.Add(typeof(BubbleSeries), new ObjectWriterInfo(23, new Action<object>(this.WriteSeriesObject)));
            this.objectWriters.Add(typeof(LineSeries), new ObjectWriterInfo(23, new Action<object>(this.WriteSeriesObject)));
            this.objectWriters.Add(typeof(PieSeries), new ObjectWriterInfo(23, new Action<object>(this.WriteSeriesObject)));
            this.objectWriters.Add(typeof(RadarSeries), new ObjectWriterInfo(23, new Action<object>(this.WriteSeriesObject)));
            this.objectWriters.Add(typeof(ScatterSeries), new ObjectWriterInfo(23, new Action<object>(this.WriteSeriesObject)));
            this.objectWriters.Add(typeof(SurfaceSeries), new ObjectWriterInfo(23, new Action<object>(this.WriteSeriesObject)));
            // LegendEntry takes code 21, which falls numerically between the axis code 20 and the
            // chart view code 22 even though it is listed after the series. Again, the number
            // comes from the entry itself, not from where it is placed.
            this.objectWriters.Add(typeof(LegendEntry), new ObjectWriterInfo(21, new Action<object>(this.WriteLegendEntryObject)));
            this.objectWriters.Add(typeof(DataLabel), new ObjectWriterInfo(24, new Action<object>(this.WriteDataLabelObject)));
            this.objectWriters.Add(typeof(DataPoint), new ObjectWriterInfo(25, new Action<object>(this.WriteDataPointObject)));
            this.objectWriters.Add(typeof(ErrorBars), new ObjectWriterInfo(26, new Action<object>(this.WriteErrorBarsObject)));
            this.objectWriters.Add(typeof(Trendline), new ObjectWriterInfo(27, new Action<object>(this.WriteTrendlineObject)));
            this.objectWriters.Add(typeof(BandFormat), new ObjectWriterInfo(28, new Action<object>(this.WriteBandFormatObject)));
            // ChartDataReference and DataReference are separate keys that share code 46 and the
            // same writer, so either concrete type reaches WriteChartDataReferenceObject.
            // Registering only one of them would leave the other without any entry.
            this.objectWriters.Add(typeof(ChartDataReference), new ObjectWriterInfo(46, new Action<object>(this.WriteChartDataReferenceObject)));
            this.objectWriters.Add(typeof(DataReference), new ObjectWriterInfo(46, new Action<object>(this.WriteChartDataReferenceObject)));
            // Six chart text types, from ChartText through ChartRichText, all resolve to code 69
            // and WriteChartTextObject.
            this.objectWriters.Add(typeof(ChartText), new ObjectWriterInfo(69, new Action<object>(this.WriteChartTextObject)));
            this.objectWriters.Add(typeof(ChartTitleAutoText), new ObjectWriterInfo(69, new Action<object>(this.WriteChartTextObject)));
            this.objectWriters.Add(typeof(AxisTitleAutoText), new ObjectWriterInfo(69, new Action<object>(this.WriteChartTextObject)));
            this.objectWriters.Add(typeof(ChartTextValue), new ObjectWriterInfo(69, new Action<object>(this.WriteChartTextObject)));
            this.objectWriters.Add(typeof(ChartTextRef), new ObjectWriterInfo(69, new Action<object>(this.WriteChartTextObject)));
            this.objectWriters.Add(typeof(ChartRichText), new ObjectWriterInfo(69, new Action<object>(this.WriteChartTextObject)));
            // ShapeProperties, DrawingTextParagraph and the text run group take the consecutive
            // codes 29, 30 and 31.
            this.objectWriters.Add(typeof(ShapeProperties), new ObjectWriterInfo(29, new Action<object>(this.WriteShapePropertiesObject)));
            this.objectWriters.Add(typeof(DrawingTextParagraph), new ObjectWriterInfo(30, new Action<object>(this.WriteTextParagraphObject)));
            // DrawingTextRun, DrawingTextLineBreak, DrawingTextField and ChartTextField share code
            // 31 and WriteTextRunObject. A line break or field is therefore written through the
            // same callback as an ordinary run, and that callback must accept all four types.
            this.objectWriters.Add(typeof(DrawingTextRun), new ObjectWriterInfo(31, new Action<object>(this.WriteTextRunObject)));
            this.objectWriters.Add(typeof(DrawingTextLineBreak), new ObjectWriterInfo(31, new Action<object>(this.WriteTextRunObject)));
            this.objectWriters.Add(typeof(DrawingTextField), new ObjectWriterInfo(31, new Action<object>(this.WriteTextRunObject)));
            this.objectWriters.Add(typeof(ChartTextField), new ObjectWriterInfo(31, new Action<object>(this.WriteTextRunObject)));
            // Codes 32 to 36 go to five single-type entries: gradient stops, adjustable points,
            // shape connections, shape paths and shape guides, each with its own writer.
            this.objectWriters.Add(typeof(DrawingGradientStop), new ObjectWriterInfo(32, new Action<object>(this.WriteDrawingGradientStopObject)));
            this.objectWriters.Add(typeof(AdjustablePoint), new ObjectWriterInfo(33, new Action<object>(this.WriteAdjustablePointObject)));
            this.objectWriters.Add(typeof(ModelShapeConnection), new ObjectWriterInfo(34, new Action<object>(this.WriteShapeConnectionObject)));
            this.objectWriters.Add(typeof(ModelShapePath), new ObjectWriterInfo(35, new Action<object>(this.WriteShapePathObject)));
            this.objectWriters.Add(typeof(ModelShapeGuide), new ObjectWriterInfo(36, new Action<object>(this.WriteShapeGuideObject)));
            // The base DrawingFill is registered alongside its solid, pattern, gradient and blip
            // variants, and all five use code 47. A lookup for typeof(DrawingSolidFill) finds its
            // own key here rather than the DrawingFill entry.
            this.objectWriters.Add(typeof(DrawingFill), new ObjectWriterInfo(47, new Action<object>(this.WriteDrawingFillObject)));
            this.objectWriters.Add(typeof(DrawingSolidFill), new ObjectWriterInfo(47, new Action<object>(this.WriteDrawingFillObject)));
            this.objectWriters.Add(typeof(DrawingPatternFill), new ObjectWriterInfo(47, new Action<object>(this.WriteDrawingFillObject)));
            this.objectWriters.Add(typeof(DrawingGradientFill), new ObjectWriterInfo(47, new Action<object>(this.WriteDrawingFillObject)));
            this.objectWriters.Add(typeof(DrawingBlipFill), new ObjectWriterInfo(47, new Action<object>(this.WriteDrawingFillObject)));
            // The two image types from CYMENEX.Office.Utils share code 48 and
            // WriteOfficeImageObject. They are written with their full namespace, since that
            // namespace has no using directive at the top.
            this.objectWriters.Add(typeof(CYMENEX.Office.Utils.OfficeReferenceImage), new ObjectWriterInfo(48, new Action<object>(this.WriteOfficeImageObject)));
            this.objectWriters.Add(typeof(CYMENEX.Office.Utils.OfficeImageWin), new ObjectWriterInfo(48, new Action<object>(this.WriteOfficeImageObject)));
            // DrawingText3D, DrawingText3DFlatText and Shape3DProperties all map to code 65 and
            // WriteDrawingText3DObject. Shape 3D properties therefore go through the same routine
            // as the 3D text types.
            this.objectWriters.Add(typeof(DrawingText3D), new ObjectWriterInfo(65, new Action<object>(this.WriteDrawingText3DObject)));
            this.objectWriters.Add(typeof(DrawingText3DFlatText), new ObjectWriterInfo(65, new Action<object>(this.WriteDrawingText3DObject)));
            this.objectWriters.Add(typeof(Shape3DProperties), new ObjectWriterInfo(65, new Action<object>(this.WriteDrawingText3DObject)));
            // The two autofit types share code 66. Codes 67 and 68 then go to the underline fill
            // and the stroke underline writers, with one type each.
            this.objectWriters.Add(typeof(DrawingTextAutoFit), new ObjectWriterInfo(66, new Action<object>(this.WriteDrawingTextAutoFitObject)));
            this.objectWriters.Add(typeof(DrawingTextNormalAutoFit), new ObjectWriterInfo(66, new Action<object>(this.WriteDrawingTextAutoFitObject)));
            this.objectWriters.Add(typeof(DrawingUnderlineFill), new ObjectWriterInfo(67, new Action<object>(this.WriteDrawingUnderlineFillObject)));
            this.objectWriters.Add(typeof(DrawingStrokeUnderline), new ObjectWriterInfo(68, new Action<object>(this.WriteDrawingStrokeUnderlineObject)));
            // The five bullet types share code 64, which is lower than the codes 65 to 68
            // registered just above. This is another case where the codes are independent of
            // listing order.
            this.objectWriters.Add(typeof(DrawingBullet), new ObjectWriterInfo(64, new Action<object>(this.WriteDrawingBulletObject)));
            this.objectWriters.Add(typeof(DrawingBulletAutoNumbered), new ObjectWriterInfo(64, new Action<object>(this.WriteDrawingBulletObject)));
            this.objectWriters.Add(typeof(DrawingBulletCharacter), new ObjectWriterInfo(64, new Action<object>(this.WriteDrawingBulletObject)));
            this.objectWriters.Add(typeof(DrawingBulletSizePercentage), new ObjectWriterInfo(64, new Action<object>(this.WriteDrawingBulletObject)));
            this.objectWriters.Add(typeof(DrawingBulletSizePoints), new ObjectWriterInfo(64, new Action<object>(this.WriteDrawingBulletObject)));
            // Tab stops get code 70, one below the color transform code 71 that follows.
            this.objectWriters.Add(typeof(DrawingTextTabStop), new ObjectWriterInfo(70, new Action<object>(this.WriteDrawingTextTabStopObject)));
            // Twenty-eight color transform types, from InverseGammaColorTransform down to
            // TintColorTransform, share code 71 and WriteColorTransformObject.
            // ColorTransformCollection is a separate key at the end of the table, with code 94 and
            // its own writer.
            this.objectWriters.Add(typeof(InverseGammaColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(GammaColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(BlueModulationColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(BlueOffsetColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(BlueColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(GreenModulationColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(GreenOffsetColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(GreenColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(RedModulationColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(RedOffsetColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(RedColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(SaturationModulationColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(SaturationOffsetColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(SaturationColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(LuminanceModulationColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(LuminanceOffsetColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(LuminanceColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(HueModulationColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(HueOffsetColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(HueColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(AlphaModulationColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(AlphaOffsetColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(AlphaColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(GrayscaleColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(InverseColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(ComplementColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(ShadeColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            this.objectWriters.Add(typeof(TintColorTransform), new ObjectWriterInfo(71, new Action<object>(this.WriteColorTransformObject)));
            // Twenty-eight effect types, from DrawingEffect through AlphaBiLevelEffect, share code
            // 72 and WriteDrawingEffectObject. This includes the separate keys Effect and
            // ContainerEffect, so each concrete effect type needs its own line.
            this.objectWriters.Add(typeof(DrawingEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(TransformEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(TintEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(SolidColorReplacementEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(SoftEdgeEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(RelativeOffsetEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(ReflectionEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(PresetShadowEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(OuterShadowEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(LuminanceEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(InnerShadowEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(HSLEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(GlowEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(FillOverlayEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(FillEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(Effect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(DuotoneEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(ContainerEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(ColorChangeEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(BlurEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(BlendEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(BiLevelEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(AlphaReplaceEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(AlphaOutsetEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(AlphaModulateFixedEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(AlphaModulateEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(AlphaInverseEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            this.objectWriters.Add(typeof(AlphaBiLevelEffect), new ObjectWriterInfo(72, new Action<object>(this.WriteDrawingEffectObject)));
            // The six path instruction types (quadratic and cubic Bezier, move, line, close and
            // arc) share code 73 and WritePathInstructionObject.
            this.objectWriters.Add(typeof(PathQuadraticBezier), new ObjectWriterInfo(73, new Action<object>(this.WritePathInstructionObject)));
            this.objectWriters.Add(typeof(PathMove), new ObjectWriterInfo(73, new Action<object>(this.WritePathInstructionObject)));
            this.objectWriters.Add(typeof(PathLine), new ObjectWriterInfo(73, new Action<object>(this.WritePathInstructionObject)));
            this.objectWriters.Add(typeof(PathCubicBezier), new ObjectWriterInfo(73, new Action<object>(this.WritePathInstructionObject)));
            this.objectWriters.Add(typeof(PathClose), new ObjectWriterInfo(73, new Action<object>(this.WritePathInstructionObject)));
            this.objectWriters.Add(typeof(PathArc), new ObjectWriterInfo(73, new Action<object>(this.WritePathInstructionObject)));
            // The pivot types each get their own writer. PivotCache takes 45, PivotTable 42 and
            // PivotField 43, and the entries below take 49 to 62 in listing order.
            // PivotCacheCalculatedItem takes 63.
            this.objectWriters.Add(typeof(PivotCache), new ObjectWriterInfo(45, new Action<object>(this.WritePivotCacheObject)));
            this.objectWriters.Add(typeof(PivotTable), new ObjectWriterInfo(42, new Action<object>(this.WritePivotTableObject)));
            this.objectWriters.Add(typeof(PivotCacheCalculatedItem), new ObjectWriterInfo(63, new Action<object>(this.WritePivotCacheCalculatedItemObject)));
            this.objectWriters.Add(typeof(PivotCacheField), new ObjectWriterInfo(49, new Action<object>(this.WritePivotCacheFieldObject)));
            this.objectWriters.Add(typeof(PivotDataField), new ObjectWriterInfo(50, new Action<object>(this.WritePivotDataFieldObject)));
            this.objectWriters.Add(typeof(PivotField), new ObjectWriterInfo(43, new Action<object>(this.WritePivotFieldObject)));
            this.objectWriters.Add(typeof(PivotItem), new ObjectWriterInfo(51, new Action<object>(this.WritePivotItemObject)));
            this.objectWriters.Add(typeof(PivotFilter), new ObjectWriterInfo(52, new Action<object>(this.WritePivotFilterObject)));
            this.objectWriters.Add(typeof(PivotAreaReference), new ObjectWriterInfo(53, new Action<object>(this.WritePivotAreaReferenceObject)));
            this.objectWriters.Add(typeof(PivotFormat), new ObjectWriterInfo(54, new Action<object>(this.WritePivotFormatObject)));
            this.objectWriters.Add(typeof(PivotConditionalFormat), new ObjectWriterInfo(55, new Action<object>(this.WritePivotConditionalFormatObject)));
            this.objectWriters.Add(typeof(PivotArea), new ObjectWriterInfo(56, new Action<object>(this.WritePivotAreaObject)));
            this.objectWriters.Add(typeof(PivotChartFormat), new ObjectWriterInfo(57, new Action<object>(this.WritePivotChartFormatObject)));
            this.objectWriters.Add(typeof(PivotHierarchy), new ObjectWriterInfo(58, new Action<object>(this.WritePivotHierarchyObject)));
            this.objectWriters.Add(typeof(MemberProperty), new ObjectWriterInfo(59, new Action<object>(this.WriteMemberPropertyObject)));
            this.objectWriters.Add(typeof(ChartPivotFormat), new ObjectWriterInfo(60, new Action<object>(this.WriteChartPivotFormatObject)));
            this.objectWriters.Add(typeof(PivotFieldReference), new ObjectWriterInfo(61, new Action<object>(this.WritePivotFieldReferenceObject)));
            this.objectWriters.Add(typeof(PivotPageField), new ObjectWriterInfo(62, new Action<object>(this.WritePivotPageFieldObject)));
            // Slicer gets code 74. The pivot-based and table-based slicer caches share 75 and
            // WriteSlicerCacheObject, and SlicerCacheItem takes 76.
            this.objectWriters.Add(typeof(Slicer), new ObjectWriterInfo(74, new Action<object>(this.WriteSlicerObject)));
            this.objectWriters.Add(typeof(PivotSlicerCache), new ObjectWriterInfo(75, new Action<object>(this.WriteSlicerCacheObject)));
            this.objectWriters.Add(typeof(TableSlicerCache), new ObjectWriterInfo(75, new Action<object>(this.WriteSlicerCacheObject)));
            this.objectWriters.Add(typeof(SlicerCacheItem), new ObjectWriterInfo(76, new Action<object>(this.WriteSlicerCacheItemObject)));
            // The five timeline types take the consecutive codes 79 to 83, each with its own
            // writer. TimelineFloatingObject above is a different key and goes through the code-19
            // writer instead.
            this.objectWriters.Add(typeof(Timeline), new ObjectWriterInfo(79, new Action<object>(this.WriteTimelineObject)));
            this.objectWriters.Add(typeof(TimelineCache), new ObjectWriterInfo(80, new Action<object>(this.WriteTimelineCacheObject)));
            this.objectWriters.Add(typeof(TimelineState), new ObjectWriterInfo(81, new Action<object>(this.WriteTimelineStateObject)));
            this.objectWriters.Add(typeof(TimelinePivotFilter), new ObjectWriterInfo(82, new Action<object>(this.WriteTimelinePivotFilterObject)));
            this.objectWriters.Add(typeof(TimelineRange), new ObjectWriterInfo(83, new Action<object>(this.WriteTimelineRangeObject)));
            // Thirteen pivot cache record value types share code 44 and
            // WritePivotCacheRecordValueObject. They are the shared-items index value plus a plain
            // and an ordinal variant of six value kinds.
            this.objectWriters.Add(typeof(PivotCacheRecordSharedItemsIndexValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordBooleanValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordDateTimeValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordEmptyValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordNumericValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordErrorValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordCharacterValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordOrdinalBooleanValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordOrdinalDateTimeValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordOrdinalEmptyValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordOrdinalNumericValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordOrdinalErrorValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            this.objectWriters.Add(typeof(PivotCacheRecordOrdinalCharacterValue), new ObjectWriterInfo(44, new Action<object>(this.WritePivotCacheRecordValueObject)));
            // Codes 84 to 89 go to one type each: FormatOverride and the Ex types for axes,
            // series, data points, data labels and chart data.
            this.objectWriters.Add(typeof(FormatOverride), new ObjectWriterInfo(84, new Action<object>(this.WriteFormatOverrideObject)));
            this.objectWriters.Add(typeof(AxisEx), new ObjectWriterInfo(85, new Action<object>(this.WriteAxisExObject)));
            this.objectWriters.Add(typeof(SeriesEx), new ObjectWriterInfo(86, new Action<object>(this.WriteSeriesExObject)));
            this.objectWriters.Add(typeof(DataPointEx), new ObjectWriterInfo(87, new Action<object>(this.WriteDataPointExObject)));
            this.objectWriters.Add(typeof(DataLabelEx), new ObjectWriterInfo(88, new Action<object>(this.WriteDataLabelExObject)));
            this.objectWriters.Add(typeof(ChartDataEx), new ObjectWriterInfo(89, new Action<object>(this.WriteChartDataExObject)));
            // ChartExStringDimension and ChartExNumericDimension are the only types that reach the
            // same writer through two different codes, 90 and 91. WriteChartExDataDimensionObject
            // receives only the object, so the distinguishing code lives in the entry, not in the
            // call.
            this.objectWriters.Add(typeof(ChartExStringDimension), new ObjectWriterInfo(90, new Action<object>(this.WriteChartExDataDimensionObject)));
            this.objectWriters.Add(typeof(ChartExNumericDimension), new ObjectWriterInfo(91, new Action<object>(this.WriteChartExDataDimensionObject)));
            // ChartExDataLevel takes 92 with its own writer.
            this.objectWriters.Add(typeof(ChartExDataLevel), new ObjectWriterInfo(92, new Action<object>(this.WriteChartExDataLevelObject)));
            // DrawingColor takes 93 and ColorTransformCollection takes 94. These leave
            // ThreadedComment's 95 as the highest code in the 1 to 95 range used by this table.
            this.objectWriters.Add(typeof(DrawingColor), new ObjectWriterInfo(93, new Action<object>(this.WriteDrawingColorObject)));
            this.objectWriters.Add(typeof(ColorTransformCollection), new ObjectWriterInfo(94, new Action<object>(this.WriteColorTransformCollectionObject)));
        }
    }
}
