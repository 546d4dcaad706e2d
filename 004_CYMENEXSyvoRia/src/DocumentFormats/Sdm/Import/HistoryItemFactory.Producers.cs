/*
 * Builds the lookup table that turns a numeric history-item type code into a delegate able to
 * construct the matching history item. Each explicit registration casts a HistoryItemType member
 * to int and pairs it with a HistoryItemProducer wrapping one Produce method of this partial
 * class. After those, a generic helper is called once per collection element type with a code, and
 * it adds whatever producers that element type needs. All entries land in the producers field,
 * shared with the rest of the partial class. A code gets a producer from this table only after
 * InitializeProducers has run.
 */
#region Using Directives


using CYMENEX.SyvoRia.DocumentModel;
using CYMENEX.SyvoRia.History;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Serializer;
using CYMENEX.Office.Drawing;

#endregion

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	#region HistoryItemFactory
	internal partial class HistoryItemFactory {
		/// <summary>
		/// Fills producers by calling Add with a key and a delegate for each registration, then
		/// calls RegisterUndoableCollectionProducers for each generic element type. No delegate is
		/// invoked here. The Produce methods run only when a caller later takes a delegate out of
		/// producers by its code and calls it, so registering never builds a history item. Each key
		/// is the int value of a HistoryItemType member, not its name. Renumbering an enum member
		/// therefore changes which stored numeric code reaches which producer. Keeping the numbers
		/// fixed keeps previously stored codes pointing at the same construction logic.
		/// </summary>
		void InitializeProducers() {
			// The pairing on each line is the whole mapping. The method wrapped on the right
			// decides what gets built for a code, whatever the code's name suggests. For example,
			// the plain ValueChanged code is routed to the index-changed producer, and Composite
			// goes to the composite producer. To change how a code is rebuilt, edit the method
			// wrapped on its line. The key is the code's position in the enum, so renaming a
			// member while keeping its value does not change the key.
			producers.Add((int)HistoryItemType.ValueChanged, new HistoryItemProducer(ProduceIndexChangedHistoryItem));
			producers.Add((int)HistoryItemType.Composite, new HistoryItemProducer(ProduceCompositeHistoryItem));
			// Three page-break codes each get their own producer: adding a break, deleting one at
			// a position, and clearing all breaks. The range-based removal and insertion codes and
			// the copy code carry the same Chart prefix but are registered further down, next to
			// the chart insertion codes. A search for page-break handling should therefore look in
			// both places.
			producers.Add((int)HistoryItemType.ChartAddPageBreak, new HistoryItemProducer(ProducePageBreakInsertHistoryItem));
			producers.Add((int)HistoryItemType.ChartDeletePageBreakAt, new HistoryItemProducer(ProducePageBreakRemoveAtHistoryItem));
			producers.Add((int)HistoryItemType.ChartClearPageBreaks, new HistoryItemProducer(ProducePageBreakClearHistoryItem));
			// The DrawingML value-change code has a producer separate from the plain ValueChanged
			// code above. A DrawingML change therefore cannot be rebuilt through the generic
			// index-changed producer, and the two codes must stay distinct. The blip registrations
			// that follow give each aspect of an image change (embedded reference, link,
			// compression state, image) its own code, and so its own producer.
			producers.Add((int)HistoryItemType.ValueChangedDrawingML, new HistoryItemProducer(ProduceIndexChangedHistoryItemDrawingML));
			producers.Add((int)HistoryItemType.DrawingBlipEmbeddedChange, new HistoryItemProducer(ProduceDrawingBlipEmbeddedChangeHistoryItem));
			producers.Add((int)HistoryItemType.DrawingBlipLinkChange, new HistoryItemProducer(ProduceDrawingBlipLinkChangeHistoryItem));
			producers.Add((int)HistoryItemType.DrawingBlipCompressionState, new HistoryItemProducer(ProduceDrawingBlipCompressionStateHistoryItem));
			producers.Add((int)HistoryItemType.DrawingBlipImageChange, new HistoryItemProducer(ProduceDrawingBlipImageChangeHistoryItem));
			// Source-rectangle and fill-rectangle changes have separate codes and producers. A
			// rectangle change is rebuilt according to which of the two rectangles it touched, and
			// the producer cannot infer that from the rectangle values alone.
			producers.Add((int)HistoryItemType.SourceRectangleChange, new HistoryItemProducer(ProduceSourceRectangleHistoryItem));
			producers.Add((int)HistoryItemType.FillRectangleChange, new HistoryItemProducer(ProduceFillRectangleHistoryItem));
			// These codes cover fill and tile info index changes on blips, then the pattern type
			// and three gradient properties (stop position, tile rectangle, fill rectangle), and
			// finally a general fill property change. Each gradient property has its own code.
			// Adding a new gradient property needs a new enum member and a new line here;
			// otherwise the new item has no producer in this table.
			producers.Add((int)HistoryItemType.DrawingBlipFillInfo, new HistoryItemProducer(ProduceDrawingBlipFillInfoIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.DrawingBlipTileInfo, new HistoryItemProducer(ProduceDrawingBlipTileInfoIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.DrawingPatternTypePropertyChanged, new HistoryItemProducer(ProducePatternTypePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingGradientStopPositionPropertyChanged, new HistoryItemProducer(ProduceGradientStopPositionPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingGradientTileRectPropertyChanged, new HistoryItemProducer(ProduceGradientTileRectPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingGradientFillRectPropertyChanged, new HistoryItemProducer(ProduceGradientFillRectPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingFillPropertyChange, new HistoryItemProducer(ProduceDrawingFillPropertyChangedHistoryItem));
			// Scene 3D changes are split by target: a vector coordinate, the properties info
			// index, the camera rotation info index and the light rig rotation info index. The
			// camera and light rig rotations use different codes, so a rotation change is rebuilt
			// against the right owner without the producer having to guess it.
			producers.Add((int)HistoryItemType.Scene3DVectorCoordinateChange, new HistoryItemProducer(ProduceScene3DVectorCoordinateChangeHistoryItem));
			producers.Add((int)HistoryItemType.Scene3DPropertiesInfoIndexChange, new HistoryItemProducer(ProduceScene3DPropertiesInfoIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.Scene3DCameraRotationInfoIndexChange, new HistoryItemProducer(ProduceScene3DCameraRotationInfoIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.Scene3DLightRigRotationInfoIndexChange, new HistoryItemProducer(ProduceScene3DLightRigRotationInfoIndexChangeHistoryItem));
			// The effect container registers name, type and the has-effects-list flag separately.
			// A change to one of these three properties is recorded and rebuilt alone, without
			// touching the other two.
			producers.Add((int)HistoryItemType.DrawingContainerEffectNamePropertyChanged, new HistoryItemProducer(ProduceDrawingContainerEffectNameChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingContainerEffectTypePropertyChanged, new HistoryItemProducer(ProduceDrawingContainerEffectTypeChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingContainerEffectHasEffectsListPropertyChanged, new HistoryItemProducer(ProduceDrawingContainerEffectHasEffectsListChangedHistoryItem));
			// The model adjustable rectangle change is paired with its producer here. It sits
			// between the effect container and the text entries and has no companion codes in this
			// block.
			producers.Add((int)HistoryItemType.ModelAdjustableRectChange, new HistoryItemProducer(ProduceModelAdjustableRectHistoryItem));
			// Drawing text changes are split finely: run text, field id and field type, font
			// string and font byte, paragraph and spacing info indexes, and the bullet. The font
			// string and font byte codes are separate, so the producer chosen depends on the value
			// kind stored for the font property, not only on which property changed.
			producers.Add((int)HistoryItemType.DrawingTextTextPropertyChange, new HistoryItemProducer(ProduceDrawingTextRunTextPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextFieldIdPropertyChange, new HistoryItemProducer(ProduceDrawingTextFieldIdPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextFieldTypePropertyChange, new HistoryItemProducer(ProduceDrawingTextFieldTypePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextFontStringPropertyChange, new HistoryItemProducer(ProduceDrawingTextFontStringChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextFontBytePropertyChange, new HistoryItemProducer(ProduceDrawingTextFontByteChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextParagraphInfoIndexChange, new HistoryItemProducer(ProduceDrawingTextParagraphInfoIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextSpacingInfoIndexChange, new HistoryItemProducer(ProduceDrawingTextSpacingInfoIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextParagraphPropertiesChangedHistoryItemBullet, new HistoryItemProducer(ProduceDrawingTextParagraphPropertiesBulletChangedHistoryItem));
			// Text inset changes and the inset has-values flag use different codes, so switching
			// insets on or off is a separate history item from changing their values. The body 3D
			// and auto-fit changes that follow each also have their own code.
			producers.Add((int)HistoryItemType.DrawingTextInsetChanged, new HistoryItemProducer(ProduceDrawingTextInsetChangeHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextInsetHasValuesChanged, new HistoryItemProducer(ProduceDrawingTextInsetHasValuesChangeHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextBodyPropertiesText3DChanged, new HistoryItemProducer(ProduceDrawingTextBodyPropertiesText3DChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextBodyPropertiesAutoFitChanged, new HistoryItemProducer(ProduceDrawingTextBodyPropertiesAutoFitChangedHistoryItem));
			// Underline stroke, underline fill, language, bookmark and paragraph options each map
			// to their own producer. The paragraph-options code is named TextParagraphOptions,
			// without the Drawing prefix the other codes in this run carry, yet its producer
			// belongs with the drawing text producers.
			producers.Add((int)HistoryItemType.DrawingStrokeUnderlineChanged, new HistoryItemProducer(ProduceDrawingStrokeUnderlineChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingUnderLineFillChanged, new HistoryItemProducer(ProduceDrawingUnderlineFillChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingLanguageChanged, new HistoryItemProducer(ProduceDrawingLanguageChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingTextCharacterPropertiesBookmarkChanged, new HistoryItemProducer(ProduceDrawingTextCharacterPropertiesBookmarkChangedHistoryItem));
			producers.Add((int)HistoryItemType.TextParagraphOptions, new HistoryItemProducer(ProduceDrawingTextParagraphOptionsChangedHistoryItem));
			// Data query and data source operations are registered here: adding component info,
			// selecting a data source, and managing queries, relations and data sources. Each
			// management action has its own code and producer.
			producers.Add((int)HistoryItemType.DataQueryComponentInfoAdd, new HistoryItemProducer(ProduceDataComponentInfoAddHistoryItem));
			producers.Add((int)HistoryItemType.SelectDataSource, new HistoryItemProducer(ProduceSelectDataSourceHistoryItem));
			producers.Add((int)HistoryItemType.ManageQueries, new HistoryItemProducer(ProduceManageQueriesHistoryItem));
			producers.Add((int)HistoryItemType.ManageRelations, new HistoryItemProducer(ProduceManageRelationsHistoryItem));
			producers.Add((int)HistoryItemType.ManageDataSources, new HistoryItemProducer(ProduceManageDataSourcesHistoryItem));
			// The chart series property change comes first. It is followed by two table
			// saved-descriptions codes, one for the state and one for the state before an
			// operation. Both are needed: an item recorded as a before/after pair can only be
			// rebuilt if both halves resolve to producers.
			producers.Add((int)HistoryItemType.ChangeChartSeriesPropertyHistoryItem, new HistoryItemProducer(ProduceChangeChartSeriesHistoryItem));
			producers.Add((int)HistoryItemType.TableSavedDescriptionsHistoryItem, new HistoryItemProducer(ProduceTableSavedDescriptionsHistoryItem));
			producers.Add((int)HistoryItemType.TableSavedDescriptionsBeforeOperationHistoryItem, new HistoryItemProducer(ProduceTableSavedDescriptionsBeforeOperationHistoryItem));
			// Array formula changes come as before/after pairs for range-and-expression and for
			// range alone, plus one expression-only code. The collection-level before/after pair
			// follows. Every half of a pair has its own producer, so dropping one line would leave
			// half of a recorded change without a way to be rebuilt.
			producers.Add((int)HistoryItemType.ArrayFormulaBeforeRangeAndExpressionChanged, new HistoryItemProducer(ProduceArrayFormulaBeforeRangeAndExpressionChangedHistoryItem));
			producers.Add((int)HistoryItemType.ArrayFormulaAfterRangeAndExpressionChanged, new HistoryItemProducer(ProduceArrayFormulaAfterRangeAndExpressionChangedHistoryItem));
			producers.Add((int)HistoryItemType.ArrayFormulaBeforeRangeChanged, new HistoryItemProducer(ProduceArrayBeforeFormulaRangeChangedHistoryItem));
			producers.Add((int)HistoryItemType.ArrayFormulaAfterRangeChanged, new HistoryItemProducer(ProduceArrayAfterFormulaRangeChangedHistoryItem));
			producers.Add((int)HistoryItemType.ArrayFormulaExpressionChanged, new HistoryItemProducer(ProduceArrayFormulaExpressionChangedHistoryItem));
			producers.Add((int)HistoryItemType.ArrayFormulaCollectionBeforeRangeChanged, new HistoryItemProducer(ProduceArrayFormulaCollectionBeforeRangeChangedHistoryItem));
			producers.Add((int)HistoryItemType.ArrayFormulaCollectionAfterRangeChanged, new HistoryItemProducer(ProduceArrayFormulaCollectionAfterRangeChangedHistoryItem));
			// Pivot table style name changes and style boolean changes have separate codes. The
			// markup-for-format-cache, state and reset-fields codes follow them. The pivot cache
			// shared-item add and remove codes form an add/remove pair, each with its own
			// producer.
			producers.Add((int)HistoryItemType.ChangePivotTableStyleInfoStyleName, new HistoryItemProducer(ProduceChangePivotTableStyleInfoStyleNameHistoryItem));
			producers.Add((int)HistoryItemType.ChangePivotTableStyleInfoBoolean, new HistoryItemProducer(ProduceChangePivotTableStyleInfoBooleanHistoryItem));
			producers.Add((int)HistoryItemType.PivotTableMarkupForInvalidateFormatCacheHistoryItem, new HistoryItemProducer(ProduceMarkupPivotTablesForInvalidateFormatCacheHistoryItem));
			producers.Add((int)HistoryItemType.PivotTableStateHistoryItem, new HistoryItemProducer(ProducePivotTableStateHistoryItem));
			producers.Add((int)HistoryItemType.PivotTableResetFields, new HistoryItemProducer(ProducePivotTableResetFieldItemsHistoryItem));
			producers.Add((int)HistoryItemType.PivotCacheAddSharedItem, new HistoryItemProducer(ProducePivotCacheAddSharedItemHistoryItem));
			producers.Add((int)HistoryItemType.PivotCacheRemoveSharedItem, new HistoryItemProducer(ProducePivotCacheRemoveSharedItemHistoryItem));
			// Two workbook calculation codes are registered here: iterations-enabled and
			// full-calculation-on-load. Each is wired to the producer named on its line. The pivot
			// cache markup-dependents code that follows is kept apart from the pivot entries
			// above.
			producers.Add((int)HistoryItemType.WorkbookCalculationIterationsEnabledPropertyChanged, new HistoryItemProducer(ProduceCalculationIterationsEnabledHistoryItem));
			producers.Add((int)HistoryItemType.WorkbookFullCalculationOnLoadPropertyChanged, new HistoryItemProducer(ProduceCalculationPrecisionAsDisplayedHistoryItem));
			producers.Add((int)HistoryItemType.PivotCacheMarkupDependentsForRecalculation, new HistoryItemProducer(ProduceMarkupDependentsForRecalculationHistoryItem));
			// The remaining page-break codes are grouped here with the chart codes: horizontal
			// range deletion, horizontal range insertion, and copying breaks. Each code maps to
			// its own producer.
			producers.Add((int)HistoryItemType.ChartDeletePageBreakRangeHorizontally, new HistoryItemProducer(ProducePageBreakRangeRemovingHistoryItem));
			producers.Add((int)HistoryItemType.ChartAddPageBreakRangeHorizontally, new HistoryItemProducer(ProducePageBreakRangeInsertingHistoryItem));
			producers.Add((int)HistoryItemType.ChartCopyPageBreaks, new HistoryItemProducer(ProducePageBreakCopyHistoryItem));
			// Chart insertion and chart style change are registered separately. The style-change
			// code is wired to the reset-presenter producer, so that method, not a style-specific
			// one, decides what is built for it. The chart style property change has its own code
			// and producer after that.
			producers.Add((int)HistoryItemType.DrawingChartInserted, new HistoryItemProducer(ProduceChartInsertedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingChartStyleChanged, new HistoryItemProducer(ProduceChartResetPresenterHistoryItem));
			producers.Add((int)HistoryItemType.ChartStylePropertyChanged, new HistoryItemProducer(ProduceChartStylePropertyChangedHistoryItem));
			// Legend overlay, visibility and position each have a code, and legend entry deletion
			// has its own. Toggling visibility and moving the legend are therefore separate
			// history items, even when a single user action changes both.
			producers.Add((int)HistoryItemType.DrawingChartLegendOverlayChanged, new HistoryItemProducer(ProduceLegendOverlayPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingChartLegendVisibleChanged, new HistoryItemProducer(ProduceLegendVisiblePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingChartLegendPositionChanged, new HistoryItemProducer(ProduceLegendPositionPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.LegendEntryDeletePropertyChanged, new HistoryItemProducer(ProduceLegendEntryDeletePropertyChangedHistoryItem));
			// Manual layout uses one code per coordinate: left, top, width and height, plus one
			// for the layout target. Changing a layout's full rectangle at once would produce
			// several items, one per coordinate, each resolved through its own line here.
			producers.Add((int)HistoryItemType.ManualLayoutLeftChanged, new HistoryItemProducer(ProduceManualLayoutLeftPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ManualLayoutTopChanged, new HistoryItemProducer(ProduceManualLayoutTopPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ManualLayoutWidthChanged, new HistoryItemProducer(ProduceManualLayoutWidthPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ManualLayoutHeightChanged, new HistoryItemProducer(ProduceManualLayoutHeightPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ManualLayoutTargetChanged, new HistoryItemProducer(ProduceManualLayoutTargetPropertyChangedHistoryItem));
			// Surface thickness, picture stack unit, the color map override and the override's
			// is-defined flag each have a producer. As with the text inset, the color map override
			// value and the flag saying whether it is defined are kept as two separate history
			// items.
			producers.Add((int)HistoryItemType.SurfaceOptionsThicknessChanged, new HistoryItemProducer(ProduceSurfaceOptionsThicknessPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.PictureOptionsStackUnitChanged, new HistoryItemProducer(ProducePictureOptionsStackUnitPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ColorMapOverrideChanged, new HistoryItemProducer(ProduceColorMapOverridePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ColorMapOverrideIsDefinedChanged, new HistoryItemProducer(ProduceColorMapOverrideIsDefinedPropertyChangedHistoryItem));
			// Axis changes are split per property: crosses value, position, tick label skip, tick
			// mark skip, major unit and minor unit. Each property has its own producer, so the
			// code alone tells which axis property a stored item refers to.
			producers.Add((int)HistoryItemType.AxisCrossesValueChanged, new HistoryItemProducer(ProduceAxisCrossesValuePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.AxisPositionChanged, new HistoryItemProducer(ProduceAxisPositionPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.AxisTickLabelSkipChanged, new HistoryItemProducer(ProduceAxisTickLabelSkipPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.AxisTickMarkSkipChanged, new HistoryItemProducer(ProduceAxisTickMarkSkipPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.AxisMajorUnitChanged, new HistoryItemProducer(ProduceAxisMajorUnitPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.AxisMinorUnitChanged, new HistoryItemProducer(ProduceAxisMinorUnitPropertyChangedHistoryItem));
			// The title options code is wired to the overlay producer. Chart text has three codes:
			// a general text property change, plain text and run text. The plain-text and run-text
			// codes share the DrawingChart prefix and are rebuilt by different producers.
			producers.Add((int)HistoryItemType.ChartTitleOptionsChanged, new HistoryItemProducer(ProduceTitleOptionsOverlayPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ChartTextPropertyChanged, new HistoryItemProducer(ProduceChartTextPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingChartPlainTextPropertyChanged, new HistoryItemProducer(ProduceChartTextPlainTextPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingChartRunTextPropertyChanged, new HistoryItemProducer(ProduceChartTextRunTextPropertyChangedHistoryItem));
			// Chart view codes pair each gap or shape property with the producer named on its
			// line. For example, the clustered gap depth code is wired to the axes producer, and
			// the bar 3D gap depth code to the gap depth producer. The pairing on each line, not
			// the similarity of names, decides which method runs.
			producers.Add((int)HistoryItemType.ChartViewClusteredGapDepthPropertyChanged, new HistoryItemProducer(ProduceChartViewAxesPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ChartViewClusteredGapWidthPropertyChanged, new HistoryItemProducer(ProduceChartViewGapWidthPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.BarChartOverlapPropertyChanged, new HistoryItemProducer(ProduceBarChartOverlapPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.BarChartShapePropertyChanged, new HistoryItemProducer(ProduceBarChartShapePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.Bar3DChartGapDepthPropertyChanged, new HistoryItemProducer(ProduceChartViewGapDepthPropertyChangedHistoryItem));
			// Pie first slice angle, radar style, scatter style, doughnut hole size and bubble
			// scale each have a code. The three of-pie codes (second pie size, split position,
			// split type) each get their own producer.
			producers.Add((int)HistoryItemType.ChartViewPieChartFirstSliceAngleChanged, new HistoryItemProducer(ProduceChartViewFirstSliceAnglePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.RadarChartStylePropertyChanged, new HistoryItemProducer(ProduceRadarChartStylePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ScatterChartStylePropertyChanged, new HistoryItemProducer(ProduceScatterChartStylePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DoughnutChartHoleSizePropertyChanged, new HistoryItemProducer(ProduceDoughnutChartHoleSizePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.BubbleChartScalePropertyChanged, new HistoryItemProducer(ProduceBubbleScalePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.OfPieChartSecondPieSizePropertyChanged, new HistoryItemProducer(ProduceOfPieSecondPieSizePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.OfPieChartSplitPosPropertyChanged, new HistoryItemProducer(ProduceOfPieSplitPosPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.OfPieChartSplitTypePropertyChanged, new HistoryItemProducer(ProduceOfPieSplitTypePropertyChangedHistoryItem));
			// Series changes cover invert-if-negative, index, order, arguments, values and the
			// data label range. Separate per-chart-type codes follow for bar shape, pie explosion,
			// scatter smoothing, bubble size and bubble 3D. A type-specific series property is
			// therefore rebuilt by its own producer rather than by a shared series one.
			producers.Add((int)HistoryItemType.SeriesInvertIfNegativePropertyChanged, new HistoryItemProducer(ProduceInvertIfNegativePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.SeriesIndexPropertyChanged, new HistoryItemProducer(ProduceSeriesIndexPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.SeriesOrderPropertyChanged, new HistoryItemProducer(ProduceSeriesOrderPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.SeriesArgumentsPropertyChanged, new HistoryItemProducer(ProduceSeriesArgumentsPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.SeriesValuesPropertyChanged, new HistoryItemProducer(ProduceSeriesValuesPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.SeriesDataLabelsRangePropertyChanged, new HistoryItemProducer(ProduceSeriesDataLabelsRangePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.BarSeriesShapePropertyChanged, new HistoryItemProducer(ProduceBarSeriesShapePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.PieSeriesExplosionPropertyChanged, new HistoryItemProducer(ProducePieSeriesExplosionPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ScatterSeriesSmoothPropertyChanged, new HistoryItemProducer(ProduceSeriesSmoothPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.BubbleSeriesSizePropertyChanged, new HistoryItemProducer(ProduceBubbleSizePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.BubbleSeriesBubble3DPropertyChanged, new HistoryItemProducer(ProduceBubble3DPropertyChangedHistoryItem));
			// Data point bubble 3D and explosion have codes distinct from the series-level bubble
			// 3D and explosion codes above. Setting a property on one point and on a whole series
			// are therefore different history items. Marker, data label separator, error bars,
			// trendline name, format code and plot visibility codes follow.
			producers.Add((int)HistoryItemType.DataPointBubble3DPropertyChanged, new HistoryItemProducer(ProduceDataPointBubble3DPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DataPointExplosionPropertyChanged, new HistoryItemProducer(ProduceDataPointExplosionPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.MarkerSymbolPropertyChanged, new HistoryItemProducer(ProduceMarkerSymbolPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.MarkerSizePropertyChanged, new HistoryItemProducer(ProduceMarkerSizePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.DataLabelSeparatorPropertyChanged, new HistoryItemProducer(ProduceDataLabelSeparatorPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ErrorBarsMinusPropertyChanged, new HistoryItemProducer(ProduceErrorBarsMinusPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ErrorBarsPlusPropertyChanged, new HistoryItemProducer(ProduceErrorBarsPlusPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.ErrorBarsValuePropertyChanged, new HistoryItemProducer(ProduceErrorBarsValuePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.TrendlineNamePropertyChanged, new HistoryItemProducer(ProduceTrendlineNamePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.FormatCodePropertyChanged, new HistoryItemProducer(ProduceChartDataFormatCodePropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.PlotVisibilityPropertyChanged, new HistoryItemProducer(ProduceChartsRowColumnVisibilityChangedHistoryItem));
			// Defined names register separate codes for name, comment, hidden flag, expression and
			// the inner flag. Renaming a defined name and changing its formula therefore go
			// through different producers.
			producers.Add((int)HistoryItemType.DefinedNameChangeNameHistoryItem, new HistoryItemProducer(ProduceDefinedNameChangeNameHistoryItem));
			producers.Add((int)HistoryItemType.DefinedNameChangeCommentHistoryItem, new HistoryItemProducer(ProduceDefinedNameChangeCommentHistoryItem));
			producers.Add((int)HistoryItemType.DefinedNameChangeIsHiddenHistoryItem, new HistoryItemProducer(ProduceDefinedIsHiddenChangeIsHiddenHistoryItem));
			producers.Add((int)HistoryItemType.DefinedNameExpressionChangedHistoryItem, new HistoryItemProducer(ProduceDefinedNameExpressionChangedHistoryItem));
			producers.Add((int)HistoryItemType.DefinedNameIsInnerChanged, new HistoryItemProducer(ProduceDefinedNameIsInnerChangedHistoryItem));
			// Conditional formatting codes cover the cell range, color, value, format index,
			// index, priority, the no-API-invalidation remove/insert, the seven condition kinds,
			// and the std-dev and rank values. The two ValueStdDev codes are wired to the
			// value-based-value producers, plain and numbered 2.
			producers.Add((int)HistoryItemType.ConditionalFormattingCellRange, new HistoryItemProducer(ProduceConditionalFormattingCellRangeHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingColor, new HistoryItemProducer(ProduceConditionalFormattingColorChangeHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingValue, new HistoryItemProducer(ProduceConditionalFormattingValueChangeHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingFormatIndex, new HistoryItemProducer(ProduceConditionalFormattingFormatIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingIndex, new HistoryItemProducer(ProduceConditionalFormattingIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingPriority, new HistoryItemProducer(ProduceConditionalFormattingPriorityChangeHistoryItem));
			producers.Add((int)HistoryItemType.NoApiInvalidationConditionalFormattingRemoveInsert, new HistoryItemProducer(ProduceRemoveInsertNoApiInvalidationConditionalFormattingHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingAverageCondition, new HistoryItemProducer(ProduceConditionalFormattingAverageConditionHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingExpressionCondition, new HistoryItemProducer(ProduceConditionalFormattingExpressionConditionHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingRangeCondition, new HistoryItemProducer(ProduceConditionalFormattingRangeConditionHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingRankCondition, new HistoryItemProducer(ProduceConditionalFormattingRankConditionHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingSpecialCondition, new HistoryItemProducer(ProduceConditionalFormattingSpecialConditionHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingTextCondition, new HistoryItemProducer(ProduceConditionalFormattingTextConditionHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingTimePeriodCondition, new HistoryItemProducer(ProduceConditionalFormattingTimePeriodConditionHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingAverageStdDev, new HistoryItemProducer(ProduceConditionalFormattingAverageStdDevHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingRankRank, new HistoryItemProducer(ProduceConditionalFormattingRankRankHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingValueStdDev, new HistoryItemProducer(ProduceConditionalFormattingValueBasedValueHistoryItem));
			producers.Add((int)HistoryItemType.ConditionalFormattingValueStdDev2, new HistoryItemProducer(ProduceConditionalFormattingValueBasedValue2HistoryItem));
			// Hyperlinks have one code for each editable part: display text, tooltip, reference,
			// external flag and target URI. The target-URI code is named ChangeHyperlinkTargetUri,
			// a different word order from the other four, and it still routes to a
			// hyperlink-change producer.
			producers.Add((int)HistoryItemType.HyperlinkChangeDisplayText, new HistoryItemProducer(ProduceHyperlinkChangeDisplayTextHistoryItem));
			producers.Add((int)HistoryItemType.HyperlinkChangeTooltipText, new HistoryItemProducer(ProduceHyperlinkChangeTooltipTextHistoryItem));
			producers.Add((int)HistoryItemType.HyperlinkChangeReference, new HistoryItemProducer(ProduceHyperlinkChangeReferenceHistoryItem));
			producers.Add((int)HistoryItemType.HyperlinkChangeIsExternal, new HistoryItemProducer(ProduceHyperlinkChangeIsExternalHistoryItem));
			producers.Add((int)HistoryItemType.ChangeHyperlinkTargetUri, new HistoryItemProducer(ProduceHyperlinkChangeTargetUriHistoryItem));
			// Drawing object codes cover the index change, the starting and ending anchor
			// positions, the absolute move, the id and the name. Starting and ending positions are
			// separate codes, so moving both corners of an anchor yields two items.
			producers.Add((int)HistoryItemType.DrawingObjectIndexChange, new HistoryItemProducer(ProduceDrawingObjectIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.AnchorDataStartingPositionChanged, new HistoryItemProducer(ProduceChangeDrawingObjectStartingPositionHistoryItem));
			producers.Add((int)HistoryItemType.AnchorDataEndingPositionChanged, new HistoryItemProducer(ProduceChangeDrawingObjectEndingPositionHistoryItem));
			producers.Add((int)HistoryItemType.DrawingObjectMoveAbsolute, new HistoryItemProducer(ProduceDrawingObjectMoveAbsoluteHistoryItem));
			producers.Add((int)HistoryItemType.ChangeDrawingObjectId, new HistoryItemProducer(ProduceChangeDrawingObjectIdHistoryItem));
			producers.Add((int)HistoryItemType.ChangeDrawingObjectName, new HistoryItemProducer(ProduceChangeDrawingObjectNameHistoryItem));
			// Picture insertion has two codes: one for insertion with an anchor, one for insertion
			// at absolute coordinates. Deletion at a position, setting z-order, normalizing
			// z-order and anchor invalidation by column or by row follow, each with its own
			// producer.
			producers.Add((int)HistoryItemType.PictureInsertedHistoryItem, new HistoryItemProducer(ProducePictureInsertedHistoryItem));
			producers.Add((int)HistoryItemType.PictureAtAbsoluteCoordinateInsertedHistoryItem, new HistoryItemProducer(ProducePictureAtAbsoluteCoordinatesInsertedHistoryItem));
			producers.Add((int)HistoryItemType.DrawingObjectDeleteAt, new HistoryItemProducer(ProduceDrawingRemoveAtHistoryItem));
			producers.Add((int)HistoryItemType.DrawingObjectSetZOrder, new HistoryItemProducer(ProduceSetZOrderHistoryItem));
			producers.Add((int)HistoryItemType.DrawingObjectNormalizeZOrder, new HistoryItemProducer(ProduceZOrderNormalizeHistoryItem));
			producers.Add((int)HistoryItemType.DrawingObjectInvalidateAnchorDataByColumnIndex, new HistoryItemProducer(ProduceInvalidateAnchorDataByColumnHistoryItem));
			producers.Add((int)HistoryItemType.DrawingObjectInvalidateAnchorDataByRowIndex, new HistoryItemProducer(ProduceInvalidateAnchorDataByRowHistoryItem));
			// The Timeline code is wired to the timeline filter producer. Timeline collection
			// items are registered separately, through the generic helper near the end.
			producers.Add((int)HistoryItemType.Timeline, new HistoryItemProducer(ProduceTimelineFilterHistoryItem));
			// Anchor data setters are split per property: width, height, X coordinate, Y
			// coordinate, anchor type and resizing behaviour. The actual-position code is wired to
			// the invalidate-anchor-data-properties producer, so a stored actual-position item is
			// rebuilt as an invalidation.
			producers.Add((int)HistoryItemType.SetAnchorDataWidth, new HistoryItemProducer(ProduceSetAnchorDataWidthHistoryItem));
			producers.Add((int)HistoryItemType.SetAnchorDataHeight, new HistoryItemProducer(ProduceSetAnchorDataHeightHistoryItem));
			producers.Add((int)HistoryItemType.SetAnchorDataCoordinateX, new HistoryItemProducer(ProduceSetAnchorDataCoordinateXHistoryItem));
			producers.Add((int)HistoryItemType.SetAnchorDataCoordinateY, new HistoryItemProducer(ProduceSetAnchorDataCoordinateYHistoryItem));
			producers.Add((int)HistoryItemType.SetAnchorDataAnchorType, new HistoryItemProducer(ProduceSetAnchorDataAnchorTypeHistoryItem));
			producers.Add((int)HistoryItemType.SetAnchorDataResizingBehaviour, new HistoryItemProducer(ProduceSetAnchorDataResizingBehaviourHistoryItem));
			producers.Add((int)HistoryItemType.AnchorDataActualPosition, new HistoryItemProducer(ProduceInvalidateAnchorDataPropertiesHistoryItem));
			// Connection shapes have four codes for the start and end points, connect and
			// disconnect, plus one for the connection properties. Connecting and disconnecting are
			// distinct codes rather than one code with a flag, and each of the four has its own
			// producer.
			producers.Add((int)HistoryItemType.StartConnectHistoryItem, new HistoryItemProducer(ProduceConnectionShapeStartConnectHistoryItem));
			producers.Add((int)HistoryItemType.EndConnectHistoryItem, new HistoryItemProducer(ProduceConnectionShapeEndConnectHistoryItem));
			producers.Add((int)HistoryItemType.StartDisconnectHistoryItem, new HistoryItemProducer(ProduceConnectionShapeStartDisconnectHistoryItem));
			producers.Add((int)HistoryItemType.EndDisconnectHistoryItem, new HistoryItemProducer(ProduceConnectionShapeEndDisconnectHistoryItem));
			producers.Add((int)HistoryItemType.ConnectionShapeConnectionPropertiesChanged, new HistoryItemProducer(ProduceConnectionShapeTypeHistoryItem));
			// Shape insertion, grouping and ungrouping each have a producer. Grouping and
			// ungrouping are separate codes, so a group operation and its inverse are rebuilt by
			// different methods.
			producers.Add((int)HistoryItemType.ShapeInsertedHistoryItem, new HistoryItemProducer(ProduceShapeInsertedHistoryItem));
			producers.Add((int)HistoryItemType.GroupShapes, new HistoryItemProducer(ProduceGroupShapesHistoryItem));
			producers.Add((int)HistoryItemType.UngroupShapes, new HistoryItemProducer(ProduceUngroupShapesHistoryItem));
			// Legacy comments have codes for the author id, the reference, run text, and the run
			// list operations add, clear, remove-at and insert. Comment items themselves, and
			// threaded comments, are registered later through the generic collection helper.
			producers.Add((int)HistoryItemType.CommentChangeAuthorIdHistoryItem, new HistoryItemProducer(ProduceCommentChangeAuthorIdHistoryItem));
			producers.Add((int)HistoryItemType.CommentChangeReferenceHistoryItem, new HistoryItemProducer(ProduceCommentChangeReferenceHistoryItem));
			producers.Add((int)HistoryItemType.CommentChangeRunTextHistoryItem, new HistoryItemProducer(ProduceCommentChangeRunTextHistoryItem));
			producers.Add((int)HistoryItemType.CommentRunAddHistoryItem, new HistoryItemProducer(ProduceCommentRunAddHistoryItem));
			producers.Add((int)HistoryItemType.CommentRunClearHistoryItem, new HistoryItemProducer(ProduceCommentRunClearHistoryItem));
			producers.Add((int)HistoryItemType.CommentRunRemoveAtHistoryItem, new HistoryItemProducer(ProduceCommentRunRemoveAtHistoryItem));
			producers.Add((int)HistoryItemType.CommentRunInsertHistoryItem, new HistoryItemProducer(ProduceCommentRunInsertHistoryItem));
			// Sort conditions register reference change, delete and insert; the sort state range
			// change follows. Autofilter codes cover the range and column insert, delete and id
			// changes. Custom filter criteria have and-flag, insert and remove codes, and
			// filtering by blank has its own code.
			producers.Add((int)HistoryItemType.SortConditionSortReferenceHistoryItem, new HistoryItemProducer(ProduceChangeSortConditionSortReferenceHistoryItem));
			producers.Add((int)HistoryItemType.SortConditionDeleteHistoryItem, new HistoryItemProducer(ProduceSortConditionDeleteHistoryItem));
			producers.Add((int)HistoryItemType.SortConditionInsertHistoryItem, new HistoryItemProducer(ProduceSortConditionInsertHistoryItem));
			producers.Add((int)HistoryItemType.SortStateSortReferenceHistoryItem, new HistoryItemProducer(ProduceChangeSortStateSortRangeHistoryItem));
			producers.Add((int)HistoryItemType.AutoFilterSetRangeHistoryItem, new HistoryItemProducer(ProduceChangeAutoFilterRangeHistoryItem));
			producers.Add((int)HistoryItemType.AutoFilterColumnInsertHistoryItem, new HistoryItemProducer(ProduceAutoFilterColumnInsertHistoryItem));
			producers.Add((int)HistoryItemType.AutoFilterColumnDeleteHistoryItem, new HistoryItemProducer(ProduceAutoFilterColumnDeleteHistoryItem));
			producers.Add((int)HistoryItemType.AutoFilterColumnColumnIdHistoryItem, new HistoryItemProducer(ProduceAutoFilterColumnIdHistoryItem));
			producers.Add((int)HistoryItemType.CustomFilterCriterionAndHistoryItem, new HistoryItemProducer(ProduceCustomFilterCriterionAndHistoryItem));
			producers.Add((int)HistoryItemType.CustomFilterCriterionInsertHistoryItem, new HistoryItemProducer(ProduceCustomFilterInsertHistoryItem));
			producers.Add((int)HistoryItemType.CustomFilterCriterionRemoveHistoryItem, new HistoryItemProducer(ProduceCustomFilterRemoveHistoryItem));
			producers.Add((int)HistoryItemType.FilterCriteriaFilterByBlank, new HistoryItemProducer(ProduceFilterCriteriaFilterByBlankHistoryItem));
			// Cell content changes are split by kind: plain value, assignment, formula, formula on
			// saved data, formula modified, value replaced with formula, and formula replaced with
			// value. The two replacement directions are separate codes, so each direction of a
			// value/formula switch is rebuilt by its own producer.
			producers.Add((int)HistoryItemType.ValueChangedCellSpecific, new HistoryItemProducer(ProduceCellValueChangedHistoryItem));
			producers.Add((int)HistoryItemType.AssignValue, new HistoryItemProducer(ProduceAssignValueHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedCellFormula, new HistoryItemProducer(ProduceCellFormulaChangedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedCellFormulaOnSavedData, new HistoryItemProducer(ProduceCellFormulaChangedOnSavedDataHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedCellFormulaModified, new HistoryItemProducer(ProduceCellFormulaModifiedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedCellValueReplacedWithFormula, new HistoryItemProducer(ProduceCellValueReplacedWithFormulaHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedCellFormulaReplacedWithValue, new HistoryItemProducer(ProduceCellFormulaReplacedWithValueHistoryItem));
			// Merging and unmerging cell values have their own codes. They are separate from the
			// merged-cell collection range insertion and removal codes, which track the stored
			// merged ranges. The references collection has a matching insertion/removal pair.
			producers.Add((int)HistoryItemType.ValueChangedCellMergeValues, new HistoryItemProducer(ProduceCellMergeHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedCellUnmergeValues, new HistoryItemProducer(ProduceCellUnMergeHistoryItem));
			producers.Add((int)HistoryItemType.MergedCellCollectionRangeInsertion, new HistoryItemProducer(ProduceMergedCellCollectionRangeInsertionHistoryItem));
			producers.Add((int)HistoryItemType.MergedCellCollectionRangeRemoval, new HistoryItemProducer(ProduceMergedCellCollectionRangeRemovalHistoryItem));
			producers.Add((int)HistoryItemType.ReferencesCollectionRangeInsertion, new HistoryItemProducer(ProduceReferencesCollectionRangeInsertionHistoryItem));
			producers.Add((int)HistoryItemType.ReferencesCollectionRangeRemoval, new HistoryItemProducer(ProduceReferencesCollectionRangeRemovalHistoryItem));
			// Defined-name reallocation of dependent cells and chart sheet chart replacement are
			// registered here. The packed-array value codes that follow are split by element
			// width: byte and int each have a code and producer, so the stored code also says
			// which width to rebuild.
			producers.Add((int)HistoryItemType.DefinedNameReallocateDependentCellsHistoryItem, new HistoryItemProducer(ProduceDefinedNameReallocateDependentCellsHistoryItem));
			producers.Add((int)HistoryItemType.ChartSheetReplaceChart, new HistoryItemProducer(ProduceChartsheetChartReplacedHistoryItem));
			producers.Add((int)HistoryItemType.PerformancePackedArrayByteCellValue, new HistoryItemProducer(ProduceSetBytePackedValuesHistoryItem));
			producers.Add((int)HistoryItemType.PerformancePackedArrayIntCellValue, new HistoryItemProducer(ProduceSetIntPackedValuesHistoryItem));
			// Row height has three codes: the height, the is-custom flag and the custom height.
			// The default row height has a matching trio. Setting a custom height can therefore be
			// recorded as separate items for the flag and the value.
			producers.Add((int)HistoryItemType.RowHeightChanged, new HistoryItemProducer(ProduceSetRowHeightHistoryItem));
			producers.Add((int)HistoryItemType.RowIsCustomHeightChanged, new HistoryItemProducer(ProduceSetIsCustomRowHeightHistoryItem));
			producers.Add((int)HistoryItemType.RowCustomHeightChanged, new HistoryItemProducer(ProduceSetCustomRowHeightHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedDefaultRowHeight, new HistoryItemProducer(ProduceSetDefaultRowHeightHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedIsCustomDefaultRowHeight, new HistoryItemProducer(ProduceSetIsCustomDefaultRowHeightHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedCustomDefaultRowHeight, new HistoryItemProducer(ProduceSetCustomDefaultRowHeightHistoryItem));
			// Default column width, column cell format index, column width index and column info
			// index each have a code. Cell style format index changes are registered alongside
			// them.
			producers.Add((int)HistoryItemType.ValueChangedDefaultColumnWidth, new HistoryItemProducer(ProduceSetDefaultColumnWidthHistoryItem));
			producers.Add((int)HistoryItemType.ColumnCellFormatIndexChanged, new HistoryItemProducer(ProduceColumnCellFormatIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.ColumnWidthIndexChanged, new HistoryItemProducer(ProduceColumnWidthIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.ColumnInfoIndexChanged, new HistoryItemProducer(ProduceColumnInfoIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.CellStyleFormatIndexChanged, new HistoryItemProducer(ProduceCellStyleFormatIndexChangeHistoryItem));
			// Data validation has two codes, one for its range and one for its expression, each
			// with a producer. Data validation items themselves are registered through the generic
			// helper below.
			producers.Add((int)HistoryItemType.DataValidationRangeChanged, new HistoryItemProducer(ProduceChangeDataValidationRangeHistoryItem));
			producers.Add((int)HistoryItemType.ChangeDataValidationExpression, new HistoryItemProducer(ProduceChangeDataValidationExpressionHistoryItem));
			// Range insertion and removal come as before/after codes, registered out of order:
			// inserted-after and removed-after come first, and removed-before and inserted-before
			// come last. Shifting cells up and down, and document formulas changed before/after,
			// sit between them. Each half needs its own line for a two-part change to be rebuilt.
			producers.Add((int)HistoryItemType.ValueChangedRangeInsertedAfter, new HistoryItemProducer(ProduceRangeInsertedAfterHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedRangeRemovedAfter, new HistoryItemProducer(ProduceRangeRemovedAfterHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedShiftCellsUp, new HistoryItemProducer(ProduceShiftCellsUpHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedShiftCellsDown, new HistoryItemProducer(ProduceShiftCellsDownHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedDocumentFormulasChangedBefore, new HistoryItemProducer(ProduceDocumentFormulasChangedBeforeHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedDocumentFormulasChangedAfter, new HistoryItemProducer(ProduceDocumentFormulasChangedAfterHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedRangeRemovedBefore, new HistoryItemProducer(ProduceRangeRemovedBeforeHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedRangeInsertedBefore, new HistoryItemProducer(ProduceRangeInsertedBeforeHistoryItem));
			// Autofilter column info and differential format index changes have separate codes.
			// The formula data expression and the four VML client data formula codes follow:
			// camera picture, list items source range, linked formula and macro.
			producers.Add((int)HistoryItemType.AutoFilterColumnInfoChanged, new HistoryItemProducer(ProduceAutoFilterColumnInfoIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.AutoFilterColumnDifferentialFormatChanged, new HistoryItemProducer(ProduceAutoFilterColumnDifferentialFormatIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.FormulaDataExpressionChanged, new HistoryItemProducer(ProduceFormulaDataExpressionPropertyChangedHistoryItem));
			producers.Add((int)HistoryItemType.VmlClientDataCameraPictureFormulaChanged, new HistoryItemProducer(ProduceVmlClientDataCameraPictureFormulaChangedHistoryItem));
			producers.Add((int)HistoryItemType.VmlClientDataListItemsSourceRangeChanged, new HistoryItemProducer(ProduceVmlClientDataListItemsSourceRangeFormulaChangedHistoryItem));
			producers.Add((int)HistoryItemType.VmlClientDataLinkedFormulaChanged, new HistoryItemProducer(ProduceVmlClientDataLinkedFormulaChangedHistoryItem));
			producers.Add((int)HistoryItemType.VmlClientDataFormulaMacroChanged, new HistoryItemProducer(ProduceVmlClientDataFormulaMacroChangedHistoryItem));
			// External links register insertion and removal. The shared formula codes then cover
			// range change, expression change, and a combined expression-and-range change. The
			// combined code lets one item carry both parts instead of needing two separate items.
			producers.Add((int)HistoryItemType.ExternalLinkInsert, new HistoryItemProducer(ProduceExternalLinkInsertHistoryItem));
			producers.Add((int)HistoryItemType.ExternalLinkRemoved, new HistoryItemProducer(ProduceExternalLinkRemovedHistoryItem));
			producers.Add((int)HistoryItemType.SharedFormulaRangeChanged, new HistoryItemProducer(ProduceSharedFormulaRangeChangedHistoryItem));
			producers.Add((int)HistoryItemType.SharedFormulaExpressionChanged, new HistoryItemProducer(ProduceSharedFormulaExpressionChangedHistoryItem));
			producers.Add((int)HistoryItemType.SharedFormulaExpressionAndRangeChanged, new HistoryItemProducer(ProduceSharedFormulaExpressionAndRangeChangedHistoryItem));
			// Sparkline groups have expression and colors codes; individual sparklines have
			// expression and position codes. The ignored-error range, scenario range and scenario
			// input cell reference follow.
			producers.Add((int)HistoryItemType.ValueChangedSparklineGroupExpression, new HistoryItemProducer(ProduceSparklineGroupExpressionHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSparklineGroupColors, new HistoryItemProducer(ProduceSparklineGroupColorsHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSparklineExpression, new HistoryItemProducer(ProduceSparklineExpressionHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSparklinePosition, new HistoryItemProducer(ProduceSparklinePositionHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedIgnoredErrorRange, new HistoryItemProducer(ProduceIgnoredErrorRangeChangedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedScenarioRange, new HistoryItemProducer(ProduceScenarioRangeChangedHistoryItem));
			producers.Add((int)HistoryItemType.ScenarioInputCellReference, new HistoryItemProducer(ProduceScenarioInputCellReferenceHistoryItem));
			// Header/footer pictures have add and remove codes. Table totals row changes have one
			// code, and the bounded range codes cover row visibility, moves, the before/after pair
			// around a cut operation, and rows inserted and removed.
			producers.Add((int)HistoryItemType.SheetHeaderFooterPictureCollectionAdd, new HistoryItemProducer(ProduceHFPictureCollectionAddHistoryItem));
			producers.Add((int)HistoryItemType.SheetHeaderFooterPictureCollectionRemove, new HistoryItemProducer(ProduceHFPictureCollectionRemoveHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedChangingTableTotalsRow, new HistoryItemProducer(ProduceChangingTableTotalsRowHistoryItem));
			producers.Add((int)HistoryItemType.BoundedRangeRowVisibilityChanged, new HistoryItemProducer(ProduceBoundedRangeRowVisibilityChangedHistoryItem));
			producers.Add((int)HistoryItemType.BoundedRangeMoved, new HistoryItemProducer(ProduceBoundedRangeMovedHistoryItem));
			producers.Add((int)HistoryItemType.BoundedRangeBeforeCutRangeOperation, new HistoryItemProducer(ProduceBoundedRangeBeforeCutRangeOperationHistoryItem));
			producers.Add((int)HistoryItemType.BoundedRangeAfterCutRangeOperation, new HistoryItemProducer(ProduceBoundedRangeAfterCutRangeOperationHistoryItem));
			producers.Add((int)HistoryItemType.BoundedRangeRowsInserted, new HistoryItemProducer(ProduceBoundedRangeRowsInsertedHistoryItem));
			producers.Add((int)HistoryItemType.BoundedRangeRowsRemoved, new HistoryItemProducer(ProduceBoundedRangeRowsRemovedHistoryItem));
			// Spreadsheet column codes cover insertion, range removal, offset move, start index
			// change and range clearing. The move code is wired to the columns-offset producer.
			// Cell tags have changed, cleared, range removed and locked codes, and shared formula
			// add and remove follow.
			producers.Add((int)HistoryItemType.ValueChangedSpreadsheetColumnInserted, new HistoryItemProducer(ProduceSpreadsheetColumnInsertedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSpreadsheetColumnRemoved, new HistoryItemProducer(ProduceSpreadsheetColumnRangeRemovedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSpreadsheetColumnMove, new HistoryItemProducer(ProduceSpreadsheetColumnsOffsetHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSpreadsheetColumnStartIndex, new HistoryItemProducer(ProduceSpreadsheetColumnStartIndexChangedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSpreadsheetColumnCleared, new HistoryItemProducer(ProduceSpreadsheetColumnRangeClearedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSpreadsheetCellTags, new HistoryItemProducer(ProduceSpreadsheetCellTagsChangedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSpreadsheetCellTagsCleared, new HistoryItemProducer(ProduceSpreadsheetCellTagsClearedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSpreadsheetCellTagsRemoved, new HistoryItemProducer(ProduceSpreadsheetCellTagsRangeRemovedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSpreadsheetCellTagsLocked, new HistoryItemProducer(ProduceSpreadsheetCellTagsLockHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSharedFormulaAdd, new HistoryItemProducer(ProduceSharedFormulaAddHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedSharedFormulaRemove, new HistoryItemProducer(ProduceSharedFormulaRemoveHistoryItem));
			// Table codes cover the empty operation, column insert and remove-at, range, display
			// name, single column name, all column names, and the header and totals flags. Totals
			// row label, totals row function and column formula are separate codes per column
			// property.
			producers.Add((int)HistoryItemType.TableEmptyOperationHistoryItem, new HistoryItemProducer(ProduceEmptyOperationHistoryItem));
			producers.Add((int)HistoryItemType.TableInsertColumn, new HistoryItemProducer(ProduceTableInsertColumnHistoryItem));
			producers.Add((int)HistoryItemType.TableColumnRemoveAt, new HistoryItemProducer(ProduceTableColumnRemoveAtHistoryItem));
			producers.Add((int)HistoryItemType.TableChangeRange, new HistoryItemProducer(ProduceChangeTableRangeHistoryItem));
			producers.Add((int)HistoryItemType.TableChangeDisplayName, new HistoryItemProducer(ProduceChangeTableDisplayNameHistoryItem));
			producers.Add((int)HistoryItemType.TableColumnChangeName, new HistoryItemProducer(ProduceChangeTableColumnNameHistoryItem));
			producers.Add((int)HistoryItemType.TableChangeColumnNames, new HistoryItemProducer(ProduceChangeTableColumnNamesHistoryItem));
			producers.Add((int)HistoryItemType.TableHasHeadersPropertyChanged, new HistoryItemProducer(ProduceChangeTableHasHeadersPropertyHistoryItem));
			producers.Add((int)HistoryItemType.TableHasTotalsPropertyChanged, new HistoryItemProducer(ProduceChangeTableHasTotalsPropertyHistoryItem));
			producers.Add((int)HistoryItemType.TableTotalsRowLabel, new HistoryItemProducer(ProduceTableColumnTotalsRowLabelHistoryItem));
			producers.Add((int)HistoryItemType.TableTotalsRowFunction, new HistoryItemProducer(ProduceTableColumnTotalsRowFunctionHistoryItem));
			producers.Add((int)HistoryItemType.TableFormula, new HistoryItemProducer(ProduceTableColumnFormulaHistoryItem));
			// Index changes for tables and table styles are split by the owner and the kind of
			// format. Style element stripe size and differential format come first. Column cell,
			// differential and apply-flag indexes follow, then table info, differential, cell,
			// border and apply-flag indexes.
			producers.Add((int)HistoryItemType.TableStyleElementFormatStripeSizeInfoIndexChanged, new HistoryItemProducer(ProduceTableStyleElementFormatStripeSizeInfoIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.TableStyleElementFormatDifferentialFormatIndexChanged, new HistoryItemProducer(ProduceTableStyleElementFormatDifferentialFormatIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.TableColumnCellFormatIndexChanged, new HistoryItemProducer(ProduceTableColumnCellFormatIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.TableColumnDifferentialFormatIndexChanged, new HistoryItemProducer(ProduceTableColumnDifferentialFormatIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.TableColumnInfoApplyFlagsIndexChanged, new HistoryItemProducer(ProduceTableColumnInfoApplyFlagsIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.TableInfoIndexChanged, new HistoryItemProducer(ProduceTableInfoIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.TableDifferentialFormatIndexChanged, new HistoryItemProducer(ProduceTableDifferentialFormatIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.TableCellFormatIndexChanged, new HistoryItemProducer(ProduceTableCellFormatIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.TableBorderFormatIndexChanged, new HistoryItemProducer(ProduceTableBorderFormatIndexChangeHistoryItem));
			producers.Add((int)HistoryItemType.TableApplyFlagsIndexChanged, new HistoryItemProducer(ProduceTableApplyFlagsIndexChangeHistoryItem));
			// Table styles register the style, its name and its table type. The style collection
			// registers add, remove, setting the default table and pivot styles, and the two
			// has-default-name flags. The defaults for tables and for pivots are separate codes.
			producers.Add((int)HistoryItemType.TableStyle, new HistoryItemProducer(ProduceTableStyleHistoryItem));
			producers.Add((int)HistoryItemType.TableStyleChangeName, new HistoryItemProducer(ProduceTableStyleChangeNameHistoryItem));
			producers.Add((int)HistoryItemType.TableStyleChangeTableType, new HistoryItemProducer(ProduceTableStyleChangeTableTypeHistoryItem));
			producers.Add((int)HistoryItemType.TableStyleCollectionAdd, new HistoryItemProducer(ProduceTableStyleCollectionAddHistoryItem));
			producers.Add((int)HistoryItemType.TableStyleCollectionRemove, new HistoryItemProducer(ProduceTableStyleCollectionRemoveHistoryItem));
			producers.Add((int)HistoryItemType.TableStyleCollectionSetDefaultTableStyle, new HistoryItemProducer(ProduceTableStyleCollectionSetDefaultTableStyleHistoryItem));
			producers.Add((int)HistoryItemType.TableStyleCollectionSetDefaultPivotStyle, new HistoryItemProducer(ProduceTableStyleCollectionSetDefaultPivotStyleHistoryItem));
			producers.Add((int)HistoryItemType.TableStyleCollectionHasDefaultTableStyleName, new HistoryItemProducer(ProduceTableStyleCollectionHasDefaultTableStyleNameHistoryItem));
			producers.Add((int)HistoryItemType.TableStyleCollectionHasDefaultPivotStyleName, new HistoryItemProducer(ProduceTableStyleCollectionHasDefaultPivotStyleNameHistoryItem));
			// Table format-cache markup, the custom in-place editor range change and input cell
			// removal at a position are registered here. The input-cell removal code is wired to
			// the collection remove-at producer.
			producers.Add((int)HistoryItemType.TableMarkupForInvalidateFormatCacheHistoryItem, new HistoryItemProducer(ProduceMarkupTablesForInvalidateFormatCacheHistoryItem));
			producers.Add((int)HistoryItemType.CustomCellInplaceEditorRangeChangedHistoryItem, new HistoryItemProducer(ProduceCustomCellInplaceEditorRangeChangedHistoryItem));
			producers.Add((int)HistoryItemType.ValueChangedDeleteInputCellAtHistoryItem, new HistoryItemProducer(ProduceInputCellCollectionRemoveAtHistoryItem));
			// Run-length collection operations register boolean variants only: set value, set
			// range value, set range, insert value, insert range and remove range. A run-length
			// collection of another element type has no producer among these lines.
			producers.Add((int)HistoryItemType.UndoableRleCollectionSetValueBool, new HistoryItemProducer(ProduceUndoableRleCollectionSetValueHistoryItemBool));
			producers.Add((int)HistoryItemType.UndoableRleCollectionSetRangeValueHistoryItemBool, new HistoryItemProducer(ProduceUndoableRleCollectionSetRangeValueHistoryItemBool));
			producers.Add((int)HistoryItemType.UndoableRleCollectionSetRangeHistoryItemBool, new HistoryItemProducer(ProduceUndoableRleCollectionSetRangeHistoryItemBool));
			producers.Add((int)HistoryItemType.UndoableRleCollectionInsertValueHistoryItemBool, new HistoryItemProducer(ProduceUndoableRleCollectionInsertValueHistoryItemBool));
			producers.Add((int)HistoryItemType.UndoableRleCollectionInsertRangeHistoryItemBool, new HistoryItemProducer(ProduceUndoableRleCollectionInsertRangeHistoryItemBool));
			producers.Add((int)HistoryItemType.UndoableRleCollectionRemoveRangeHistoryItemBool, new HistoryItemProducer(ProduceUndoableRleCollectionRemoveRangeHistoryItemBool));
			// Shiftable collection operations come in two sets: set item, remove, shift down and
			// shift up. The plain codes are wired to producers suffixed ICell, and the
			// indexed-access codes to producers suffixed Row. Which set a stored item uses
			// therefore also fixes the element kind it is rebuilt for.
			producers.Add((int)HistoryItemType.ShiftableCollectionSetItem, new HistoryItemProducer(ProduceShiftableCollectionSetItemHistoryItemICell));
			producers.Add((int)HistoryItemType.ShiftableCollectionRemove, new HistoryItemProducer(ProduceShiftableCollectionRemoveHistoryItemICell));
			producers.Add((int)HistoryItemType.ShiftableCollectionShiftDown, new HistoryItemProducer(ProduceShiftableCollectionShiftDownHistoryItemICell));
			producers.Add((int)HistoryItemType.ShiftableCollectionShiftUp, new HistoryItemProducer(ProduceShiftableCollectionShiftUpHistoryItemICell));
			producers.Add((int)HistoryItemType.ShiftableCollectionIndexedAccessSetItem, new HistoryItemProducer(ProduceShiftableCollectionIndexedAccessSetItemHistoryItemRow));
			producers.Add((int)HistoryItemType.ShiftableCollectionIndexedAccessRemove, new HistoryItemProducer(ProduceShiftableCollectionIndexedAccessRemoveHistoryItemRow));
			producers.Add((int)HistoryItemType.ShiftableCollectionIndexedAccessShiftDown, new HistoryItemProducer(ProduceShiftableCollectionIndexedAccessShiftDownHistoryItemRow));
			producers.Add((int)HistoryItemType.ShiftableCollectionIndexedAccessShiftUp, new HistoryItemProducer(ProduceShiftableCollectionIndexedAccessShiftUpHistoryItemRow));
			// Event action codes are split per value type: int, uint, long, string, boolean, byte,
			// float and double, plus nullable int, long and boolean. A nullable and a non-nullable
			// action of the same base type use different codes, so nullability is carried by the
			// code itself.
			producers.Add((int)HistoryItemType.EventActionInt, new HistoryItemProducer(ProduceActionIntHistoryItem));
			producers.Add((int)HistoryItemType.EventActionUInt, new HistoryItemProducer(ProduceActionUIntHistoryItem));
			producers.Add((int)HistoryItemType.EventActionNullableInt, new HistoryItemProducer(ProduceActionNullableIntHistoryItem));
			producers.Add((int)HistoryItemType.EventActionLong, new HistoryItemProducer(ProduceActionLongHistoryItem));
			producers.Add((int)HistoryItemType.EventActionNullableLong, new HistoryItemProducer(ProduceActionNullableLongHistoryItem));
			producers.Add((int)HistoryItemType.EventActionString, new HistoryItemProducer(ProduceActionStringHistoryItem));
			producers.Add((int)HistoryItemType.EventActionBoolean, new HistoryItemProducer(ProduceActionBooleanHistoryItem));
			producers.Add((int)HistoryItemType.EventActionNullableBoolean, new HistoryItemProducer(ProduceActionNullableBooleanHistoryItem));
			producers.Add((int)HistoryItemType.EventActionByte, new HistoryItemProducer(ProduceActionByteHistoryItem));
			producers.Add((int)HistoryItemType.EventActionFloat, new HistoryItemProducer(ProduceActionFloatHistoryItem));
			producers.Add((int)HistoryItemType.EventActionDouble, new HistoryItemProducer(ProduceActionDoubleHistoryItem));
			// Further event action codes cover adjustable coordinate, angle and point, pivot
			// cache, cell range and parsed expression values. Each value type has exactly one code
			// and one producer, so adding a new action value type needs a new enum member and a
			// new line.
			producers.Add((int)HistoryItemType.EventActionAdjustableCoordinate, new HistoryItemProducer(ProduceActionAdjustableCoordinateHistoryItem));
			producers.Add((int)HistoryItemType.EventActionAdjustableAngle, new HistoryItemProducer(ProduceActionAdjustableAngleHistoryItem));
			producers.Add((int)HistoryItemType.EventActionAdjustablePoint, new HistoryItemProducer(ProduceActionAdjustablePointHistoryItem));
			producers.Add((int)HistoryItemType.EventActionPivotCache, new HistoryItemProducer(ProduceActionPivotCacheHistoryItem));
			producers.Add((int)HistoryItemType.EventActionCellRange, new HistoryItemProducer(ProduceActionCellRangeHistoryItem));
			producers.Add((int)HistoryItemType.EventActionParsedExpression, new HistoryItemProducer(ProduceActionParsedExpressionHistoryItem));
			// Form control properties register the macro formula, the list items source range
			// formula and the linked formula. These mirror the three VML client data formula codes
			// above, which are wired to their own VML producers.
			producers.Add((int)HistoryItemType.FormControlPropertiesFormulaMacro, new HistoryItemProducer(ProduceFormControlPropertiesFormulaMacroHistoryItem));
			producers.Add((int)HistoryItemType.FormControlPropertiesListItemsSourceRangeFormula, new HistoryItemProducer(ProduceFormControlPropertiesListItemsSourceRangeFormulaHistoryItem));
			producers.Add((int)HistoryItemType.FormControlPropertiesLinkedFormula, new HistoryItemProducer(ProduceFormControlPropertiesLinkedFormulaHistoryItem));
			// Pivot table location codes cover a shifted range, the range, the page fields range
			// and the whole range. Pivot cache refresh date and group-by range follow, then the
			// data field subtotal and show-data-as codes.
			producers.Add((int)HistoryItemType.PivotTableLocationShiftRangeHistoryItem, new HistoryItemProducer(ProducePivotTableLocationShiftRangeHistoryItem));
			producers.Add((int)HistoryItemType.PivotTableLocationRangeHistoryItem, new HistoryItemProducer(ProducePivotTableLocationRangeHistoryItem));
			producers.Add((int)HistoryItemType.PivotTableLocationPageFieldsRangeHistoryItem, new HistoryItemProducer(ProducePivotTableLocationPageFieldsRangeHistoryItem));
			producers.Add((int)HistoryItemType.PivotTableLocationWholeRangeHistoryItem, new HistoryItemProducer(ProducePivotTableLocationWholeRangeHistoryItem));
			producers.Add((int)HistoryItemType.PivotCacheRefreshedDateHistoryItem, new HistoryItemProducer(ProducePivotCacheRefreshedDateHistoryItem));
			producers.Add((int)HistoryItemType.PivotCacheRangeGroupByHistoryItem, new HistoryItemProducer(ProducePivotCacheRangeGroupByHistoryItem));
			producers.Add((int)HistoryItemType.PivotDataFieldSubtotalHistoryItem, new HistoryItemProducer(ProducePivotDataFieldSubtotalHistoryItem));
			producers.Add((int)HistoryItemType.PivotDataFieldShowDataAsHistoryItem, new HistoryItemProducer(ProducePivotDataFieldShowDataAsHistoryItem));
			// Model shape path fill mode and guide formula, picture formula, and shape 3D preset
			// type and material type are registered here. The 3D preset type and preset material
			// are two codes, so changing both produces two items.
			producers.Add((int)HistoryItemType.ModelShapePathFillModeHistoryItem, new HistoryItemProducer(ProduceModelShapePathFillModeHistoryItem));
			producers.Add((int)HistoryItemType.ModelShapeGuideFormulaHistoryItem, new HistoryItemProducer(ProduceModelShapeGuideFormulaHistoryItem));
			producers.Add((int)HistoryItemType.PictureFormulaHistoryItem, new HistoryItemProducer(ProducePictureFormulaHistoryItem));
			producers.Add((int)HistoryItemType.Shape3DPropertiesPresetType, new HistoryItemProducer(ProduceShape3DPropertiesPresetTypeHistoryItem));
			producers.Add((int)HistoryItemType.Shape3DPropertiesPresetMaterialType, new HistoryItemProducer(ProduceShape3DPropertiesPresetMaterialTypeHistoryItem));
			// VML shape collection add and remove, the ChartEx data reference change and the
			// threaded comment position change are the last explicit registrations before the
			// generic collection helpers.
			producers.Add((int)HistoryItemType.VmlShapeCollectionAdd, new HistoryItemProducer(ProduceVmlShapeCollectionAddHistoryItem));
			producers.Add((int)HistoryItemType.VmlShapeCollectionRemove, new HistoryItemProducer(ProduceVmlShapeCollectionRemoveHistoryItem));
			producers.Add((int)HistoryItemType.ChartExDataReferenceChange, new HistoryItemProducer(ProduceChartExDataReferenceHistoryItem));
			producers.Add((int)HistoryItemType.ThreadedCommentPositionChangedHistoryItem, new HistoryItemProducer(ProduceThreadedCommentPositionChangedHistoryItem));
			// From here on, each call hands an element type and a code to
			// RegisterUndoableCollectionProducers. That helper decides what entries to add for the
			// element type, so this method supplies only the type/code pair. Legacy comments,
			// conditional formats, data validations, cell ranges, hyperlinks, ignored errors,
			// scenarios and input cells come first.
			RegisterUndoableCollectionProducers<Comment>((int)HistoryItemType.CommentItem);
			RegisterUndoableCollectionProducers<ConditionalFormatting>((int)HistoryItemType.ConditionalFormatting);
			RegisterUndoableCollectionProducers<DataValidation>((int)HistoryItemType.DataValidation);
			RegisterUndoableCollectionProducers<CellRange>((int)HistoryItemType.CellRangeItem);
			RegisterUndoableCollectionProducers<ModelHyperlink>((int)HistoryItemType.HyperlinkItem);
			RegisterUndoableCollectionProducers<IgnoredError>((int)HistoryItemType.IgnoredError);
			RegisterUndoableCollectionProducers<Scenario>((int)HistoryItemType.Scenario);
			RegisterUndoableCollectionProducers<InputCell>((int)HistoryItemType.InputCellItem);
			// Date groupings, sparkline groups and sparklines, tables and array formulas are
			// registered as collection element types. Their collection changes are rebuilt through
			// the helper's producers, separately from the property codes registered above.
			RegisterUndoableCollectionProducers<DateGrouping>((int)HistoryItemType.DateGroupingItem);
			RegisterUndoableCollectionProducers<SparklineGroup>((int)HistoryItemType.SparklineGroupItem);
			RegisterUndoableCollectionProducers<ModelSparkline>((int)HistoryItemType.SparklineItem);
			RegisterUndoableCollectionProducers<Table>((int)HistoryItemType.TableItem);
			RegisterUndoableCollectionProducers<ArrayFormula>((int)HistoryItemType.ArrayFormulaItem);
			// Chart-related collections follow: axes, charts, legend entries, series, shape
			// properties, chart views, band formats, data labels, data points, error bars and
			// trendlines. Interface types such as ISeries and IChartView are passed directly as
			// the element type.
			RegisterUndoableCollectionProducers<AxisBase>((int)HistoryItemType.AxisCollectionItem);
			RegisterUndoableCollectionProducers<Chart>((int)HistoryItemType.ChartItem);
			RegisterUndoableCollectionProducers<LegendEntry>((int)HistoryItemType.LegendEntryItem);
			RegisterUndoableCollectionProducers<ISeries>((int)HistoryItemType.SeriesCollectionItem);
			RegisterUndoableCollectionProducers<ShapeProperties>((int)HistoryItemType.ShapeCollectionItem);
			RegisterUndoableCollectionProducers<IChartView>((int)HistoryItemType.ChartViewItem);
			RegisterUndoableCollectionProducers<BandFormat>((int)HistoryItemType.BandFormatItem);
			RegisterUndoableCollectionProducers<DataLabel>((int)HistoryItemType.DataLabelCollectionItem);
			RegisterUndoableCollectionProducers<DataPoint>((int)HistoryItemType.DataPointCollectionItem);
			RegisterUndoableCollectionProducers<ErrorBars>((int)HistoryItemType.ErrorBarCollectionItem);
			RegisterUndoableCollectionProducers<Trendline>((int)HistoryItemType.TrendlineItem);
			// Pivot collections are registered next: caches, calculated items, cache fields,
			// record values, data fields, fields, items, filters, area references, formats,
			// conditional formats, areas, chart formats, hierarchies, member properties, pivot
			// chart formats, field references, page fields and pivot tables.
			RegisterUndoableCollectionProducers<PivotCache>((int)HistoryItemType.PivotCacheItem);
			RegisterUndoableCollectionProducers<PivotCacheCalculatedItem>((int)HistoryItemType.CalculatedItemItem);
			RegisterUndoableCollectionProducers<IPivotCacheField>((int)HistoryItemType.PivotCacheFieldItem);
			RegisterUndoableCollectionProducers<IPivotCacheRecordValue>((int)HistoryItemType.PivotCacheRecordValueItem);
			RegisterUndoableCollectionProducers<PivotDataField>((int)HistoryItemType.DataFieldItem);
			RegisterUndoableCollectionProducers<PivotField>((int)HistoryItemType.ColumnFieldsItem);
			RegisterUndoableCollectionProducers<PivotItem>((int)HistoryItemType.ItemItem);
			RegisterUndoableCollectionProducers<PivotFilter>((int)HistoryItemType.FilterItem);
			RegisterUndoableCollectionProducers<PivotAreaReference>((int)HistoryItemType.AreaReferenceItem);
			RegisterUndoableCollectionProducers<PivotFormat>((int)HistoryItemType.FormatItem);
			RegisterUndoableCollectionProducers<PivotConditionalFormat>((int)HistoryItemType.ConditionalFormatItem);
			RegisterUndoableCollectionProducers<PivotArea>((int)HistoryItemType.AreaItem);
			RegisterUndoableCollectionProducers<PivotChartFormat>((int)HistoryItemType.ChartFormatItem);
			RegisterUndoableCollectionProducers<PivotHierarchy>((int)HistoryItemType.HierarchyItem);
			RegisterUndoableCollectionProducers<MemberProperty>((int)HistoryItemType.PropertyItem);
			RegisterUndoableCollectionProducers<ChartPivotFormat>((int)HistoryItemType.PivotChartFormatItem);
			RegisterUndoableCollectionProducers<PivotFieldReference>((int)HistoryItemType.PivotFieldReferenceItem);
			RegisterUndoableCollectionProducers<PivotPageField>((int)HistoryItemType.PageFieldItem);
			// Slicers, slicer cache items, slicer caches, timelines and timeline caches each get
			// collection producers under their own code.
			RegisterUndoableCollectionProducers<Slicer>((int)HistoryItemType.SlicerItem);
			RegisterUndoableCollectionProducers<PivotTable>((int)HistoryItemType.PivotTableItem);
			RegisterUndoableCollectionProducers<SlicerCacheItem>((int)HistoryItemType.SlicerCacheItem);
			RegisterUndoableCollectionProducers<SlicerCache>((int)HistoryItemType.SlicerCacheCollectionItem);
			RegisterUndoableCollectionProducers<Timeline>((int)HistoryItemType.TimelineCollectionItem);
			RegisterUndoableCollectionProducers<TimelineCache>((int)HistoryItemType.TimelineCacheCollectionItem);
			// The helper is also called with int, long and string. It therefore accepts value
			// types and strings as well as model classes, and T is not limited to model objects.
			// Each primitive element type has its own code.
			RegisterUndoableCollectionProducers<int>((int)HistoryItemType.IntUndoableCollectionItem);
			RegisterUndoableCollectionProducers<long>((int)HistoryItemType.LongUndoableCollectionItem);
			RegisterUndoableCollectionProducers<string>((int)HistoryItemType.StringUndoableCollectionItem);
			// Drawing collections are registered here: gradient stops, path points, connection
			// points, paths, path instructions, guides and color transforms.
			RegisterUndoableCollectionProducers<DrawingGradientStop>((int)HistoryItemType.FixedGradientStopCollectionItem);
			RegisterUndoableCollectionProducers<AdjustablePoint>((int)HistoryItemType.PathPointCollectionItem);
			RegisterUndoableCollectionProducers<ModelShapeConnection>((int)HistoryItemType.ConnectionPointsCollectionItem);
			RegisterUndoableCollectionProducers<ModelShapePath>((int)HistoryItemType.PathCollectionItem);
			RegisterUndoableCollectionProducers<IPathInstruction>((int)HistoryItemType.PathInstructionsCollectionItem);
			RegisterUndoableCollectionProducers<ModelShapeGuide>((int)HistoryItemType.GuidesCollectionItem);
			RegisterUndoableCollectionProducers<ColorTransformBase>((int)HistoryItemType.ColorTransformBaseItem);
			// Drawing text paragraphs, text runs (through the IDrawingTextRun interface), tab
			// stops and drawing effects get collection producers. These complement the
			// per-property drawing text codes registered above.
			RegisterUndoableCollectionProducers<DrawingTextParagraph>((int)HistoryItemType.DrawingTextParagraphId);
			RegisterUndoableCollectionProducers<IDrawingTextRun>((int)HistoryItemType.DrawingTextRunId);
			RegisterUndoableCollectionProducers<DrawingTextTabStop>((int)HistoryItemType.DrawingTextTabStopId);
			RegisterUndoableCollectionProducers<IDrawingEffect>((int)HistoryItemType.DrawingEffectBaseItem);
			// Defined names, format overrides and the ChartEx collections follow: axes, series,
			// data points, data labels, chart data, data dimensions, levels and values.
			RegisterUndoableCollectionProducers<DefinedName>((int)HistoryItemType.DefinedNameItem);
			RegisterUndoableCollectionProducers<FormatOverride>((int)HistoryItemType.FormatOverrideItem);
			RegisterUndoableCollectionProducers<AxisEx>((int)HistoryItemType.AxisExItem);
			RegisterUndoableCollectionProducers<SeriesEx>((int)HistoryItemType.SeriesExItem);
			RegisterUndoableCollectionProducers<DataPointEx>((int)HistoryItemType.DataPointExItem);
			RegisterUndoableCollectionProducers<DataLabelEx>((int)HistoryItemType.DataLabelExItem);
			RegisterUndoableCollectionProducers<ChartDataEx>((int)HistoryItemType.ChartDataExItem);
			RegisterUndoableCollectionProducers<ChartExDataDimensionBase>((int)HistoryItemType.ChartExDataDimensionBaseItem);
			RegisterUndoableCollectionProducers<ChartExDataLevel>((int)HistoryItemType.ChartExDataLevelItem);
			RegisterUndoableCollectionProducers<ChartExDataValue>((int)HistoryItemType.ChartExDataValueItem);
			// Drawing colors, color transform collections and threaded comments are the last
			// registrations. A new HistoryItemType code gets a producer from this method only once
			// a line for it is added here, either as an explicit Add or as a generic collection
			// registration.
			RegisterUndoableCollectionProducers<DrawingColor>((int)HistoryItemType.DrawingColorItem);
			RegisterUndoableCollectionProducers<ColorTransformCollection>((int)HistoryItemType.ColorTransformCollectionItem);
			RegisterUndoableCollectionProducers<ThreadedComment>((int)HistoryItemType.ThreadedCommentItem);
		}
	}
	#endregion
}
