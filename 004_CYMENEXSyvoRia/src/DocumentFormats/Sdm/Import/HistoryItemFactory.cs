/*
 * Rebuilds undo and redo history items from a serialized history stream, with one factory method
 * per item kind. Every method receives a document part id and a target object id. It reads that
 * item's payload from the shared reader in a fixed field order, turns stored object ids back into
 * live objects through reader.GetObject, and hands the results to the matching history item's
 * constructor. Casts use `as`, so an id that resolves to an object of another type yields null
 * instead of throwing at the cast. All methods consume the same reader, so each must read exactly
 * its own record's fields in order, or later records are decoded from the wrong position.
 */
using CYMENEX.SyvoRia.Model.Printing;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Export;
using CYMENEX.Utils;
using CYMENEX.Office.Utils;
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	internal partial class HistoryItemFactory {
		/// <summary>
		/// Document the items are rebuilt against. It is used to decode cell ranges and variant
		/// values, to reach the formula parsing context, and as the first argument to most chart
		/// property items.
		/// </summary>
		readonly DocumentModel model;
		/// <summary>
		/// Source of both the raw payload fields and the id-to-object lookup; its read position
		/// advances with every Read call.
		/// </summary>
		readonly IHistoryReader reader;
		/// <summary>
		/// The payload is two cell positions, old first and then new; the comment itself is
		/// resolved from the target id.
		/// </summary>
		HistoryItem ProduceThreadedCommentPositionChangedHistoryItem(int documentPartId, int targetObjectId) {
			CellPosition oldPosition = CellPosition.Read(reader);
			CellPosition newPosition = CellPosition.Read(reader);
			return new ThreadedCommentPositionChangedHistoryItem(reader.GetObject(targetObjectId) as ThreadedComment, oldPosition, newPosition);
		}
		/// <summary>
		/// Payload order is the array formula's id, its old range, the old expression bytes and
		/// then the new expression bytes. The target id names the cell.
		/// </summary>
		HistoryItem ProduceArrayFormulaBeforeRangeAndExpressionChangedHistoryItem(int documentPartId, int targetObjectId) {
			ArrayFormula arrayFormula = reader.GetObject(reader.ReadInt32()) as ArrayFormula;
			CellRange oldRange = reader.ReadCellRange(model);
			byte[] oldExpressionBytes = reader.ReadBytes();
			byte[] newExpressionBytes = reader.ReadBytes();
			// The expression byte arrays go to the constructor new first and then old, the reverse
			// of the order in which they were read.
			return new ArrayFormulaBeforeRangeAndExpressionChangedHistoryItem(reader.GetObject(targetObjectId) as ICell, arrayFormula, oldRange, newExpressionBytes, oldExpressionBytes);
		}
		/// <summary>
		/// The payload is the array formula id followed by one expression byte array.
		/// </summary>
		HistoryItem ProduceArrayFormulaAfterRangeAndExpressionChangedHistoryItem(int documentPartId, int targetObjectId) {
			ArrayFormula arrayFormula = reader.GetObject(reader.ReadInt32()) as ArrayFormula;
			byte[] oldExpressionBytes = reader.ReadBytes();
			return new ArrayFormulaAfterRangeAndExpressionChangedHistoryItem(reader.GetObject(targetObjectId) as ICell, arrayFormula);
		}
		/// <summary>
		/// Same layout as the range-and-expression record up to the range: formula id, then old
		/// range, with no expression bytes after it.
		/// </summary>
		HistoryItem ProduceArrayBeforeFormulaRangeChangedHistoryItem(int documentPartId, int targetObjectId) {
			ArrayFormula arrayFormula = reader.GetObject(reader.ReadInt32()) as ArrayFormula;
			CellRange oldRange = reader.ReadCellRange(model);
			return new ArrayFormulaBeforeRangeChangedHistoryItem(reader.GetObject(targetObjectId) as ICell, arrayFormula, oldRange);
		}
		/// <summary>
		/// Only the formula id is read from the payload; the target cell comes from targetObjectId.
		/// </summary>
		HistoryItem ProduceArrayAfterFormulaRangeChangedHistoryItem(int documentPartId, int targetObjectId) {
			ArrayFormula arrayFormula = reader.GetObject(reader.ReadInt32()) as ArrayFormula;
			return new ArrayFormulaAfterRangeChangedHistoryItem(reader.GetObject(targetObjectId) as ICell, arrayFormula);
		}
		/// <summary>
		/// The payload is the formula id, the old expression bytes and then the new expression
		/// bytes. As in the range-and-expression record, the constructor takes the new bytes before
		/// the old.
		/// </summary>
		HistoryItem ProduceArrayFormulaExpressionChangedHistoryItem(int documentPartId, int targetObjectId) {
			ArrayFormula arrayFormula = reader.GetObject(reader.ReadInt32()) as ArrayFormula;
			byte[] oldExpressionBytes = reader.ReadBytes();
			byte[] newExpressionBytes = reader.ReadBytes();
			return new ArrayFormulaExpressionChangedHistoryItem(reader.GetObject(targetObjectId) as ICell, arrayFormula, newExpressionBytes, oldExpressionBytes);
		}
		/// <summary>
		/// The collection is found through an id read from the payload, not through targetObjectId;
		/// the after-range record below uses the same layout.
		/// </summary>
		HistoryItem ProduceArrayFormulaCollectionBeforeRangeChangedHistoryItem(int documentPartId, int targetObjectId) {
			ArrayFormulaCollection collection = reader.GetObject(reader.ReadInt32()) as ArrayFormulaCollection;
			return new ArrayFormulaCollectionBeforeRangeChangedHistoryItem(collection);
		}
		HistoryItem ProduceArrayFormulaCollectionAfterRangeChangedHistoryItem(int documentPartId, int targetObjectId) {
			ArrayFormulaCollection collection = reader.GetObject(reader.ReadInt32()) as ArrayFormulaCollection;
			return new ArrayFormulaCollectionAfterRangeChangedHistoryItem(collection);
		}
		/// <summary>
		/// The payload is the shared formula id and an index. The worksheet is taken from
		/// documentPartId, not from the target id.
		/// </summary>
		HistoryItem ProduceSharedFormulaAddHistoryItem(int documentPartId, int targetObjectId) {
			SharedFormula sharedFormula = reader.GetObject(reader.ReadInt32()) as SharedFormula;
			int index = reader.ReadInt32();
			return new SharedFormulaAddHistoryItem(reader.GetObject(documentPartId) as Worksheet, sharedFormula, index);
		}
		/// <summary>
		/// Only the index is read, and it is passed together with the worksheet resolved from
		/// documentPartId.
		/// </summary>
		HistoryItem ProduceSharedFormulaRemoveHistoryItem(int documentPartId, int targetObjectId) {
			int index = reader.ReadInt32();
			return new SharedFormulaRemoveHistoryItem(reader.GetObject(documentPartId) as Worksheet, index);
		}
		/// <summary>
		/// The old range is the whole payload; the formula itself comes from the target id.
		/// </summary>
		HistoryItem ProduceSharedFormulaRangeChangedHistoryItem(int documentPartId, int targetObjectId) {
			CellRange oldRange = reader.ReadCellRange(model);
			return new SharedFormulaRangeChangedHistoryItem(model as DocumentModel, reader.GetObject(targetObjectId) as SharedFormula, oldRange);
		}
		/// <summary>
		/// Expressions here are stored in parsed binary form, so decoding needs a data context
		/// positioned on the formula's worksheet.
		/// </summary>
		HistoryItem ProduceSharedFormulaExpressionChangedHistoryItem(int documentPartId, int targetObjectId) {
			SharedFormula formula = reader.GetObject(targetObjectId) as SharedFormula;
			WorkbookDataContext context = model.DataContext;
			// This line dereferences formula, so a target id that does not resolve to a
			// SharedFormula throws here, before anything is pushed.
			context.PushCurrentWorksheet(formula.Worksheet);
			// Decoding runs with the current cell set to (0, 0) on that worksheet.
			context.PushCurrentCell(0, 0);
			ParsedExpression newExpression = null;
			ParsedExpression oldExpression = null;
			try {
				newExpression = reader.ReadExpressionBinary(context);
				// Unlike the other old/new pairs in this file, the stream holds the new expression
				// before the old one.
				oldExpression = reader.ReadExpressionBinary(context);
			}
			finally {
				// Pops happen in the reverse order of the pushes, so the context stack is left as
				// it was even when decoding throws.
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
			return new SharedFormulaExpressionChangedHistoryItem(model, formula, newExpression, oldExpression);
		}
		/// <summary>
		/// The record layout is old range, then new expression, then old expression; the
		/// expressions are decoded as in the expression-only record.
		/// </summary>
		HistoryItem ProduceSharedFormulaExpressionAndRangeChangedHistoryItem(int documentPartId, int targetObjectId) {
			// This read must come first because the range precedes the expressions in the stream.
			CellRange oldRange = reader.ReadCellRange(model);
			SharedFormula formula = reader.GetObject(targetObjectId) as SharedFormula;
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(formula.Worksheet);
			context.PushCurrentCell(0, 0);
			ParsedExpression newExpression = null;
			ParsedExpression oldExpression = null;
			try {
				newExpression = reader.ReadExpressionBinary(context);
				oldExpression = reader.ReadExpressionBinary(context);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
			return new SharedFormulaExpressionAndRangeChangedHistoryItem(model, formula, newExpression, oldExpression, oldRange);
		}
		/// <summary>
		/// Old and new values are decoded as variant values against the model. The worksheet comes
		/// from documentPartId and the cell from targetObjectId.
		/// </summary>
		HistoryItem ProduceCellValueChangedHistoryItem(int documentPartId, int targetObjectId) {
			VariantValue oldValue = reader.ReadVariantValue(model);
			VariantValue newValue = reader.ReadVariantValue(model);
			return new CellValueChangedHistoryItem(reader.GetObject(documentPartId) as Worksheet, reader.GetObject(targetObjectId) as Cell, oldValue, newValue);
		}
		/// <summary>
		/// Same record layout and object resolution as the cell value change above; it builds a
		/// different item type.
		/// </summary>
		HistoryItem ProduceAssignValueHistoryItem(int documentPartId, int targetObjectId) {
			VariantValue oldValue = reader.ReadVariantValue(model);
			VariantValue newValue = reader.ReadVariantValue(model);
			return new AssignValueHistoryItem(reader.GetObject(documentPartId) as Worksheet, reader.GetObject(targetObjectId) as Cell, oldValue, newValue);
		}
		/// <summary>
		/// Cell formulas are kept as byte arrays, old then new, and are passed to the item without
		/// being decoded here.
		/// </summary>
		HistoryItem ProduceCellFormulaChangedHistoryItem(int documentPartId, int targetObjectId) {
			byte[] oldData = reader.ReadBytes();
			byte[] newData = reader.ReadBytes();
			return new CellFormulaChangedHistoryItem(reader.GetObject(documentPartId) as Worksheet, reader.GetObject(targetObjectId) as Cell, oldData, newData);
		}
		/// <summary>
		/// Same layout as CellFormulaChanged; only the item type differs.
		/// </summary>
		HistoryItem ProduceCellFormulaChangedOnSavedDataHistoryItem(int documentPartId, int targetObjectId) {
			byte[] oldData = reader.ReadBytes();
			byte[] newData = reader.ReadBytes();
			return new CellFormulaChangedOnSavedDataHistoryItem(reader.GetObject(documentPartId) as Worksheet, reader.GetObject(targetObjectId) as Cell, oldData, newData);
		}
		/// <summary>
		/// Again two formula byte arrays, old then new, with the worksheet and cell resolved as
		/// above.
		/// </summary>
		HistoryItem ProduceCellFormulaModifiedHistoryItem(int documentPartId, int targetObjectId) {
			byte[] oldData = reader.ReadBytes();
			byte[] newData = reader.ReadBytes();
			return new CellFormulaModifiedHistoryItem(reader.GetObject(documentPartId) as Worksheet, reader.GetObject(targetObjectId) as Cell, oldData, newData);
		}
		/// <summary>
		/// Mixed payload: the old value as a variant, then the new formula as bytes, then a flag
		/// telling whether that formula is an array formula.
		/// </summary>
		HistoryItem ProduceCellValueReplacedWithFormulaHistoryItem(int documentPartId, int targetObjectId) {
			VariantValue oldValue = reader.ReadVariantValue(model);
			byte[] data = reader.ReadBytes();
			bool isArrayFormula = reader.ReadBoolean();
			return new CellValueReplacedWithFormulaHistoryItem(reader.GetObject(documentPartId) as Worksheet, reader.GetObject(targetObjectId) as Cell, oldValue, data, isArrayFormula);
		}
		/// <summary>
		/// Mirror of the previous record: the old formula bytes come first, then the new variant
		/// value.
		/// </summary>
		HistoryItem ProduceCellFormulaReplacedWithValueHistoryItem(int documentPartId, int targetObjectId) {
			byte[] oldData = reader.ReadBytes();
			VariantValue newValue = reader.ReadVariantValue(model);
			return new CellFormulaReplacedWithValueHistoryItem(reader.GetObject(documentPartId) as Worksheet, reader.GetObject(targetObjectId) as Cell, oldData, newValue);
		}
		HistoryItem ProduceSpreadsheetCellTagsChangedHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}
		HistoryItem ProduceSpreadsheetCellTagsClearedHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}
		HistoryItem ProduceSpreadsheetCellTagsRangeRemovedHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}
		HistoryItem ProduceSpreadsheetCellTagsLockHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}
		#region Charts	
		HistoryItem ProduceChangeChartSeriesHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}
		/// <summary>
		/// Here targetObjectId names the worksheet that receives the chart, while the chart comes
		/// from an id in the payload.
		/// </summary>
		HistoryItem ProduceChartInsertedHistoryItem(int documentPartId, int targetObjectId) {
			Chart chart = reader.GetObject(reader.ReadInt32()) as Chart;
			return new ChartInsertedHistoryItem(reader.GetObject(targetObjectId) as Worksheet, chart);
		}
		/// <summary>
		/// Style ids are stored as 32-bit integers, old then new.
		/// </summary>
		HistoryItem ProduceChartStylePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			int oldStyleId = reader.ReadInt32();
			int newStyleId = reader.ReadInt32();
			return new ChartStylePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as Chart, oldStyleId, newStyleId);
		}
		/// <summary>
		/// Only the new chart's id is stored. The chart being replaced is taken from the
		/// chartsheet's current InnerDrawingObject at the time the item is built.
		/// </summary>
		HistoryItem ProduceChartsheetChartReplacedHistoryItem(int documentPartId, int targetObjectId) {
			Chartsheet chartsheet = reader.GetObject(targetObjectId) as Chartsheet;
			Chart newChart = reader.GetObject(reader.ReadInt32()) as Chart;
			// chartsheet is dereferenced here, so a target id that is not a Chartsheet throws a
			// NullReferenceException.
			return new ChartsheetChartReplacedHistoryItem(chartsheet, newChart, chartsheet.InnerDrawingObject);
		}
		HistoryItem ProduceChartResetPresenterHistoryItem(int documentPartId, int targetObjectId) {
			Chart chart = reader.GetObject(targetObjectId) as Chart;
			return new ChartResetPresenterHistoryItem(chart);
		}
		/// <summary>
		/// Chart property records from here on share one shape. Each holds an old and a new value
		/// of the property's type, and the owner comes from targetObjectId, with the model passed
		/// first.
		/// </summary>
		HistoryItem ProduceLegendOverlayPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			 bool oldValue = reader.ReadBoolean();
			 bool newValue = reader.ReadBoolean();
			 return new LegendOverlayPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as Legend, oldValue, newValue);
		}
		HistoryItem ProduceLegendVisiblePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new LegendVisiblePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as Legend, oldValue, newValue);
		}
		HistoryItem ProduceLegendPositionPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			// Enum values are stored as single bytes. A cast from an integer to an enum does not
			// check the value, so an undefined byte becomes an undefined LegendPosition instead of
			// an error.
			LegendPosition oldValue = (LegendPosition)reader.ReadByte();
			LegendPosition newValue = (LegendPosition)reader.ReadByte();
			return new LegendPositionPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as Legend, oldValue, newValue);
		}
		HistoryItem ProduceLegendEntryDeletePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new LegendEntryDeletePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as LegendEntry, oldValue, newValue);
		}
		/// <summary>
		/// Manual layout positions are decoded by the reader's ReadManualLayoutPosition. The left,
		/// top, width and height records differ only in the item type they build.
		/// </summary>
		HistoryItem ProduceManualLayoutLeftPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			ManualLayoutPosition oldValue = reader.ReadManualLayoutPosition();
			ManualLayoutPosition newValue = reader.ReadManualLayoutPosition();
			return new ManualLayoutLeftPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as LayoutOptions, oldValue, newValue);
		}
		HistoryItem ProduceManualLayoutTopPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			ManualLayoutPosition oldValue = reader.ReadManualLayoutPosition();
			ManualLayoutPosition newValue = reader.ReadManualLayoutPosition();
			return new ManualLayoutTopPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as LayoutOptions, oldValue, newValue);
		}
		HistoryItem ProduceManualLayoutWidthPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			ManualLayoutPosition oldValue = reader.ReadManualLayoutPosition();
			ManualLayoutPosition newValue = reader.ReadManualLayoutPosition();
			return new ManualLayoutWidthPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as LayoutOptions, oldValue, newValue);
		}
		HistoryItem ProduceManualLayoutHeightPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			ManualLayoutPosition oldValue = reader.ReadManualLayoutPosition();
			ManualLayoutPosition newValue = reader.ReadManualLayoutPosition();
			return new ManualLayoutHeightPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as LayoutOptions, oldValue, newValue);
		}
		/// <summary>
		/// Stored as one byte per value, like the other enum-valued properties.
		/// </summary>
		HistoryItem ProduceManualLayoutTargetPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			LayoutTarget oldValue = (LayoutTarget)reader.ReadByte();
			LayoutTarget newValue = (LayoutTarget)reader.ReadByte();
			return new ManualLayoutTargetPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as LayoutOptions, oldValue, newValue);
		}
		/// <summary>
		/// Thickness is stored as a 32-bit integer, old then new.
		/// </summary>
		HistoryItem ProduceSurfaceOptionsThicknessPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			int oldValue = reader.ReadInt32();
			int newValue = reader.ReadInt32();
			return new SurfaceOptionsThicknessPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as SurfaceOptions, oldValue, newValue);
		}
		/// <summary>
		/// Stack unit values are doubles, eight bytes each.
		/// </summary>
		HistoryItem ProducePictureOptionsStackUnitPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			double oldValue = reader.ReadDouble();
			double newValue = reader.ReadDouble();
			return new PictureOptionsStackUnitPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as PictureOptions, oldValue, newValue);
		}
		/// <summary>
		/// The payload is an Int32 followed by two Int16 values; the two Int16 values are cast to
		/// ColorSchemeIndex, old then new.
		/// </summary>
		HistoryItem ProduceColorMapOverridePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			int oldStyleId = reader.ReadInt32();
			// Each index takes two bytes in the stream, unlike the byte-sized enums elsewhere in
			// this file.
			ColorSchemeIndex oldColorSchemeColorIndex = (ColorSchemeIndex)reader.ReadInt16();
			ColorSchemeIndex newColorSchemeColorIndex = (ColorSchemeIndex)reader.ReadInt16();
			return new ColorMapOverridePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ColorMapOverride, oldStyleId, oldColorSchemeColorIndex, newColorSchemeColorIndex);
		}
		/// <summary>
		/// Two boolean flags, old then new, for whether the override is defined.
		/// </summary>
		HistoryItem ProduceColorMapOverrideIsDefinedPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			bool oldIsDefined = reader.ReadBoolean();
			bool newIsDefined = reader.ReadBoolean();
			return new ColorMapOverrideIsDefinedPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ColorMapOverride, oldIsDefined, newIsDefined);
		}
		/// <summary>
		/// Crossing values use doubles, old then new; the target must be an AxisBase.
		/// </summary>
		HistoryItem ProduceAxisCrossesValuePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			double oldValue = reader.ReadDouble();
			double newValue = reader.ReadDouble();
			return new AxisCrossesValuePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as AxisBase, oldValue, newValue);
		}
		/// <summary>
		/// Axis position is a byte-sized enum, cast without range checking.
		/// </summary>
		HistoryItem ProduceAxisPositionPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			AxisPosition oldValue = (AxisPosition)reader.ReadByte();
			AxisPosition newValue = (AxisPosition)reader.ReadByte();
			return new AxisPositionPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as AxisBase, oldValue, newValue);
		}
		/// <summary>
		/// Skip counts for tick labels and tick marks are 32-bit integers, and the target must be
		/// an AxisTickBase.
		/// </summary>
		HistoryItem ProduceAxisTickLabelSkipPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			int oldValue = reader.ReadInt32();
			int newValue = reader.ReadInt32();
			return new AxisTickLabelSkipPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as AxisTickBase, oldValue, newValue);
		}
		HistoryItem ProduceAxisTickMarkSkipPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			int oldValue = reader.ReadInt32();
			int newValue = reader.ReadInt32();
			return new AxisTickMarkSkipPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as AxisTickBase, oldValue, newValue);
		}
		/// <summary>
		/// The major and minor unit records share one layout: two doubles, with the target resolved
		/// as AxisMMUnitsBase.
		/// </summary>
		HistoryItem ProduceAxisMajorUnitPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			double oldValue = reader.ReadDouble();
			double newValue = reader.ReadDouble();
			return new AxisMajorUnitPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as AxisMMUnitsBase, oldValue, newValue);
		}
		HistoryItem ProduceAxisMinorUnitPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			double oldValue = reader.ReadDouble();
			double newValue = reader.ReadDouble();
			return new AxisMinorUnitPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as AxisMMUnitsBase, oldValue, newValue);
		}
		/// <summary>
		/// Overlay flag as two booleans; the target must be TitleOptions.
		/// </summary>
		HistoryItem ProduceTitleOptionsOverlayPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new TitleOptionsOverlayPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as TitleOptions, oldValue, newValue);
		}
		/// <summary>
		/// Both the old and the new text are object references stored as ids. The as cast gives
		/// null when an id resolves to an object that is not an IChartText.
		/// </summary>
		HistoryItem ProduceChartTextPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			IChartText oldValue = reader.GetObject(reader.ReadInt32()) as IChartText;
			IChartText newValue = reader.GetObject(reader.ReadInt32()) as IChartText;
			return new ChartTextPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as IChartTextOwner, oldValue, newValue);
		}
		/// <summary>
		/// Plain text values are strings read with ReadString, old first.
		/// </summary>
		HistoryItem ProduceChartTextPlainTextPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			string oldValue = reader.ReadString();
			string newValue = reader.ReadString();
			return new ChartTextPlainTextPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ChartPlainText, oldValue, newValue);
		}
		/// <summary>
		/// Run text uses the same string layout but targets a DrawingTextRun.
		/// </summary>
		HistoryItem ProduceChartTextRunTextPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			string oldValue = reader.ReadString();
			string newValue = reader.ReadString();
			return new ChartTextRunTextPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as DrawingTextRun, oldValue, newValue);
		}
		/// <summary>
		/// Axis groups are stored as object ids and resolved the same way as the chart text
		/// references.
		/// </summary>
		HistoryItem ProduceChartViewAxesPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			AxisGroup oldValue = reader.GetObject(reader.ReadInt32()) as AxisGroup;
			AxisGroup newValue = reader.GetObject(reader.ReadInt32()) as AxisGroup;
			return new ChartViewAxesPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ChartViewBase, oldValue, newValue);
		}
		/// <summary>
		/// Gap width is stored as two Int32 values; the target is any view implementing
		/// IChartViewWithGapWidth.
		/// </summary>
		HistoryItem ProduceChartViewGapWidthPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			int oldValue = reader.ReadInt32();
			int newValue = reader.ReadInt32();
			return new ChartViewGapWidthPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as IChartViewWithGapWidth, oldValue, newValue);
		}
		/// <summary>
		/// Overlap is stored as two Int32 values for a BarChartView target.
		/// </summary>
		HistoryItem ProduceBarChartOverlapPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			int oldValue = reader.ReadInt32();
			int newValue = reader.ReadInt32();
			return new BarChartOverlapPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as BarChartView, oldValue, newValue);
		}
		/// <summary>
		/// Bar shape is a byte-sized enum, and the target must be a Bar3DChartView.
		/// </summary>
		HistoryItem ProduceBarChartShapePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			BarShape oldValue = (BarShape)reader.ReadByte();
			BarShape newValue = (BarShape)reader.ReadByte();
			return new BarChartShapePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as Bar3DChartView, oldValue, newValue);
		}
		/// <summary>
		/// Gap depth uses the same Int32 pair as gap width, for views implementing
		/// IChartViewWithGapDepth.
		/// </summary>
		HistoryItem ProduceChartViewGapDepthPropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			int oldValue = reader.ReadInt32();
			int newValue = reader.ReadInt32();
			return new ChartViewGapDepthPropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as IChartViewWithGapDepth, oldValue, newValue);
		}
		/// <summary>
		/// First slice angle is stored as Int32 values, and the target is resolved as
		/// ChartViewWithSlice.
		/// </summary>
		HistoryItem ProduceChartViewFirstSliceAnglePropertyChangedHistoryItem(int documentPartId, int targetObjectId) {
			int oldValue = reader.ReadInt32();
			int newValue = reader.ReadInt32();
			return new ChartViewFirstSliceAnglePropertyChangedHistoryItem(model, reader.GetObject(targetObjectId) as ChartViewWithSlice, oldValue, newValue);
		}
		#endregion
	}
}
