/*
 * Rebuilds undo/redo history items from a binary stream for sparklines, header/footer pictures,
 * custom in-place editor ranges, input cells, ignored errors, scenarios and sheet default row and
 * column sizes. Each producer resolves the object it acts on through reader.GetObject using
 * targetObjectId, reads its payload from the shared reader, and passes both to the matching
 * history item constructor. Values are read one after another from the same reader, so each
 * producer must read its fields in exactly the order they were written, or later items would be
 * read from the wrong offsets.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	using CYMENEX.SyvoRia.Model.History;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.History;


	using CYMENEX.SyvoRia.Internal;

	internal partial class HistoryItemFactory {
		#region nested classes

		/// <summary>
		/// Signature shared by every Produce method in this file: the id of the owning document
		/// part and the id of the object the change applies to.
		/// </summary>
		delegate HistoryItem HistoryItemProducer(int documentPartId, int targetObjectId);

		#endregion

		#region Sparklines
		/// <summary>
		/// Expressions are decoded relative to the sparkline's own sheet and cell (0, 0). That
		/// context is pushed before reading and popped in finally, so the workbook context is
		/// restored even if decoding throws.
		/// </summary>
		HistoryItem ProduceSparklineExpressionHistoryItem(int documentPartId, int targetObjectId) {
			ModelSparkline sparkline = reader.GetObject(targetObjectId) as ModelSparkline;
			ParsedExpression oldExpression, newExpression;
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorksheet(sparkline.Sheet);
			context.PushCurrentCell(0, 0);
			try {
				// The old expression comes before the new one in the stream, so swapping these two
				// reads would swap undo and redo.
				oldExpression = reader.ReadExpressionBinary(context);
				newExpression = reader.ReadExpressionBinary(context);
			} finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
			return new SparklineExpressionHistoryItem(sparkline, oldExpression, newExpression);
		}

		HistoryItem ProduceSparklinePositionHistoryItem(int documentPartId, int targetObjectId) {
			// The old position is written first, then the new one, and both are read before the
			// sparkline is resolved.
			CellPosition oldPosition = CellPosition.Read(reader);
			CellPosition newPosition = CellPosition.Read(reader);
			return new SparklinePositionHistoryItem(reader.GetObject(targetObjectId) as ModelSparkline, oldPosition, newPosition);
		}
		#endregion

		HistoryItem ProduceHFPictureCollectionAddHistoryItem(int documentPartId, int targetObjectId) {
			// The picture is not the target. Its own object id is stored as an Int32 in the
			// payload and resolved here, while targetObjectId names the collection it is added to.
			HFPicture item = reader.GetObject(reader.ReadInt32()) as HFPicture;
			return new HFPictureCollectionAddHistoryItem(model, reader.GetObject(targetObjectId) as HFPictureCollection, item);
		}

		HistoryItem ProduceHFPictureCollectionRemoveHistoryItem(int documentPartId, int targetObjectId) {
			HFPicture item = reader.GetObject(reader.ReadInt32()) as HFPicture;
			return new HFPictureCollectionRemoveHistoryItem(model, reader.GetObject(targetObjectId) as HFPictureCollection, item);
		}

		HistoryItem ProduceBoundedRangeRowVisibilityChangedHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		HistoryItem ProduceBoundedRangeMovedHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		HistoryItem ProduceBoundedRangeBeforeCutRangeOperationHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		HistoryItem ProduceBoundedRangeAfterCutRangeOperationHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		HistoryItem ProduceBoundedRangeRowsInsertedHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		HistoryItem ProduceBoundedRangeRowsRemovedHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		HistoryItem ProduceCustomCellInplaceEditorRangeChangedHistoryItem(int documentPartId, int targetObjectId) {
			// Reading a range needs the model, which resolves the range against the workbook.
			CellRangeBase range = reader.ReadCellRangeBase(model);
			// This is the one producer here that uses documentPartId, resolving it as the
			// worksheet that owns the editor info.
			return new CustomCellInplaceEditorRangeChangedHistoryItem(reader.GetObject(documentPartId) as Worksheet, reader.GetObject(targetObjectId) as CustomCellInplaceEditorInfo, range);
		}

		HistoryItem ProduceInputCellCollectionRemoveAtHistoryItem(int documentPartId, int targetObjectId) {
			// The payload is just the Int32 index of the entry to remove from the target
			// collection.
			int index = reader.ReadInt32();
			return new InputCellCollection.InputCellCollectionRemoveAtHistoryItem(model, reader.GetObject(targetObjectId) as InputCellCollection, index);
		}

		HistoryItem ProduceIgnoredErrorRangeChangedHistoryItem(int documentPartId, int targetObjectId) {
			// Old range first, then new range, matching the order passed to the history item.
			CellRangeBase oldRange = reader.ReadCellRangeBase(model);
			CellRangeBase newRange = reader.ReadCellRangeBase(model);
			return new IgnoredErrorRangeChangedHistoryItem(reader.GetObject(targetObjectId) as IgnoredError, oldRange, newRange);
		}

		HistoryItem ProduceScenarioRangeChangedHistoryItem(int documentPartId, int targetObjectId) {
			CellRangeBase oldRange = reader.ReadCellRangeBase(model);
			CellRangeBase newRange = reader.ReadCellRangeBase(model);
			return new ScenarioRangeChangedHistoryItem(reader.GetObject(targetObjectId) as ScenarioCollection, oldRange, newRange);
		}

		HistoryItem ProduceScenarioInputCellReferenceHistoryItem(int documentPartId, int targetObjectId) {
			CellPosition oldReference = CellPosition.Read(reader);
			CellPosition newReference = CellPosition.Read(reader);
			return new ScenarioInputCellReferenceHistoryItem(reader.GetObject(targetObjectId) as InputCell, oldReference, newReference);
		}

		HistoryItem ProduceSetDefaultRowHeightHistoryItem(int documentPartId, int targetObjectId) {
			float defaultRowHeight = reader.ReadSingle();
			return new SetDefaultRowHeightHistoryItem(reader.GetObject(targetObjectId) as SheetFormatProperties, defaultRowHeight);
		}

		HistoryItem ProduceSetIsCustomDefaultRowHeightHistoryItem(int documentPartId, int targetObjectId) {
			bool isCustomDefaultRowHeight = reader.ReadBoolean();
			return new SetIsCustomDefaultRowHeightHistoryItem(reader.GetObject(targetObjectId) as SheetFormatProperties, isCustomDefaultRowHeight);
		}

		/// <summary>
		/// The flag is stored before the height, so the bool is read first and the float second.
		/// </summary>
		HistoryItem ProduceSetCustomDefaultRowHeightHistoryItem(int documentPartId, int targetObjectId) {
			bool isCustomDefaultRowHeight = reader.ReadBoolean();
			float defaultRowHeight = reader.ReadSingle();
			return new SetCustomDefaultRowHeightHistoryItem(reader.GetObject(targetObjectId) as SheetFormatProperties, isCustomDefaultRowHeight, defaultRowHeight);
		}

		HistoryItem ProduceSetDefaultColumnWidthHistoryItem(int documentPartId, int targetObjectId) {
			float defaultColumnWidth = reader.ReadSingle();
			return new SetDefaultColumnWidthHistoryItem(reader.GetObject(targetObjectId) as SheetFormatProperties, defaultColumnWidth);
		}
	}
}
