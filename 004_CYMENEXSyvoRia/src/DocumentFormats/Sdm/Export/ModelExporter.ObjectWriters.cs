/*
 * Serializes single model objects for history records: each writer casts the incoming object to
 * the type it expects and writes a short prefix that locates the object before handing it to a
 * typed writer for the body. The prefix is usually the owning sheet's id, or a parent's id from
 * HistoryWriter.GetObjectId, with -1 when there is no sheet or range. Some writers write no prefix
 * at all. Writers for polymorphic objects such as axes, series, drawing objects and text runs
 * write any type tag first and then dispatch through Visit to this exporter's visitor methods.
 * Writes are sequential, so the order of values is the layout. Pivot caches share one routine with
 * full export, which writes a part header and records each cache's export position.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.History;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.External;
using System;
using System.Linq;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Export {
	public partial class ModelExporter :
		IChartTextVisitor,
        IAxisVisitor,
        IChartViewVisitor,
        ISeriesVisitor,
        IDataReferenceVisitor,
		IDrawingEffectVisitor,
        IColorTransformVisitor,
        IDrawingFillVisitor,
        IDrawingText3DVisitor,
        IDrawingTextAutoFitVisitor,
        IDrawingBulletVisitor,
        IDrawingTextRunVisitor,
        IPathInstructionWalker,
        IDrawingObjectVisitor,
        IChainPrecedentVisitor,
        IHistoryWriter,
        IPivotCacheRecordValueVisitor,
        IPivotCellDataFieldCalculationInfoVisitor {
		/// <summary>
		/// The cast throws InvalidCastException on any other type; all of these writers rely on
		/// being called with the matching object type.
		/// </summary>
		void WriteCellObject(object obj) {
			ICell cell = (ICell)obj;
			// Sheet id and row index come before the cell body, giving the reader the cell's sheet
			// and row ahead of its contents.
			writer.Write(cell.SheetId);
			writer.Write(cell.RowIndex);
			WriteCell(cell);
		}
		void WriteRowObject(object obj) {
			CYMENEX.SyvoRia.Model.Row row = (CYMENEX.SyvoRia.Model.Row)obj;
			writer.Write(row.Sheet.SheetId);
			WriteRow(row);
		}
		void WriteColumnObject(object obj) {
			Column column = (Column)obj;
			writer.Write(column.Sheet.SheetId);
			WriteColumn(column);
		}
		/// <summary>
		/// A shared formula may have no range. In that case -1 fills the sheet slot, so the layout
		/// has the same shape either way: a formula on sheet 3 writes 3, one without a range writes
		/// -1, and both are followed by the formula body.
		/// </summary>
		void WriteSharedFormulaObject(object obj) {
			SharedFormula formula = (SharedFormula)obj;
			if (formula.Range == null)
				writer.Write(-1);
			else
				writer.Write(formula.Range.SheetId);
			WriteSharedFormula(model.DataContext, formula);
		}
		/// <summary>
		/// Uses the same -1 convention as shared formulas when the range is null.
		/// </summary>
		void WriteArrayFormulaObject(object obj) {
			ArrayFormula formula = (ArrayFormula)obj;
			if (formula.Range == null)
				writer.Write(-1);
			else
				writer.Write(formula.Range.SheetId);
			WriteArrayFormula(model.DataContext, formula);
		}
		/// <summary>
		/// External links belong to the workbook rather than a sheet, so no sheet prefix is
		/// written.
		/// </summary>
		void WriteExternalLinkObject(object obj) {
			ExternalLink externalLink = (ExternalLink)obj;
			WriteExternalLink(externalLink);
		}
		void WriteAutoFilterColumnObject(object obj) {
			AutoFilterColumn filterColumn = (AutoFilterColumn)obj;
			writer.Write(filterColumn.Sheet.SheetId);
			WriteAutoFilterColumn(filterColumn);
		}
		void WriteSortConditionObject(object obj) {
			SortCondition condition = (SortCondition)obj;
			writer.Write(condition.Sheet.SheetId);
			WriteSortCondition(condition);
		}
		void WriteCustomFilterObject(object obj) {
			CustomFilter filter = (CustomFilter)obj;
			WriteCustomFilter(filter);
		}
		/// <summary>
		/// A table column is located through its table's history id, not a sheet id; the table
		/// itself carries the sheet, as WriteTableObject shows.
		/// </summary>
		void WriteTableColumnObject(object obj) {
			TableColumn column = (TableColumn)obj;
			int tableId = HistoryWriter.GetObjectId(column.Table);
			writer.Write(tableId);
			WriteTableColumn(column);
		}
		void WriteTableObject(object obj) {
			Table table = (Table)obj;
			writer.Write(table.Worksheet.SheetId);
			WriteTable(table);
		}
		void WriteTableStyleObject(object obj) {
			TableStyle style = (TableStyle)obj;
			WriteTableStyle(style);
		}
		void WriteHyperlinkObject(object obj) {
			ModelHyperlink hyperlink = (ModelHyperlink)obj;
			writer.Write(hyperlink.Worksheet.SheetId);
			WriteHyperlink(hyperlink);
		}
		void WriteCommentObject(object obj) {
			Comment comment = (Comment)obj;
			writer.Write(comment.Worksheet.SheetId);
			WriteComment(comment);
		}
		void WriteCommentRunObject(object obj) {
			CommentRun run = (CommentRun)obj;
			writer.Write(run.Sheet.SheetId);
			WriteCommentRun(run);
		}
		void WriteDataValidationObject(object obj) {
			DataValidation dataValidation = (DataValidation)obj;
			writer.Write(dataValidation.Sheet.SheetId);
			WriteDataValidation(dataValidation);
		}
		void WriteIgnoredErrorObject(object obj) {
			IgnoredError ignoredError = (IgnoredError)obj;
			writer.Write(ignoredError.Sheet.SheetId);
			WriteIgnoredError(ignoredError);
		}
		void WriteConditionalFormattingObject(object obj) {
			ConditionalFormatting formatting = (ConditionalFormatting)obj;
			writer.Write(formatting.Sheet.SheetId);
			WriteConditionalFormatting(formatting);
		}
		void WriteScenarioObject(object obj) {
			Scenario scenario = (Scenario)obj;
			WriteScenario(scenario);
		}
		void WriteInputCellObject(object obj) {
			InputCell cell = (InputCell)obj;
			WriteInputCell(cell);
		}
		void WriteSparklineGroupObject(object obj) {
			SparklineGroup group = (SparklineGroup)obj;
			writer.Write(group.Sheet.SheetId);
			WriteSparklineGroup(group);
		}
		void WriteSparklineObject(object obj) {
			ModelSparkline sparkline = (ModelSparkline)obj;
			writer.Write(sparkline.Sheet.SheetId);
			WriteSparkline(sparkline);
		}
		void WriteHFPictureObject(object obj) {
			HFPicture picture = (HFPicture)obj;
			writer.Write(picture.Sheet.SheetId);
			WriteHFPicture(picture);
		}
		/// <summary>
		/// The persistent id comes before the range, and the range writer includes the sheet, so no
		/// separate sheet prefix is written here.
		/// </summary>
		void WriteCellRangeObject(object obj) {
			CellRange cellRange = (CellRange)obj;
			WritePersistentId(cellRange);
			WriteCellRangeWithSheet(cellRange);
		}
		/// <summary>
		/// The prefix order is sheet id, then the id of the container, then the drawing type as a
		/// short. Only after that does Visit dispatch to the type-specific IDrawingObjectVisitor
		/// method.
		/// </summary>
		void WriteFloatingObject(object obj) {
			IDrawingObject drawingObject = (IDrawingObject)obj;
			// The container's id is looked up before anything is written but written after the
			// sheet id; only the write order matters for the layout.
			int anchorId = HistoryWriter.GetObjectId(drawingObject.Container);
			writer.Write(drawingObject.Worksheet.SheetId);
			writer.Write(anchorId);
			GroupShape parentGroup = drawingObject.ParentGroup;
			// The parent group is pushed only when one exists, so the stack reflects the enclosing
			// group while the visitor methods run.
			if (parentGroup != null)
				groupShapes.Push(parentGroup);
			try {
				writer.Write((short)drawingObject.DrawingType);
				drawingObject.Visit(this);
			}
			finally {
				// Popping in finally keeps groupShapes balanced even if Visit throws, so a failed
				// write does not leave a stale group for the next object. The null test mirrors
				// the push, so nothing is popped that was not pushed.
				if (parentGroup != null)
					groupShapes.Pop();
			}
		}
		void WriteVmlShape(object obj) {
			VmlShape shape = (VmlShape)obj;
			writer.Write(shape.Sheet.SheetId);
			WriteVmlShape(shape);
		}
		void WriteAxisObject(object obj) {
			AxisBase axis = (AxisBase)obj;
			// The axis is located by its parent chart view's id; Visit then lets the axis pick its
			// own IAxisVisitor method.
			int chartViewId = HistoryWriter.GetObjectId(axis.Parent);
			writer.Write(chartViewId);
			axis.Visit(this);
		}
		void WriteLegendEntryObject(object obj) {
			LegendEntry entry = (LegendEntry)obj;
			int legendId = HistoryWriter.GetObjectId(entry.Parent);
			writer.Write(legendId);
			WriteLegendEntry(entry);
		}
		void WriteChartViewObject(object obj) {
			IChartView view = (IChartView)obj;
			int chartId = HistoryWriter.GetObjectId(view.Parent);
			writer.Write(chartId);
			WriteChartView(view);
		}
		/// <summary>
		/// The series is located by its view's id. The series type goes out as one byte before the
		/// visitor writes the type-specific body, so the kind is known before the body is read.
		/// </summary>
		void WriteSeriesObject(object obj) {
			ISeries series = (ISeries)obj;
			int viewId = HistoryWriter.GetObjectId(series.View);
			writer.Write(viewId);
			writer.Write((byte)series.SeriesType);
			series.Visit(this);
		}
		/// <summary>
		/// Data labels, data points, error bars and trendlines below all use the same prefix: their
		/// parent series' history id.
		/// </summary>
		void WriteDataLabelObject(object obj) {
			DataLabel label = (DataLabel)obj;
			int seriesId = HistoryWriter.GetObjectId(label.Parent);
			writer.Write(seriesId);
			WriteDataLabel(label);
		}
		void WriteDataPointObject(object obj) {
			DataPoint point = (DataPoint)obj;
			int seriesId = HistoryWriter.GetObjectId(point.Parent);
			writer.Write(seriesId);
			WriteDataPoint(point);
		}
		void WriteErrorBarsObject(object obj) {
			ErrorBars bars = (ErrorBars)obj;
			int seriesId = HistoryWriter.GetObjectId(bars.Parent);
			writer.Write(seriesId);
			WriteErrorBarsItem(bars);
		}
		void WriteTrendlineObject(object obj) {
			Trendline trendline = (Trendline)obj;
			int seriesId = HistoryWriter.GetObjectId(trendline.Parent);
			writer.Write(seriesId);
			WriteTrendline(trendline);
		}
		/// <summary>
		/// Band formats are located through their parent's id, which the variable name treats as a
		/// surface.
		/// </summary>
		void WriteBandFormatObject(object obj) {
			BandFormat bandFormat = (BandFormat)obj;
			int surfaceId = HistoryWriter.GetObjectId(bandFormat.Parent);
			writer.Write(surfaceId);
			WriteBandFormat(bandFormat);
		}
		/// <summary>
		/// No owner prefix is written for data references.
		/// </summary>
		void WriteChartDataReferenceObject(object obj) {
			IDataReference reference = (IDataReference)obj;
			WriteChartDataReference(reference);
		}
		void WriteChartTextObject(object obj) {
			IChartText text = (IChartText)obj;
			int parentId = HistoryWriter.GetObjectId(text.Parent);
			writer.Write(parentId);
			WriteChartText(text);
		}
		/// <summary>
		/// Shape properties are prefixed with their Parent's history id before the properties body.
		/// </summary>
		void WriteShapePropertiesObject(object obj) {
			ShapeProperties properties = (ShapeProperties)obj;
			int parentGroupId = HistoryWriter.GetObjectId(properties.Parent);
			writer.Write(parentGroupId);
			WriteShapeProperties(properties);
		}
		void WriteTextParagraphObject(object obj) {
			DrawingTextParagraph paragraph = (DrawingTextParagraph)obj;
			WriteTextParagraph(paragraph);
		}
		/// <summary>
		/// Text runs are written purely by visitor dispatch, with no prefix, so each run kind
		/// selects its own IDrawingTextRunVisitor method.
		/// </summary>
		void WriteTextRunObject(object obj) {
			IDrawingTextRun textRun = (IDrawingTextRun)obj;
			textRun.Visit(this);
		}
		void WriteDrawingGradientStopObject(object obj) {
			DrawingGradientStop stop = (DrawingGradientStop)obj;
			WriteDrawingGradientStop(stop);
		}
		void WriteAdjustablePointObject(object obj) {
			AdjustablePoint point = (AdjustablePoint)obj;
			// The as cast yields null both when DocumentModelPart is null and when it is some
			// other part type. Either case writes -1, so points on non-sheet parts still fill the
			// slot.
			InternalSheetBase sheet = point.DocumentModelPart as InternalSheetBase;
			writer.Write(sheet != null ? sheet.SheetId : -1);
			WriteAdjustablePoint(point);
		}
		/// <summary>
		/// The same sheet-or--1 rule as adjustable points applies to connections, paths and guides.
		/// </summary>
		void WriteShapeConnectionObject(object obj) {
			ModelShapeConnection connection = (ModelShapeConnection)obj;
			InternalSheetBase sheet = connection.DocumentModelPart as InternalSheetBase;
			writer.Write(sheet != null ? sheet.SheetId : -1);
			WriteShapeConnection(connection);
		}
		void WriteShapePathObject(object obj) {
			ModelShapePath shapePath = (ModelShapePath)obj;
			InternalSheetBase internalSheet = shapePath.DocumentModelPart as InternalSheetBase;
			writer.Write(internalSheet != null ? internalSheet.SheetId : -1);
			WriteShapePath(shapePath);
		}
		void WriteShapeGuideObject(object obj) {
			ModelShapeGuide shapeGuide = (ModelShapeGuide)obj;
			InternalSheetBase guideDocumentModel = shapeGuide.DocumentModelPart as InternalSheetBase;
			writer.Write(guideDocumentModel != null ? guideDocumentModel.SheetId : -1);
			WriteShapeGuide(shapeGuide);
		}
		void WriteDrawingFillObject(object obj) {
			IDrawingFill fill = (IDrawingFill)obj;
			WriteDrawingFill(fill);
		}
		/// <summary>
		/// The persistent id is written before the image, and the nullable writer is used for the
		/// image body.
		/// </summary>
		void WriteOfficeImageObject(object obj) {
			OfficeImage image = (OfficeImage)obj;
			WritePersistentId(image);
			WriteNullableOfficeImage(image);
		}
		void WriteDrawingText3DObject(object obj) {
			IDrawingText3D text3d = (IDrawingText3D)obj;
			WriteText3D(text3d);
		}
		void WriteDrawingTextAutoFitObject(object obj) {
			IDrawingTextAutoFit autoFit = (IDrawingTextAutoFit)obj;
			WriteTextAutoFit(autoFit);
		}
		void WriteDrawingUnderlineFillObject(object obj) {
			IUnderlineFill underlineFill = (IUnderlineFill)obj;
			WriteUnderlineFill(underlineFill);
		}
		void WriteDrawingStrokeUnderlineObject(object obj) {
			IStrokeUnderline strokeUnderline = (IStrokeUnderline)obj;
			WriteStrokeUnderline(strokeUnderline);
		}
		void WriteDrawingBulletObject(object obj) {
			IDrawingBullet drawingBullet = (IDrawingBullet)obj;
			WriteBullet(drawingBullet);
		}
		void WriteDrawingTextTabStopObject(object obj) {
			DrawingTextTabStop tabStop = (DrawingTextTabStop)obj;
			WriteTextTabStop(tabStop);
		}
		void WriteColorTransformObject(object obj) {
			ColorTransformBase colorTransform = (ColorTransformBase)obj;
			WriteColorTransform(colorTransform);
		}
		void WriteDrawingEffectObject(object obj) {
			IDrawingEffect drawingEffect = (IDrawingEffect)obj;
			WriteDrawingEffect(drawingEffect);
		}
		void WritePathInstructionObject(object obj) {
			IPathInstruction pathInstruction = (IPathInstruction)obj;
			WritePathInstruction(pathInstruction);
		}
		/// <summary>
		/// This goes through the same routine as full export, so the cache also gets a part header
		/// and an entry in exportedPivotCaches.
		/// </summary>
		void WritePivotCacheObject(object obj) {
			PivotCache cache = (PivotCache)obj;
			ExportPivotCache(cache);
		}
		void WritePivotCacheRecordValueObject(object obj) {
			WritePivotCacheRecordValue((IPivotCacheRecordValue)obj);
		}
		/// <summary>
		/// Pivot tables are prefixed with their worksheet's sheet id; the fields, data fields and
		/// page fields below are prefixed with the pivot table's history id instead.
		/// </summary>
		void WritePivotTableObject(object obj) {
			PivotTable pivotTable = (PivotTable)obj;
			writer.Write(pivotTable.Worksheet.SheetId);
			WritePivotTable(pivotTable);
		}
		void WritePivotCacheCalculatedItemObject(object obj) {
			PivotCacheCalculatedItem calculatedItem = (PivotCacheCalculatedItem)obj;
			WritePivotCacheCalculatedItem(calculatedItem);
		}
		void WritePivotCacheFieldObject(object obj) {
			PivotCacheField pivotCacheField = (PivotCacheField)obj;
			WritePivotCacheField(pivotCacheField);
		}
		void WritePivotDataFieldObject(object obj) {
			PivotDataField dataField = (PivotDataField)obj;
			int pivotTableId = HistoryWriter.GetObjectId(dataField.Parent);
			writer.Write(pivotTableId);
			WritePivotDataField(dataField);
		}
		void WritePivotFieldObject(object obj) {
			PivotField pivotField = (PivotField)obj;
			int pivotTableId = HistoryWriter.GetObjectId(pivotField.Parent);
			writer.Write(pivotTableId);
			WritePivotField(pivotField);
		}
		/// <summary>
		/// A pivot item is located by its parent's history id, one level below the pivot table.
		/// </summary>
		void WritePivotItemObject(object obj) {
			PivotItem item = (PivotItem)obj;
			int pivotFieldId = HistoryWriter.GetObjectId(item.Parent);
			writer.Write(pivotFieldId);
			WritePivotItem(item);
		}
		void WritePivotFilterObject(object obj) {
			PivotFilter filter = (PivotFilter)obj;
			WritePivotFilter(filter);
		}
		void WritePivotAreaReferenceObject(object obj) {
			PivotAreaReference reference = (PivotAreaReference)obj;
			WritePivotAreaReference(reference);
		}
		/// <summary>
		/// The sheet comes from the range of the rule's pivot area, and -1 is written when that
		/// range is null.
		/// </summary>
		void WritePivotFormatObject(object obj) {
			PivotFormat formatRule = (PivotFormat)obj;
			CellRange range = formatRule.PivotArea.Range;
			if (range != null)
				writer.Write(range.SheetId);
			else
				writer.Write(-1);
			WritePivotFormat(formatRule);
		}

		void WritePivotConditionalFormatObject(object obj) {
			PivotConditionalFormat formatRule = (PivotConditionalFormat)obj;
			// Only the first pivot area decides the sheet. FirstOrDefault returns null for an
			// empty collection, so with no areas the prefix is -1; with two areas on different
			// sheets, the first area's sheet is written.
			PivotArea pivotArea = formatRule.PivotAreas.FirstOrDefault();
			if (pivotArea != null && pivotArea.Range != null)
				writer.Write(pivotArea.Range.SheetId);
			else
				writer.Write(-1);
			WritePivotConditionalFormat(formatRule);
        }
        /// <summary>
        /// A standalone pivot area uses its own range, with the same -1 fallback.
        /// </summary>
        void WritePivotAreaObject(object obj) {
            PivotArea area = (PivotArea)obj;
            if (area.Range != null)
                writer.Write(area.Range.SheetId);
            else
                writer.Write(-1);
            WritePivotArea(area);
        }

		/// <summary>
		/// Follows the PivotFormat rule: the sheet comes from the pivot area's range, or -1 is
		/// written.
		/// </summary>
		void WritePivotChartFormatObject(object obj) {
			PivotChartFormat formatRule = (PivotChartFormat)obj;
			CellRange range = formatRule.PivotArea.Range;
			if (range != null)
				writer.Write(formatRule.PivotArea.Range.SheetId);
			else
				writer.Write(-1);
			WritePivotChartFormat(formatRule);
		}
		void WritePivotHierarchyObject(object obj) {
			PivotHierarchy pivotHierarchy = (PivotHierarchy)obj;
			WritePivotHierarchy(pivotHierarchy);
		}
		void WriteMemberPropertyObject(object obj) {
			MemberProperty property = (MemberProperty)obj;
			WriteMemberProperty(property);
		}
		void WriteChartPivotFormatObject(object obj) {
			ChartPivotFormat formatRule = (ChartPivotFormat)obj;
			WriteChartPivotFormat(formatRule);
		}
		void WritePivotFieldReferenceObject(object obj) {
			PivotFieldReference fieldReference = (PivotFieldReference)obj;
			WritePivotFieldReference(fieldReference);
		}
		void WritePivotPageFieldObject(object obj) {
			PivotPageField pageField = (PivotPageField)obj;
			int pivotTableId = HistoryWriter.GetObjectId(pageField.Parent);
			writer.Write(pivotTableId);
			WritePivotPageField(pageField);
		}
		void WriteDefinedNameObject(object obj) {
			WriteDefinedName((DefinedName)obj);
		}
		/// <summary>
		/// Three prefix values come before the body: the sheet of the slicer's floating object, the
		/// id of its cache, and the id of the floating object itself. This ties the slicer both to
		/// its data and to its drawing.
		/// </summary>
		void WriteSlicerObject(object obj) {
			Slicer slicer = (Slicer)obj;
			writer.Write(slicer.FloatingObject.Worksheet.SheetId);
			writer.Write(HistoryWriter.GetObjectId(slicer.Cache));
			writer.Write(HistoryWriter.GetObjectId(slicer.FloatingObject));
			WriteSlicerForHistory(slicer);
		}
		void WriteSlicerCacheObject(object obj) {
			SlicerCache cache = (SlicerCache)obj;
			WriteSlicerCache(cache);
		}
		void WriteSlicerCacheItemObject(object obj) {
			SlicerCacheItem item = (SlicerCacheItem)obj;
			WriteSlicerCacheItem(item);
		}
		/// <summary>
		/// Timelines use the same three-value prefix as slicers: sheet, cache id, floating object
		/// id.
		/// </summary>
		void WriteTimelineObject(object obj) {
			Timeline timeline = (Timeline)obj;
			writer.Write(timeline.FloatingObject.Worksheet.SheetId);
			writer.Write(HistoryWriter.GetObjectId(timeline.Cache));
			writer.Write(HistoryWriter.GetObjectId(timeline.FloatingObject));
			WriteTimelineForHistory(timeline);
		}
		void WriteTimelineCacheObject(object obj) {
			TimelineCache cache = (TimelineCache)obj;
			WriteTimelineCache(cache);
		}
		void WriteTimelineStateObject(object obj) {
			TimelineState state = (TimelineState)obj;
			WriteTimelineState(state);
		}
		void WriteTimelineRangeObject(object obj) {
			TimelineRange range = (TimelineRange)obj;
			WriteTimelineRange(range);
		}
		void WriteTimelinePivotFilterObject(object obj) {
			TimelinePivotFilter filter = (TimelinePivotFilter)obj;
			WriteTimelinePivotFilter(filter);
		}
		void WriteFormatOverrideObject(object obj) {
			FormatOverride formatOverride = (FormatOverride)obj;
			int surfaceId = HistoryWriter.GetObjectId(formatOverride.Parent);
			writer.Write(surfaceId);
			WriteFormatOverride(formatOverride);
		}
		/// <summary>
		/// Extended axes write the parent view id and then call a direct writer, unlike
		/// WriteAxisObject, which dispatches through Visit.
		/// </summary>
		void WriteAxisExObject(object obj) {
			AxisEx axis = (AxisEx)obj;
			int chartViewId = HistoryWriter.GetObjectId(axis.Parent);
			writer.Write(chartViewId);
			WriteAxisEx(axis);
		}
		void WriteSeriesExObject(object obj) {
			SeriesEx series = (SeriesEx)obj;
			int viewId = HistoryWriter.GetObjectId(series.Parent);
			writer.Write(viewId);
			WriteSeriesEx(series);
		}
		void WriteDataPointExObject(object obj) {
			DataPointEx point = (DataPointEx)obj;
			int parentId = HistoryWriter.GetObjectId(point.Parent);
			writer.Write(parentId);
			WriteDataPointEx(point);
		}
		void WriteDataLabelExObject(object obj) {
			DataLabelEx labelEx = (DataLabelEx)obj;
			int seriesId = HistoryWriter.GetObjectId(labelEx.Parent);
			writer.Write(seriesId);
			WriteDataLabelEx(labelEx);
		}
		/// <summary>
		/// Extended chart data is located by its parent's id. Dimensions below are located by their
		/// data's id, and levels by their dimension's id, forming a chain of parent ids.
		/// </summary>
		void WriteChartDataExObject(object obj) {
			ChartDataEx data = (ChartDataEx)obj;
			int documentModelId = HistoryWriter.GetObjectId(data.Parent);
			writer.Write(documentModelId);
			WriteDataEx(data);
		}
		void WriteChartExDataDimensionObject(object obj) {
			ChartExDataDimensionBase dimension = (ChartExDataDimensionBase)obj;
			int dataId = HistoryWriter.GetObjectId(dimension.Parent);
			writer.Write(dataId);
			WriteDataExDimension(dimension);
		}
		void WriteChartExDataLevelObject(object obj) {
			ChartExDataLevel dataLevel = (ChartExDataLevel)obj;
			int dimensionId = HistoryWriter.GetObjectId(dataLevel.Parent);
			writer.Write(dimensionId);
			WriteDataExLevel(dataLevel);
		}
		void WriteThreadedCommentObject(object obj) {
			ThreadedComment comment = (ThreadedComment)obj;
			writer.Write(comment.Worksheet.SheetId);
			WriteThreadedComment(comment);
		}
		/// <summary>
		/// A drawing color is prefixed with its Parent's history id, the same as the color
		/// transform collection below.
		/// </summary>
		void WriteDrawingColorObject(object obj) {
			DrawingColor color = (DrawingColor)obj;
			int drawingId = HistoryWriter.GetObjectId(color.Parent);
			writer.Write(drawingId);
			WriteDrawingColor(color);
		}
		void WriteColorTransformCollectionObject(object obj) {
			ColorTransformCollection colorTransforms = (ColorTransformCollection)obj;
			int parentId = HistoryWriter.GetObjectId(colorTransforms.Parent);
			writer.Write(parentId);
			WriteColorTransforms(colorTransforms);
		}
		/// <summary>
		/// Writes the collection's persistent id and its count, then each cache in index order. The
		/// count is read once before the loop, so the number of caches written always equals the
		/// number announced.
		/// </summary>
		void ExportPivotCaches() {
			PivotCacheCollection caches = model.PivotCaches;
			WritePersistentId(caches);
			int count = caches.Count;
			writer.Write(count);
			for (int i = 0; i < count; i++)
				ExportPivotCache(model.PivotCaches[i]);
		}
		void ExportPivotCache(PivotCache cache) {
			// Each cache starts with a named part header, so every cache, whether written here or
			// from the history path, is self-delimited in the same way.
			WritePartHeader("PivotCache", 1);
			WritePersistentId(cache);
			// The collections are written in a fixed order, from source and records through
			// dimension maps, followed by the scalar settings. A stream written this way can only
			// be read back in exactly this order.
			WritePivotCacheSource(cache.Source);
			WritePivotCacheRecords(cache.Records);
			WritePivotCacheFields(cache.CacheFields);
			WritePivotCacheCalculatedItems(cache.CalculatedItems);
			WritePivotTupleCache(cache.TupleCache);
			WritePivotCacheCalculatedMembers(cache.CalculatedMembers);
			WritePivotCacheHierarchies(cache.CacheHierarchies);
			WritePivotCacheKpis(cache.Kpis);
			WritePivotCacheDimensions(cache.Dimensions);
			WritePivotCacheMeasureGroups(cache.MeasureGroups);
			WritePivotCacheDimensionMaps(cache.DimensionMaps);
			writer.Write(cache.PackedValues);
			// Only the Ticks value of RefreshedDate is written, as a count of 100-nanosecond
			// intervals since 0001-01-01. The DateTimeKind is not stored.
			writer.Write(cache.RefreshedDate.Ticks);
			WriteUnicodeString(cache.RefreshedBy);
			writer.Write(cache.MissingItemsLimit);
			writer.Write(cache.CreatedVersion);
			writer.Write(cache.RefreshedVersion);
			writer.Write(cache.MinRefreshableVersion);
			writer.Write(cache.SlicerData);
			writer.Write(cache.TimelineData);

			// The stored value is Count taken before the Add, which is the cache's position in
			// export order. When the collection starts empty, the first cache maps to 0, the
			// second to 1, and so on.
			exportedPivotCaches.Add(cache, exportedPivotCaches.Count);
		}
	}
}
