/*
 * Rebuilds undo/redo history items from a binary history stream during import. The constructor
 * stores the document model and the history reader, then calls InitializeProducers, so any
 * producer registered there can use both. Create looks up a producer by integer type code and
 * calls it with a document part id and a target object id. Each producer reads its own payload
 * from the shared reader and turns ids into model objects through reader.GetObject. Because every
 * producer reads from the same reader, each must consume exactly its own payload so the next item
 * starts in the right place.
 */
using System.Collections.Generic;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model.History;

using HistoryItem = CYMENEX.Office.History.HistoryItem;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Data;
using CYMENEX.SyvoRia.DocumentFormats.OpenXml;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	#region HistoryItemFactory
	partial class HistoryItemFactory {
		/// <summary>
		/// Maps each type code to the method that reads that item's payload; Dictionary keys are
		/// unique, so each code has at most one producer.
		/// </summary>
		readonly Dictionary<int, HistoryItemProducer> producers = new Dictionary<int, HistoryItemProducer>();
		public HistoryItemFactory(DocumentModel model, IHistoryReader reader) {
			this.model = model;
			this.reader = reader;
			InitializeProducers();
		}
		/// <summary>
		/// Returns null when no producer is registered for the code, and also when a producer
		/// returns null, as the cell style one does; HasProducer tells these two cases apart.
		/// </summary>
		public HistoryItem Create(int typeCode, int documentPartId, int targetObjectId) {
			HistoryItemProducer producer;
			return producers.TryGetValue(typeCode, out producer) ? producer(documentPartId, targetObjectId) : null;
		}
		internal bool HasProducer(int typeCode) {
			return producers.ContainsKey(typeCode);
		}
		/// <summary>
		/// The payload holds two Int32 values, the connected shape id and then the connection
		/// index, read in that order; the target is cast with as, so an object of another type
		/// gives null.
		/// </summary>
		HistoryItem ProduceConnectionShapeStartConnectHistoryItem(int documentPartId, int targetObjectId) {
			int shapeId = reader.ReadInt32();
			int cxnIndex = reader.ReadInt32();
			return new ConnectionShapeStartConnectHistoryItem(reader.GetObject(targetObjectId) as ConnectionShapeContainer, shapeId, cxnIndex);
		}
		HistoryItem ProduceConnectionShapeEndConnectHistoryItem(int documentPartId, int targetObjectId) {
			int shapeId = reader.ReadInt32();
			int cxnIndex = reader.ReadInt32();
			return new ConnectionShapeEndConnectHistoryItem(reader.GetObject(targetObjectId) as ConnectionShapeContainer, shapeId, cxnIndex);
		}
		/// <summary>
		/// Both Int32 values are read and thrown away so the reader stays aligned for the next
		/// item; a disconnect item keeps only its target.
		/// </summary>
		HistoryItem ProduceConnectionShapeStartDisconnectHistoryItem(int documentPartId, int targetObjectId) {
			reader.ReadInt32();
			reader.ReadInt32();
			return new ConnectionShapeStartDisconnectHistoryItem(reader.GetObject(targetObjectId) as ConnectionShapeContainer);
		}
		HistoryItem ProduceConnectionShapeEndDisconnectHistoryItem(int documentPartId, int targetObjectId) {
			reader.ReadInt32();
			reader.ReadInt32();
			return new ConnectionShapeEndDisconnectHistoryItem(reader.GetObject(targetObjectId) as ConnectionShapeContainer);
		}
		HistoryItem ProduceConnectionShapeTypeHistoryItem(int documentPartId, int targetObjectId) {
			// Each preset is stored as a single byte and cast to ShapePreset, so only values 0 to
			// 255 round-trip.
			ShapePreset oldType = (ShapePreset)reader.ReadByte(); 
			ShapePreset newType = (ShapePreset)reader.ReadByte();
			return new ConnectionShapeTypeHistoryItem(reader.GetObject(targetObjectId) as ConnectionShapeProperties, oldType, newType);
		}
		HistoryItem ProduceShapeInsertedHistoryItem(int documentPartId, int targetObjectId) {
			// The inserted shape comes from an id in the payload; targetObjectId is not used here.
			ModelShapeBase inserted = reader.GetObject(reader.ReadInt32()) as ModelShapeBase;
			return new ShapeInsertedHistoryItem(inserted);
		}
		HistoryItem ProduceGroupShapesHistoryItem(int documentPartId, int targetObjectId) {
			// The int array is passed to the item unchanged, with the worksheet as the target.
			int[] collection = reader.ReadIntArray();
			return new GroupShapesHistoryItem(reader.GetObject(targetObjectId) as Worksheet, collection);
		}
		HistoryItem ProduceUngroupShapesHistoryItem(int documentPartId, int targetObjectId) {
			// The group's id comes from the payload and the worksheet from the target id.
			GroupShape group = reader.GetObject(reader.ReadInt32()) as GroupShape;
			return new UngroupShapesHistoryItem(reader.GetObject(targetObjectId) as Worksheet, group);
		}
		HistoryItem ProduceVmlClientDataCameraPictureFormulaChangedHistoryItem(int documentPartId, int targetObjectId) {
			VmlClientData vmlClientData = reader.GetObject(targetObjectId) as VmlClientData;
			ParsedExpression oldFormula, newFormula;
			WorkbookDataContext context = model.DataContext;
			// Both formulas are parsed relative to the client data's worksheet at cell (0,0); the
			// finally block pops the cell and then the worksheet, restoring the shared context
			// even if parsing throws.
			context.PushCurrentWorksheet(vmlClientData.Worksheet);
			context.PushCurrentCell(0, 0);
			try {
				oldFormula = reader.ReadExpressionBinary(context);
				newFormula = reader.ReadExpressionBinary(context);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
			return new VmlClientDataCameraPictureFormulaChangedHistoryItem(vmlClientData, oldFormula, newFormula);
		}
		HistoryItem ProduceVmlClientDataListItemsSourceRangeFormulaChangedHistoryItem(int documentPartId, int targetObjectId) {
			VmlClientData vmlClientData = reader.GetObject(targetObjectId) as VmlClientData;
			ParsedExpression oldFormula, newFormula;
			WorkbookDataContext context = model.DataContext;
			// Uses the same push, parse twice and pop sequence as the camera picture formula, so
			// both formulas share one context.
			context.PushCurrentWorksheet(vmlClientData.Worksheet);
			context.PushCurrentCell(0, 0);
			try {
				oldFormula = reader.ReadExpressionBinary(context);
				newFormula = reader.ReadExpressionBinary(context);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
			return new VmlClientDataListItemsSourceRangeFormulaChangedHistoryItem(vmlClientData, oldFormula, newFormula);
		}
		HistoryItem ProduceVmlClientDataLinkedFormulaChangedHistoryItem(int documentPartId, int targetObjectId) {
			VmlClientData vmlClientData = reader.GetObject(targetObjectId) as VmlClientData;
			ParsedExpression oldFormula, newFormula;
			WorkbookDataContext context = model.DataContext;
			// Old and new formulas are read in that order, matching the order they are passed to
			// the item.
			context.PushCurrentWorksheet(vmlClientData.Worksheet);
			context.PushCurrentCell(0, 0);
			try {
				oldFormula = reader.ReadExpressionBinary(context);
				newFormula = reader.ReadExpressionBinary(context);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
			return new VmlClientDataLinkedFormulaChangedHistoryItem(vmlClientData, oldFormula, newFormula);
		}
		HistoryItem ProduceVmlClientDataFormulaMacroChangedHistoryItem(int documentPartId, int targetObjectId) {
			VmlClientData vmlClientData = reader.GetObject(targetObjectId) as VmlClientData;
			ParsedExpression oldFormula, newFormula;
			WorkbookDataContext context = model.DataContext;
			// The macro formulas also resolve against the client data's worksheet.
			context.PushCurrentWorksheet(vmlClientData.Worksheet);
			context.PushCurrentCell(0, 0);
			try {
				oldFormula = reader.ReadExpressionBinary(context);
				newFormula = reader.ReadExpressionBinary(context);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorksheet();
			}
			return new VmlClientDataFormulaMacroChangedHistoryItem(vmlClientData, oldFormula, newFormula);
		}
		HistoryItem ProducePictureFormulaHistoryItem(int documentPartId, int targetObjectId) {
			ParsedExpression oldFormula, newFormula;
			WorkbookDataContext context = model.DataContext;
			// Picture formulas are parsed with the whole workbook pushed as context instead of a
			// single worksheet.
			context.PushCurrentWorkbook(model);
			context.PushCurrentCell(0, 0);
			try {
				oldFormula = reader.ReadExpressionBinary(context);
				newFormula = reader.ReadExpressionBinary(context);
			}
			finally {
				context.PopCurrentCell();
				context.PopCurrentWorkbook();
			}
			return new PictureFormulaHistoryItem(reader.GetObject(targetObjectId) as Picture, oldFormula, newFormula);
		}
		/// <summary>
		/// Falls back to the main part when the id resolves to no object; an object that is not an
		/// IDocumentModelPart yields null.
		/// </summary>
		IDocumentModelPart GetDocumentModelPart(int documentPartId) {
			object part = reader.GetObject(documentPartId);
			return part != null ? part as IDocumentModelPart : model.MainPart;
		}
		/// <summary>
		/// The payload is still consumed by SkipIndexChangedHistoryItemCore so the stream stays
		/// aligned, but no item is produced.
		/// </summary>
		HistoryItem ProduceCellStyleFormatIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			SkipIndexChangedHistoryItemCore();
			return null;
		}
		HistoryItem ProduceColumnCellFormatIndexChangeHistoryItem(int documentPartId, int targetObjectId) {
			// Nothing is read from the payload; only the target column is resolved.
			return new ColumnCellFormatIndexChangeHistoryItem(reader.GetObject(targetObjectId) as Column);
		}
	}
	#endregion
}
