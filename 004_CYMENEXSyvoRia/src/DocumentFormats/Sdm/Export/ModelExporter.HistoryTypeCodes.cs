/*
 * Builds the lookup that maps each undo-history item type the exporter handles to a fixed integer
 * code. CreateHistoryTypeCodes puts a new Dictionary<Type, int> into the shared historyTypeCodes
 * field and adds most item types directly, each with its own number. It then calls
 * RegisterUndoableCollectionHistoryItems once per collection element type, passing a base number.
 * The class also implements IHistoryWriter and many visitor interfaces, but this part only fills
 * the lookup and writes nothing. The table must be built before anything reads historyTypeCodes,
 * and because codes are not added in ascending order, a new number has to be checked against every
 * code already used in this method.
 */
#region Using Directives
using System;
using System.Collections.Generic;

using CYMENEX.Office.History;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Utils.DataAccess;

using _Range = CYMENEX.SyvoRia.Model.CellRange;
using _ModelSparkline = CYMENEX.SyvoRia.Model.ModelSparkline;
using _MemberProperty = CYMENEX.SyvoRia.Model.MemberProperty;
using _Comment = CYMENEX.SyvoRia.Model.Comment;
using _SlicerCache = CYMENEX.SyvoRia.Model.SlicerCache;
using _CYMENEX = CYMENEX;
#endregion

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
    public partial class ModelExporter :
            CYMENEX.SyvoRia.Model.IChartTextVisitor,
            CYMENEX.SyvoRia.Model.IAxisVisitor,
            CYMENEX.SyvoRia.Model.IChartViewVisitor,
            CYMENEX.SyvoRia.Model.ISeriesVisitor,
            CYMENEX.SyvoRia.Model.IDataReferenceVisitor,
            CYMENEX.Office.Drawing.IDrawingEffectVisitor,
            CYMENEX.Office.Drawing.IColorTransformVisitor,
            CYMENEX.Office.Drawing.IDrawingFillVisitor,
            CYMENEX.Office.Drawing.IDrawingText3DVisitor,
            CYMENEX.Office.DrawingML.IDrawingTextAutoFitVisitor,
            CYMENEX.Office.Drawing.IDrawingBulletVisitor,
            CYMENEX.Office.Drawing.IDrawingTextRunVisitor,
            CYMENEX.Office.Drawing.IPathInstructionWalker,
            CYMENEX.SyvoRia.Model.IDrawingObjectVisitor,
            CYMENEX.SyvoRia.Model.IChainPrecedentVisitor,
            CYMENEX.Office.History.IHistoryWriter,
            CYMENEX.SyvoRia.Model.IPivotCacheRecordValueVisitor,
            CYMENEX.SyvoRia.Model.IPivotCellDataFieldCalculationInfoVisitor {

        #region Serialization primitives
        /// <summary>
        /// Fills historyTypeCodes in two phases: explicit Add calls for concrete item types, then
        /// one generic helper call per collection element type. Dictionary.Add throws
        /// ArgumentException when the same Type key is added twice, so each type may appear only
        /// once across both phases; a repeated entry makes the whole method throw rather than keep
        /// either number. The dictionary does not check values, so two types given the same code
        /// are accepted silently and would share that number wherever it is used.
        /// </summary>
        private void CreateHistoryTypeCodes() {
            // A new instance is assigned on every call, so running the method again discards the
            // earlier table and rebuilds it from scratch rather than adding to it; nothing
            // registered outside this method survives a rebuild.
            historyTypeCodes = new Dictionary<Type, int>();
            // A closed generic type is a key of its own, so IndexChangedHistoryItem over the
            // SyvoRia Model change-action type (330) and the same generic over the DrawingML
            // change-action type (990, below) are two entries. Registering one does not cover the
            // other, and any other type argument would need its own line.
            historyTypeCodes.Add(typeof(IndexChangedHistoryItem<CYMENEX.SyvoRia.Model.DocumentModelChangeActions>), 330);
            // CompositeHistoryItem is given 0, which is also default(int). A TryGetValue lookup
            // that misses sets its out value to 0 as well, so a caller must test the bool result
            // and not the number to tell this type from an unregistered one.
            historyTypeCodes.Add(typeof(CompositeHistoryItem), 0);
            // The three page-break items from the imported History namespace take 59 to 61; the
            // range-removing, range-inserting and copy page-break items further down continue the
            // run at 62 to 64.
            historyTypeCodes.Add(typeof(PageBreakInsertHistoryItem), 59);
            historyTypeCodes.Add(typeof(PageBreakRemoveAtHistoryItem), 60);
            historyTypeCodes.Add(typeof(PageBreakClearHistoryItem), 61);

            // The DrawingML change-action variant is reached through the _CYMENEX alias, which
            // names the top-level namespace, so the path resolves from the root whatever nested
            // namespace the code sits in.
            historyTypeCodes.Add(typeof(IndexChangedHistoryItem<_CYMENEX.Office.DrawingML.DocumentModelChangeActions>), 990);
            // From here to the paragraph-options item the codes run 1 to 38 in the order they are
            // added. Blip items take 1 to 8: embedded change 1, link change 2, compression state
            // 3, image change 4, source rectangle 5, fill rectangle 6, blip fill info 7 and tile
            // info 8.
            historyTypeCodes.Add(typeof(DrawingBlipEmbeddedChangeHistoryItem), 1);
            historyTypeCodes.Add(typeof(DrawingBlipLinkChangeHistoryItem), 2);
            historyTypeCodes.Add(typeof(DrawingBlipCompressionStateHistoryItem), 3);
            historyTypeCodes.Add(typeof(DrawingBlipImageChangeHistoryItem), 4);
            historyTypeCodes.Add(typeof(SourceRectangleHistoryItem), 5);
            historyTypeCodes.Add(typeof(FillRectangleHistoryItem), 6);
            historyTypeCodes.Add(typeof(DrawingBlipFillInfoIndexChangeHistoryItem), 7);
            historyTypeCodes.Add(typeof(DrawingBlipTileInfoIndexChangeHistoryItem), 8);
            // Fill items continue the run: pattern type 9, gradient stop position 10, gradient
            // tile rect 11, gradient fill rect 12 and the general drawing fill property 13.
            historyTypeCodes.Add(typeof(PatternTypePropertyChangedHistoryItem), 9);
            historyTypeCodes.Add(typeof(GradientStopPositionPropertyChangedHistoryItem), 10);
            historyTypeCodes.Add(typeof(GradientTileRectPropertyChangedHistoryItem), 11);
            historyTypeCodes.Add(typeof(GradientFillRectPropertyChangedHistoryItem), 12);
            historyTypeCodes.Add(typeof(DrawingFillPropertyChangedHistoryItem), 13);
            // Scene 3D items take 14 to 17 (vector coordinate, properties info, camera rotation,
            // light rig rotation). The three container-effect items that follow take 18 to 20.
            historyTypeCodes.Add(typeof(Scene3DVectorCoordinateChangeHistoryItem), 14);
            historyTypeCodes.Add(typeof(Scene3DPropertiesInfoIndexChangeHistoryItem), 15);
            historyTypeCodes.Add(typeof(Scene3DCameraRotationInfoIndexChangeHistoryItem), 16);
            historyTypeCodes.Add(typeof(Scene3DLightRigRotationInfoIndexChangeHistoryItem), 17);
            historyTypeCodes.Add(typeof(DrawingContainerEffectNameChangedHistoryItem), 18);
            historyTypeCodes.Add(typeof(DrawingContainerEffectTypeChangedHistoryItem), 19);
            historyTypeCodes.Add(typeof(DrawingContainerEffectHasEffectsListChangedHistoryItem), 20);
            // The namespace-qualified name picks the ModelAdjustableRectHistoryItem in
            // CYMENEX.Office.Drawing, with code 21, so the key does not depend on which imported
            // namespace an unqualified name would resolve to.
            historyTypeCodes.Add(typeof(CYMENEX.Office.Drawing.ModelAdjustableRectHistoryItem), 21);
            // Text run, text field, font, paragraph, spacing, bullet and inset items take 22 to 32
            // in order. For example, the font string item gets 25 and the font byte item 26, so
            // the two font variants stay distinct keys with adjacent codes.
            historyTypeCodes.Add(typeof(DrawingTextRunTextPropertyChangedHistoryItem), 22);
            historyTypeCodes.Add(typeof(DrawingTextFieldIdPropertyChangedHistoryItem), 23);
            historyTypeCodes.Add(typeof(DrawingTextFieldTypePropertyChangedHistoryItem), 24);
            historyTypeCodes.Add(typeof(DrawingTextFontStringChangedHistoryItem), 25);
            historyTypeCodes.Add(typeof(DrawingTextFontByteChangedHistoryItem), 26);
            historyTypeCodes.Add(typeof(DrawingTextParagraphInfoIndexChangeHistoryItem), 27);
            historyTypeCodes.Add(typeof(DrawingTextSpacingInfoIndexChangeHistoryItem), 28);
            historyTypeCodes.Add(typeof(DrawingTextParagraphPropertiesBulletChangedHistoryItem), 29);
            historyTypeCodes.Add(typeof(DrawingTextInsetChangeHistoryItem), 30);
            historyTypeCodes.Add(typeof(DrawingTextInsetHasValuesChangeHistoryItem), 31);
            historyTypeCodes.Add(typeof(DrawingTextBodyPropertiesText3DChangedHistoryItem), 32);

            // The auto-fit change keeps 33, between the 3D text item (32) and the underline items
            // (34 and 35), so the block from 1 to 38 has no gap.
            historyTypeCodes.Add(typeof(DrawingTextBodyPropertiesAutoFitChangedHistoryItem), 33);

            // Underline stroke 34, underline fill 35, language 36, bookmark 37 and paragraph
            // options 38 close the direct drawing-text run. The next free code in sequence, 39,
            // goes to the data-component block below.
            historyTypeCodes.Add(typeof(DrawingStrokeUnderlineChangedHistoryItem), 34);
            historyTypeCodes.Add(typeof(DrawingUnderlineFillChangedHistoryItem), 35);
            historyTypeCodes.Add(typeof(DrawingLanguageChangedHistoryItem), 36);
            historyTypeCodes.Add(typeof(DrawingTextCharacterPropertiesBookmarkChangedHistoryItem), 37);
            historyTypeCodes.Add(typeof(DrawingTextParagraphOptionsChangedHistoryItem), 38);

            // The data-source and query management items take 39 to 43 as one run. Code 44 goes to
            // the chart-series item that follows.
            historyTypeCodes.Add(typeof(DataComponentInfoAddHistoryItem), 39);
            historyTypeCodes.Add(typeof(SelectDataSourceHistoryItem), 40);
            historyTypeCodes.Add(typeof(ManageQueriesHistoryItem), 41);
            historyTypeCodes.Add(typeof(ManageRelationsHistoryItem), 42);
            historyTypeCodes.Add(typeof(ManageDataSourcesHistoryItem), 43);

            // These three Model items are written with full namespaces and take 44, 45 and 46,
            // continuing the sequence from the data-source block.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.ChangeChartSeriesHistoryItem), 44);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.TableSavedDescriptionsHistoryItem), 45);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.TableSavedDescriptionsBeforeOperationHistoryItem), 46);
            // The array formula items pair a high code for each "Before" item with a low code for
            // the matching "After" item: range-and-expression before 1032 and after 47, range
            // before 1031 and after 48, expression alone 1030. Because the pairs do not share a
            // numeric pattern, each code has to be looked up in this table, not derived from its
            // partner.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.ArrayFormulaBeforeRangeAndExpressionChangedHistoryItem), 1032);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.ArrayFormulaAfterRangeAndExpressionChangedHistoryItem), 47);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.ArrayFormulaBeforeRangeChangedHistoryItem), 1031);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.ArrayFormulaAfterRangeChangedHistoryItem), 48);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.ArrayFormulaExpressionChangedHistoryItem), 1030);
            // The collection-level before/after range items take 1016 and 1017. They sit between
            // the bases 1010 (ArrayFormula) and 1020 (DefinedName) passed to the helper further
            // down, so choosing a new base or direct code near them has to leave 1016 and 1017
            // untouched.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.ArrayFormulaCollectionBeforeRangeChangedHistoryItem), 1016);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.ArrayFormulaCollectionAfterRangeChangedHistoryItem), 1017);
            // Pivot table style, pivot state, shared item and calculation setting items take 49 to
            // 58 in order. The sequence then skips 59 to 61, which the page-break items at the top
            // already hold.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangePivotTableStyleInfoStyleNameHistoryItem), 49);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangePivotTableStyleInfoBooleanHistoryItem), 50);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.MarkupPivotTablesForInvalidateFormatCacheHistoryItem), 51);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotTableStateHistoryItem), 52);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotTableResetFieldItemsHistoryItem), 53);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotCacheAddSharedItemHistoryItem), 54);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotCacheRemoveSharedItemHistoryItem), 55);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CalculationIterationsEnabledHistoryItem), 56);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CalculationPrecisionAsDisplayedHistoryItem), 57);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.MarkupDependentsForRecalculationHistoryItem), 58);
            // Page-break range removing, range inserting and copy take 62, 63 and 64, continuing
            // the run begun by the three page-break items at 59 to 61.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PageBreakRangeRemovingHistoryItem), 62);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PageBreakRangeInsertingHistoryItem), 63);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PageBreakCopyHistoryItem), 64);
            // Chart insertion takes 65 in the low run, but resetting the chart presenter takes
            // 1190. That value lies between the helper bases 1180 (ColorTransformCollection) and
            // 1200 (ThreadedComment) registered later.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartInsertedHistoryItem), 65);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartResetPresenterHistoryItem), 1190);
            // The chart property items from chart style through the data format code take 66 to
            // 107, then 108 to 123, each one above the line before, except for the data-labels
            // range item, which is placed out of sequence.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartStylePropertyChangedHistoryItem), 66);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.LegendOverlayPropertyChangedHistoryItem), 67);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.LegendVisiblePropertyChangedHistoryItem), 68);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.LegendPositionPropertyChangedHistoryItem), 69);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.LegendEntryDeletePropertyChangedHistoryItem), 70);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ManualLayoutLeftPropertyChangedHistoryItem), 71);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ManualLayoutTopPropertyChangedHistoryItem), 72);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ManualLayoutWidthPropertyChangedHistoryItem), 73);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ManualLayoutHeightPropertyChangedHistoryItem), 74);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ManualLayoutTargetPropertyChangedHistoryItem), 75);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SurfaceOptionsThicknessPropertyChangedHistoryItem), 76);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PictureOptionsStackUnitPropertyChangedHistoryItem), 77);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ColorMapOverridePropertyChangedHistoryItem), 78);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ColorMapOverrideIsDefinedPropertyChangedHistoryItem), 79);
            // Axis items take 80 to 85: crosses value 80, position 81, tick label skip 82, tick
            // mark skip 83, major unit 84 and minor unit 85.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AxisCrossesValuePropertyChangedHistoryItem), 80);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AxisPositionPropertyChangedHistoryItem), 81);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AxisTickLabelSkipPropertyChangedHistoryItem), 82);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AxisTickMarkSkipPropertyChangedHistoryItem), 83);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AxisMajorUnitPropertyChangedHistoryItem), 84);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AxisMinorUnitPropertyChangedHistoryItem), 85);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TitleOptionsOverlayPropertyChangedHistoryItem), 86);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartTextPropertyChangedHistoryItem), 87);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartTextPlainTextPropertyChangedHistoryItem), 88);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartTextRunTextPropertyChangedHistoryItem), 89);
            // The chart view and per-chart-type items take 90 to 102, from axes 90 and gap width
            // 91 to the of-pie split type at 102. Bar, radar, scatter, doughnut and bubble
            // settings each get their own key, not one shared chart-view entry.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartViewAxesPropertyChangedHistoryItem), 90);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartViewGapWidthPropertyChangedHistoryItem), 91);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BarChartOverlapPropertyChangedHistoryItem), 92);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BarChartShapePropertyChangedHistoryItem), 93);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartViewGapDepthPropertyChangedHistoryItem), 94);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartViewFirstSliceAnglePropertyChangedHistoryItem), 95);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.RadarChartStylePropertyChangedHistoryItem), 96);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ScatterChartStylePropertyChangedHistoryItem), 97);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DoughnutChartHoleSizePropertyChangedHistoryItem), 98);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BubbleScalePropertyChangedHistoryItem), 99);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.OfPieSecondPieSizePropertyChangedHistoryItem), 100);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.OfPieSplitPosPropertyChangedHistoryItem), 101);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.OfPieSplitTypePropertyChangedHistoryItem), 102);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.InvertIfNegativePropertyChangedHistoryItem), 103);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SeriesIndexPropertyChangedHistoryItem), 104);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SeriesOrderPropertyChangedHistoryItem), 105);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SeriesArgumentsPropertyChangedHistoryItem), 106);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SeriesValuesPropertyChangedHistoryItem), 107);
            // The data-labels range item is added among the series items but uses 219, so the run
            // goes from 107 on the line above straight to 108 on the line below. The position of
            // an Add has no effect on its code, since only the key/value pair is stored.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SeriesDataLabelsRangePropertyChangedHistoryItem), 219);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BarSeriesShapePropertyChangedHistoryItem), 108);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PieSeriesExplosionPropertyChangedHistoryItem), 109);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SeriesSmoothPropertyChangedHistoryItem), 110);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BubbleSizePropertyChangedHistoryItem), 111);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.Bubble3DPropertyChangedHistoryItem), 112);
            // Data point bubble-3D (113) and explosion (114) are separate keys from the
            // series-level bubble-3D (112) and pie explosion (109) items above, so a change at
            // either level is looked up under its own type.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DataPointBubble3DPropertyChangedHistoryItem), 113);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DataPointExplosionPropertyChangedHistoryItem), 114);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.MarkerSymbolPropertyChangedHistoryItem), 115);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.MarkerSizePropertyChangedHistoryItem), 116);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DataLabelSeparatorPropertyChangedHistoryItem), 117);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ErrorBarsMinusPropertyChangedHistoryItem), 118);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ErrorBarsPlusPropertyChangedHistoryItem), 119);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ErrorBarsValuePropertyChangedHistoryItem), 120);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TrendlineNamePropertyChangedHistoryItem), 121);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartDataFormatCodePropertyChangedHistoryItem), 122);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartsRowColumnVisibilityChangedHistoryItem), 123);

            // Defined-name changes to name, comment, hidden flag and expression take 124 to 127.
            // The inner flag and the reallocation of dependent cells take 208 and 217, outside
            // that run.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DefinedNameChangeNameHistoryItem), 124);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DefinedNameChangeCommentHistoryItem), 125);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DefinedIsHiddenChangeIsHiddenHistoryItem), 126);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DefinedNameExpressionChangedHistoryItem), 127);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DefinedNameIsInnerChangedHistoryItem), 208);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DefinedNameReallocateDependentCellsHistoryItem), 217);

            // Chartsheet chart replacement takes 218, next to the defined-name reallocation code
            // 217 and the data-labels range code 219.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChartsheetChartReplacedHistoryItem), 218);

            // Conditional formatting items take 128 to 145. The timeline filter item (209) is
            // added in the middle of this group but does not use a number from the run, so the
            // codes are unbroken from 136 to 137.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingCellRangeHistoryItem), 128);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingColorChangeHistoryItem), 129);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingValueChangeHistoryItem), 130);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingFormatIndexChangeHistoryItem), 131);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingIndexChangeHistoryItem), 132);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingPriorityChangeHistoryItem), 133);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.RemoveInsertNoApiInvalidationConditionalFormattingHistoryItem), 134);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingAverageConditionHistoryItem), 135);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingExpressionConditionHistoryItem), 136);

            // Timeline filter takes 209, between the defined-name inner flag (208) and the
            // assign-value item (210).
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TimelineFilterHistoryItem), 209);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingRangeConditionHistoryItem), 137);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingRankConditionHistoryItem), 138);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingSpecialConditionHistoryItem), 139);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingTextConditionHistoryItem), 140);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingTimePeriodConditionHistoryItem), 141);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingAverageStdDevHistoryItem), 142);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingRankRankHistoryItem), 143);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingValueBasedValueHistoryItem), 144);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConditionalFormattingValueBasedValue2HistoryItem), 145);

            // Hyperlink display text, tooltip, reference and external flag take 146 to 149. The
            // target URI item takes 911, next to the pivot data field show-data-as item at 910.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.HyperlinkChangeDisplayTextHistoryItem), 146);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.HyperlinkChangeTooltipTextHistoryItem), 147);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.HyperlinkChangeReferenceHistoryItem), 148);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.HyperlinkChangeIsExternalHistoryItem), 149);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.HyperlinkChangeTargetUriHistoryItem), 911);

            // Drawing object index, position, id, name, insertion, removal and z-order items take
            // 150 to 162. The anchor-data setters then start at 164; no Add in this method uses
            // 163.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DrawingObjectIndexChangeHistoryItem), 150);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeDrawingObjectStartingPositionHistoryItem), 151);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeDrawingObjectEndingPositionHistoryItem), 152);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DrawingObjectMoveAbsoluteHistoryItem), 153);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeDrawingObjectIdHistoryItem), 154);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeDrawingObjectNameHistoryItem), 155);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PictureInsertedHistoryItem), 156);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PictureAtAbsoluteCoordinatesInsertedHistoryItem), 157);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DrawingRemoveAtHistoryItem), 158);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetZOrderHistoryItem), 159);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ZOrderNormalizeHistoryItem), 160);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.InvalidateAnchorDataByColumnHistoryItem), 161);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.InvalidateAnchorDataByRowHistoryItem), 162);

            // Anchor-data width, height, X and Y coordinates, anchor type, resizing behaviour and
            // invalidation take 164 to 170 in order.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetAnchorDataWidthHistoryItem), 164);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetAnchorDataHeightHistoryItem), 165);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetAnchorDataCoordinateXHistoryItem), 166);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetAnchorDataCoordinateYHistoryItem), 167);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetAnchorDataAnchorTypeHistoryItem), 168);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetAnchorDataResizingBehaviourHistoryItem), 169);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.InvalidateAnchorDataPropertiesHistoryItem), 170);

            // Connection shape start/end connect and disconnect, and connection type, take 171 to
            // 175. Shape insertion takes 176, and grouping and ungrouping take 179 and 180; no Add
            // here uses 177 or 178.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConnectionShapeStartConnectHistoryItem), 171);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConnectionShapeEndConnectHistoryItem), 172);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConnectionShapeStartDisconnectHistoryItem), 173);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConnectionShapeEndDisconnectHistoryItem), 174);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ConnectionShapeTypeHistoryItem), 175);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ShapeInsertedHistoryItem), 176);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.GroupShapesHistoryItem), 179);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.UngroupShapesHistoryItem), 180);
            // Comment author, reference and run-text changes, and the run add, clear, remove-at
            // and insert items, take 181 to 187. These keys are separate from the undoable
            // collection entries registered for the comment type with base 420.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CommentChangeAuthorIdHistoryItem), 181);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CommentChangeReferenceHistoryItem), 182);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CommentChangeRunTextHistoryItem), 183);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CommentRunAddHistoryItem), 184);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CommentRunClearHistoryItem), 185);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CommentRunRemoveAtHistoryItem), 186);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CommentRunInsertHistoryItem), 187);

            // Sort condition and sort state items take 188 to 191; the auto-filter items continue
            // from 192.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeSortConditionSortReferenceHistoryItem), 188);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SortConditionDeleteHistoryItem), 189);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SortConditionInsertHistoryItem), 190);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeSortStateSortRangeHistoryItem), 191);

            // Auto-filter range, column insert, delete and id take 192 to 195. The custom filter
            // and blank-filter items take 196 to 199. The column info and differential format
            // index items are registered later at 248 and 249.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeAutoFilterRangeHistoryItem), 192);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AutoFilterColumnInsertHistoryItem), 193);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AutoFilterColumnDeleteHistoryItem), 194);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AutoFilterColumnIdHistoryItem), 195);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CustomFilterCriterionAndHistoryItem), 196);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CustomFilterInsertHistoryItem), 197);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CustomFilterRemoveHistoryItem), 198);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.FilterCriteriaFilterByBlankHistoryItem), 199);

            // Cell value and formula changes take 200 to 205, except assign-value, which is listed
            // second but takes 210. Merge and unmerge take 206 and 207.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CellValueChangedHistoryItem), 200);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AssignValueHistoryItem), 210);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CellFormulaChangedHistoryItem), 201);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CellFormulaChangedOnSavedDataHistoryItem), 202);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CellFormulaModifiedHistoryItem), 203);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CellValueReplacedWithFormulaHistoryItem), 204);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CellFormulaReplacedWithValueHistoryItem), 205);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CellMergeHistoryItem), 206);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CellUnMergeHistoryItem), 207);

            // Merged-cell collection range insertion and removal take 212 and 213; the references
            // collection pair takes 214 and 215.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.MergedCellCollectionRangeInsertionHistoryItem), 212);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.MergedCellCollectionRangeRemovalHistoryItem), 213);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ReferencesCollectionRangeInsertionHistoryItem), 214);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ReferencesCollectionRangeRemovalHistoryItem), 215);

            // The byte-packed and int-packed value setters take 226 and 227, following the default
            // row height items at 223 to 225 and preceding the row height items at 228.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetBytePackedValuesHistoryItem), 226);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetIntPackedValuesHistoryItem), 227);

            // Row height settings are numbered out of listing order: row height 228, custom flag
            // 229, custom height 230, default row height 223 to 225 and default column width 222.
            // With the rows above, the run from 222 to 236 has no gap.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetRowHeightHistoryItem), 228);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetIsCustomRowHeightHistoryItem), 229);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetCustomRowHeightHistoryItem), 230);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetDefaultRowHeightHistoryItem), 223);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetIsCustomDefaultRowHeightHistoryItem), 224);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetCustomDefaultRowHeightHistoryItem), 225);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SetDefaultColumnWidthHistoryItem), 222);

            // Column cell format, column width and column info index changes take 231 to 233; cell
            // style format index takes 234.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ColumnCellFormatIndexChangeHistoryItem), 231);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ColumnWidthIndexChangeHistoryItem), 232);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ColumnInfoIndexChangeHistoryItem), 233);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.CellStyleFormatIndexChangeHistoryItem), 234);

            // Data validation range and expression changes take 235 and 236. The range
            // insert/remove items that follow start at 240.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeDataValidationRangeHistoryItem), 235);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeDataValidationExpressionHistoryItem), 236);

            // From here through the cell-tags cleared item the codes run 240 to 281 in order, with
            // one exception: the scenario input cell reference item below is taken from the Model
            // namespace and uses 901.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.RangeInsertedAfterHistoryItem), 240);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.RangeRemovedAfterHistoryItem), 241);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ShiftCellsUpHistoryItem), 242);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ShiftCellsDownHistoryItem), 243);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DocumentFormulasChangedBeforeHistoryItem), 244);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.DocumentFormulasChangedAfterHistoryItem), 245);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.RangeRemovedBeforeHistoryItem), 246);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.RangeInsertedBeforeHistoryItem), 247);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AutoFilterColumnInfoIndexChangeHistoryItem), 248);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.AutoFilterColumnDifferentialFormatIndexChangeHistoryItem), 249);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.FormulaDataExpressionPropertyChangedHistoryItem), 250);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.VmlClientDataCameraPictureFormulaChangedHistoryItem), 251);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.VmlClientDataListItemsSourceRangeFormulaChangedHistoryItem), 252);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.VmlClientDataLinkedFormulaChangedHistoryItem), 253);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.VmlClientDataFormulaMacroChangedHistoryItem), 254);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ExternalLinkInsertHistoryItem), 255);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ExternalLinkRemovedHistoryItem), 256);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SharedFormulaRangeChangedHistoryItem), 257);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SharedFormulaExpressionChangedHistoryItem), 258);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SharedFormulaExpressionAndRangeChangedHistoryItem), 259);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SparklineGroupExpressionHistoryItem), 260);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SparklineGroupColorsHistoryItem), 261);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SparklineExpressionHistoryItem), 262);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SparklinePositionHistoryItem), 263);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.IgnoredErrorRangeChangedHistoryItem), 264);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ScenarioRangeChangedHistoryItem), 265);
            // This type is resolved from CYMENEX.SyvoRia.Model, not the History namespace like its
            // neighbours, and it takes 901. The run therefore resumes at 266 on the next line
            // without using a number.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.ScenarioInputCellReferenceHistoryItem), 901);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.HFPictureCollectionAddHistoryItem), 266);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.HFPictureCollectionRemoveHistoryItem), 267);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangingTableTotalsRowHistoryItem), 268);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BoundedRangeRowVisibilityChangedHistoryItem), 269);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BoundedRangeMovedHistoryItem), 270);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BoundedRangeBeforeCutRangeOperationHistoryItem), 271);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BoundedRangeAfterCutRangeOperationHistoryItem), 272);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BoundedRangeRowsInsertedHistoryItem), 273);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.BoundedRangeRowsRemovedHistoryItem), 274);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SpreadsheetColumnInsertedHistoryItem), 275);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SpreadsheetColumnRangeRemovedHistoryItem), 276);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SpreadsheetColumnsOffsetHistoryItem), 277);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SpreadsheetColumnStartIndexChangedHistoryItem), 278);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SpreadsheetColumnRangeClearedHistoryItem), 279);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SpreadsheetCellTagsChangedHistoryItem), 280);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SpreadsheetCellTagsClearedHistoryItem), 281);
            // Cell-tag range removal and lock take 320 and 321, after the custom editor range item
            // at 318 and the input cell removal item at 319.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SpreadsheetCellTagsRangeRemovedHistoryItem), 320);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SpreadsheetCellTagsLockHistoryItem), 321);

            // Shared formula add and remove, the empty operation and the table column, range,
            // name, header, totals and formula items take 282 to 295 in order.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SharedFormulaAddHistoryItem), 282);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.SharedFormulaRemoveHistoryItem), 283);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.EmptyOperationHistoryItem), 284);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableInsertColumnHistoryItem), 285);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableColumnRemoveAtHistoryItem), 286);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeTableRangeHistoryItem), 287);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeTableDisplayNameHistoryItem), 288);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeTableColumnNameHistoryItem), 289);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeTableColumnNamesHistoryItem), 290);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeTableHasHeadersPropertyHistoryItem), 291);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ChangeTableHasTotalsPropertyHistoryItem), 292);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableColumnTotalsRowLabelHistoryItem), 293);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableColumnTotalsRowFunctionHistoryItem), 294);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableColumnFormulaHistoryItem), 295);

            // Table style element, table column and table index-change items take 296 to 305. The
            // table style items continue to 310, then resume at 313 to 316; no Add here uses 311
            // or 312.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleElementFormatStripeSizeInfoIndexChangeHistoryItem), 296);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleElementFormatDifferentialFormatIndexChangeHistoryItem), 297);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableColumnCellFormatIndexChangeHistoryItem), 298);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableColumnDifferentialFormatIndexChangeHistoryItem), 299);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableColumnInfoApplyFlagsIndexChangeHistoryItem), 300);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableInfoIndexChangeHistoryItem), 301);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableDifferentialFormatIndexChangeHistoryItem), 302);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableCellFormatIndexChangeHistoryItem), 303);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableBorderFormatIndexChangeHistoryItem), 304);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableApplyFlagsIndexChangeHistoryItem), 305);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleHistoryItem), 306);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleChangeNameHistoryItem), 307);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleChangeTableTypeHistoryItem), 308);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleCollectionAddHistoryItem), 309);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleCollectionRemoveHistoryItem), 310);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleCollectionSetDefaultTableStyleHistoryItem), 313);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleCollectionSetDefaultPivotStyleHistoryItem), 314);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleCollectionHasDefaultTableStyleNameHistoryItem), 315);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.TableStyleCollectionHasDefaultPivotStyleNameHistoryItem), 316);

            // Table format cache markup takes 317. The custom in-place editor item at 318 is taken
            // from the SyvoRia.Internal namespace, so its full path is needed to name it.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.MarkupTablesForInvalidateFormatCacheHistoryItem), 317);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Internal.CustomCellInplaceEditorRangeChangedHistoryItem), 318);

            // The key is a nested type declared inside InputCellCollection, so the outer class
            // name is part of the type path. Code 319 is not tied to the input cell base 640
            // passed to the helper below.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.InputCellCollection.InputCellCollectionRemoveAtHistoryItem), 319);

            // Only the bool closed forms of the run-length collection items are registered, at 331
            // to 336. Any of these generics closed over another type argument is a different Type
            // and has no entry here.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.UndoableRleCollectionSetValueHistoryItem<bool>), 331);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.UndoableRleCollectionSetRangeValueHistoryItem<bool>), 332);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.UndoableRleCollectionSetRangeHistoryItem<bool>), 333);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.UndoableRleCollectionInsertValueHistoryItem<bool>), 334);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.UndoableRleCollectionInsertRangeHistoryItem<bool>), 335);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.UndoableRleCollectionRemoveRangeHistoryItem<bool>), 336);


            // The shiftable collection items are registered for ICell at 337 to 340 (set, remove,
            // shift down, shift up). The indexed-access variants for Row follow at 341 to 344, in
            // the same operation order, which ends the low run just below the first helper base,
            // 350.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.ShiftableCollectionSetItemHistoryItem<ICell>), 337);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.ShiftableCollectionRemoveHistoryItem<ICell>), 338);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.ShiftableCollectionShiftDownHistoryItem<ICell>), 339);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.ShiftableCollectionShiftUpHistoryItem<ICell>), 340);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.ShiftableCollectionIndexedAccessSetItemHistoryItem<Row>), 341);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.ShiftableCollectionIndexedAccessRemoveHistoryItem<Row>), 342);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.ShiftableCollectionIndexedAccessShiftDownHistoryItem<Row>), 343);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Utils.ShiftableCollectionIndexedAccessShiftUpHistoryItem<Row>), 344);

            // Action items over single value types take 879 to 892 in order: int 879, uint 880,
            // nullable int 881, long 882, nullable long 883, string 884, boolean 885, nullable
            // boolean 886, byte 887, float 888, double 889, then the adjustable coordinate, angle
            // and point at 890 to 892.
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionIntHistoryItem), 879);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionUIntHistoryItem), 880);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionNullableIntHistoryItem), 881);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionLongHistoryItem), 882);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionNullableLongHistoryItem), 883);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionStringHistoryItem), 884);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionBooleanHistoryItem), 885);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionNullableBooleanHistoryItem), 886);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionByteHistoryItem), 887);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionFloatHistoryItem), 888);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionDoubleHistoryItem), 889);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionAdjustableCoordinateHistoryItem), 890);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionAdjustableAngleHistoryItem), 891);
            historyTypeCodes.Add(typeof(CYMENEX.Office.History.ActionAdjustablePointHistoryItem), 892);
            // The three Action items for pivot cache, cell range and parsed expression continue at
            // 893 to 895 but come from the SyvoRia Model History namespace, not the Office History
            // namespace used by the value-type variants.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ActionPivotCacheHistoryItem), 893);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ActionCellRangeHistoryItem), 894);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ActionParsedExpressionHistoryItem), 895);

            // Form control formula items take 898 to 900. The direct codes from 879 to 911 are
            // fixed values and are not derived from the helper base 870 given to DateGrouping.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.FormControlPropertiesFormulaMacroHistoryItem), 898);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.FormControlPropertiesListItemsSourceRangeFormulaHistoryItem), 899);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.FormControlPropertiesLinkedFormulaHistoryItem), 900);

            // Pivot table location shift, range, page-fields range and whole range take 903 to
            // 906. The pivot cache refresh date and group-by items take 907 and 908, and the data
            // field subtotal and show-data-as items take 909 and 910.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotTableLocationShiftRangeHistoryItem), 903);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotTableLocationRangeHistoryItem), 904);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotTableLocationPageFieldsRangeHistoryItem), 905);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotTableLocationWholeRangeHistoryItem), 906);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotCacheRefreshedDateHistoryItem), 907);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotCacheRangeGroupByHistoryItem), 908);

            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotDataFieldSubtotalHistoryItem), 909);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.PivotDataFieldShowDataAsHistoryItem), 910);

            // Shape path fill mode and guide formula fill the gap at 896 and 897, between the
            // parsed-expression Action item (895) and the form control items (898).
            historyTypeCodes.Add(typeof(CYMENEX.Office.Drawing.ModelShapePathFillModeHistoryItem), 896);
            historyTypeCodes.Add(typeof(CYMENEX.Office.Drawing.ModelShapeGuideFormulaHistoryItem), 897);

            // The picture formula item takes 902, between the scenario input cell reference (901)
            // and the first pivot location item (903).
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.PictureFormulaHistoryItem), 902);

            // The Shape 3D preset type and preset material items take 326 and 327. These are lower
            // than the 331 to 344 collection items but listed after them.
            historyTypeCodes.Add(typeof(CYMENEX.Office.Drawing.Shape3DPropertiesPresetTypeHistoryItem), 326);
            historyTypeCodes.Add(typeof(CYMENEX.Office.Drawing.Shape3DPropertiesPresetMaterialTypeHistoryItem), 327);

            // VML shape collection add and remove take 1000 and 1001. The next base used by the
            // helper is 1010 (ArrayFormula), and 990 is the DrawingML change-action code near the
            // top.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.VmlShapeCollectionAddHistoryItem), 1000);
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.VmlShapeCollectionRemoveHistoryItem), 1001);

            // The ChartEx data reference item takes 1121, between the helper bases 1110
            // (DataLabelEx) and 1130 (ChartDataEx).
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.ChartExDataReferenceHistoryItem), 1121);
            // Threaded comment position takes 1206, above the base 1200 passed for ThreadedComment
            // at the end of the method. A new base or direct code near 1200 has to leave 1206
            // free.
            historyTypeCodes.Add(typeof(CYMENEX.SyvoRia.Model.History.ThreadedCommentPositionChangedHistoryItem), 1206);

            // Each call gives the helper a generic element type and a base number; the codes are
            // derived inside the helper, so the base is all this method decides. Bases are not
            // passed in ascending order (420 here, 350 later), and most are ten apart, so a new
            // base has to be compared with every other base and direct code in this method.
            RegisterUndoableCollectionHistoryItems<_Comment>(420);
            RegisterUndoableCollectionHistoryItems<ConditionalFormatting>(430);
            RegisterUndoableCollectionHistoryItems<DataValidation>(440);
            // _Range is the alias for CYMENEX.SyvoRia.Model.CellRange, so these collection entries
            // are keyed on that CellRange type, with base 450.
            RegisterUndoableCollectionHistoryItems<_Range>(450);
            RegisterUndoableCollectionHistoryItems<ModelHyperlink>(460);
            RegisterUndoableCollectionHistoryItems<IgnoredError>(470);
            // Scenario and InputCell take 630 and 640, which continue the pivot-related bases 600
            // to 620 registered later. DateGrouping jumps to 870, just below the direct Action
            // codes starting at 879.
            RegisterUndoableCollectionHistoryItems<Scenario>(630);
            RegisterUndoableCollectionHistoryItems<InputCell>(640);
            RegisterUndoableCollectionHistoryItems<DateGrouping>(870);
            // The sparkline group and the sparkline type, named through the _ModelSparkline alias,
            // take 680 and 690. Table takes 920, between the direct codes 911 and 930.
            RegisterUndoableCollectionHistoryItems<SparklineGroup>(680);
            RegisterUndoableCollectionHistoryItems<_ModelSparkline>(690);
            RegisterUndoableCollectionHistoryItems<Table>(920);

            // ArrayFormula takes base 1010. The direct array formula codes 1016 and 1017 fall
            // between this base and the DefinedName base 1020.
            RegisterUndoableCollectionHistoryItems<ArrayFormula>(1010);

            // Chart object collections take the bases 350 to 410, ten apart, starting with
            // AxisBase at 350 and ending with BandFormat at 410. The first comment base, 420,
            // follows directly.
            RegisterUndoableCollectionHistoryItems<AxisBase>(350);
            RegisterUndoableCollectionHistoryItems<Chart>(360);
            RegisterUndoableCollectionHistoryItems<LegendEntry>(370);
            RegisterUndoableCollectionHistoryItems<ISeries>(380);
            RegisterUndoableCollectionHistoryItems<CYMENEX.Office.Drawing.ShapeProperties>(390);
            RegisterUndoableCollectionHistoryItems<IChartView>(400);
            RegisterUndoableCollectionHistoryItems<BandFormat>(410);

            // Data labels, data points, error bars and trendlines take 700 to 730, after the
            // sparkline bases and before the ChartPivotFormat base 740.
            RegisterUndoableCollectionHistoryItems<DataLabel>(700);
            RegisterUndoableCollectionHistoryItems<DataPoint>(710);
            RegisterUndoableCollectionHistoryItems<ErrorBars>(720);
            RegisterUndoableCollectionHistoryItems<Trendline>(730);

            // Pivot cache collections take 480 to 510. PivotDataField is placed next in the
            // listing but uses 750, and the pivot field bases resume at 530.
            RegisterUndoableCollectionHistoryItems<PivotCache>(480);
            RegisterUndoableCollectionHistoryItems<PivotCacheCalculatedItem>(490);
            RegisterUndoableCollectionHistoryItems<IPivotCacheField>(500);
            RegisterUndoableCollectionHistoryItems<IPivotCacheRecordValue>(510);

            // 750 continues after ChartPivotFormat at 740 and comes before PivotFieldReference at
            // 760.
            RegisterUndoableCollectionHistoryItems<PivotDataField>(750);

            // Pivot field, item, filter, area reference, format, conditional format, area, chart
            // format and hierarchy take 530 to 610, ten apart. No call in this method passes 520.
            RegisterUndoableCollectionHistoryItems<PivotField>(530);
            RegisterUndoableCollectionHistoryItems<PivotItem>(540);

            RegisterUndoableCollectionHistoryItems<PivotFilter>(550);

            RegisterUndoableCollectionHistoryItems<PivotAreaReference>(560);

            RegisterUndoableCollectionHistoryItems<PivotFormat>(570);

            RegisterUndoableCollectionHistoryItems<PivotConditionalFormat>(580);
            RegisterUndoableCollectionHistoryItems<PivotArea>(590);

            RegisterUndoableCollectionHistoryItems<PivotChartFormat>(600);

            RegisterUndoableCollectionHistoryItems<PivotHierarchy>(610);

            // _MemberProperty is the alias for the Model MemberProperty type and takes 620.
            // ChartPivotFormat takes 740, between the trendline and pivot data field bases.
            RegisterUndoableCollectionHistoryItems<_MemberProperty>(620);
            RegisterUndoableCollectionHistoryItems<ChartPivotFormat>(740);

            // PivotFieldReference and PivotPageField take 760 and 770, following PivotDataField at
            // 750.
            RegisterUndoableCollectionHistoryItems<PivotFieldReference>(760);
            RegisterUndoableCollectionHistoryItems<PivotPageField>(770);

            // Slicer takes 650, between InputCell at 640 and PivotTable at 660.
            RegisterUndoableCollectionHistoryItems<Slicer>(650);

            // The slicer cache (named through the _SlicerCache alias) takes 980, PivotTable 660
            // and SlicerCacheItem 670. Timeline and TimelineCache take 1040 and 1060, twenty
            // apart, while 1030 to 1032 sit below them as direct array formula codes.
            RegisterUndoableCollectionHistoryItems<_SlicerCache>(980);
            RegisterUndoableCollectionHistoryItems<PivotTable>(660);
            RegisterUndoableCollectionHistoryItems<SlicerCacheItem>(670);
            RegisterUndoableCollectionHistoryItems<Timeline>(1040);
            RegisterUndoableCollectionHistoryItems<TimelineCache>(1060);

            // Collections of plain int, long and string take 780 to 800. Each primitive is a
            // separate generic argument, so a collection of any other primitive type would need
            // its own call and base.
            RegisterUndoableCollectionHistoryItems<int>(780);
            RegisterUndoableCollectionHistoryItems<long>(790);
            RegisterUndoableCollectionHistoryItems<string>(800);
            // ColorTransformBase takes 930, and the drawing text paragraph and text run
            // collections take 940 and 950.
            RegisterUndoableCollectionHistoryItems<ColorTransformBase>(930);

            RegisterUndoableCollectionHistoryItems<DrawingTextParagraph>(940);
            RegisterUndoableCollectionHistoryItems<IDrawingTextRun>(950);

            // DrawingGradientStop takes 810. The tab stop type is reached through the _CYMENEX
            // root alias and takes 960, and IDrawingEffect takes 970.
            RegisterUndoableCollectionHistoryItems<DrawingGradientStop>(810);
            RegisterUndoableCollectionHistoryItems<_CYMENEX.Office.Drawing.DrawingTextTabStop>(960);

            RegisterUndoableCollectionHistoryItems<IDrawingEffect>(970);

            // Shape geometry collections take 820 to 860: adjustable points 820, connections 830,
            // paths 840, path instructions 850 and guides 860.
            RegisterUndoableCollectionHistoryItems<AdjustablePoint>(820);
            RegisterUndoableCollectionHistoryItems<ModelShapeConnection>(830);
            RegisterUndoableCollectionHistoryItems<ModelShapePath>(840);
            RegisterUndoableCollectionHistoryItems<IPathInstruction>(850);
            RegisterUndoableCollectionHistoryItems<ModelShapeGuide>(860);

            // DefinedName is written with its full Model namespace and takes 1020. FormatOverride
            // then takes 1070, above the TimelineCache base 1060.
            RegisterUndoableCollectionHistoryItems<CYMENEX.SyvoRia.Model.DefinedName>(1020);
            RegisterUndoableCollectionHistoryItems<FormatOverride>(1070);
            // The Ex chart types take 1080 to 1110, then 1130 for ChartDataEx. The direct code
            // 1121 lies in the space between DataLabelEx and ChartDataEx.
            RegisterUndoableCollectionHistoryItems<AxisEx>(1080);
            RegisterUndoableCollectionHistoryItems<SeriesEx>(1090);
            RegisterUndoableCollectionHistoryItems<DataPointEx>(1100);
            RegisterUndoableCollectionHistoryItems<DataLabelEx>(1110);
            RegisterUndoableCollectionHistoryItems<ChartDataEx>(1130);

            // ChartEx dimension, level and value take 1140 to 1160. DrawingColor and
            // ColorTransformCollection take 1170 and 1180, so the highest collection bases before
            // the chart presenter code 1190 are used here.
            RegisterUndoableCollectionHistoryItems<ChartExDataDimensionBase>(1140);
            RegisterUndoableCollectionHistoryItems<ChartExDataLevel>(1150);
            RegisterUndoableCollectionHistoryItems<ChartExDataValue>(1160);
            RegisterUndoableCollectionHistoryItems<DrawingColor>(1170);
            RegisterUndoableCollectionHistoryItems<ColorTransformCollection>(1180);

            // ThreadedComment takes 1200, the last base registered. The direct position item at
            // 1206 sits above it, so 1206 stays reserved whatever codes the helper derives from
            // 1200.
            RegisterUndoableCollectionHistoryItems<ThreadedComment>(1200);
        }
        #endregion
    }
}
