/*
 * Rebuilds undo/redo history items from a binary stream. Each Produce method is registered in
 * producers under an integer code and has the same (documentPartId, targetObjectId) signature. It
 * reads the item's remaining fields from the shared reader in a fixed order, resolves object
 * references through reader.GetObject, and binds the result to the shared model. The Action
 * producers first use ReadAction to turn a stored method name into a delegate on the target
 * object, then read the old and new values. Every read advances the same stream, so the order of
 * reads in each method must match the order the fields were written.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using System.Reflection;
using CYMENEX.SyvoRia.Model.External;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	internal partial class HistoryItemFactory {

		/// <summary>
		/// Wraps the target as an index-based object over the SyvoRia model's change-action type
		/// and reads nothing from the stream itself. If GetObject returns an object of another
		/// type, the as cast gives null and that null is passed into the item.
		/// </summary>
		private HistoryItem ProduceIndexChangedHistoryItem(int documentPartId, int targetObjectId) {
			return new IndexChangedHistoryItem<CYMENEX.SyvoRia.Model.DocumentModelChangeActions>(
				GetDocumentModelPart(documentPartId),
				reader.GetObject(targetObjectId) as IIndexBasedObject<CYMENEX.SyvoRia.Model.DocumentModelChangeActions>
			);
		}

		/// <summary>
		/// Reads nothing and ignores both ids. The composite item is always created on the model's
		/// main part, whatever part id the record carries.
		/// </summary>
		private HistoryItem ProduceCompositeHistoryItem(int documentPartId, int targetObjectId) {
			return new CompositeHistoryItem(model.MainPart);
		}

		/// <summary>
		/// Advances the reader past three 32-bit values without using them. The number of reads
		/// must match the stored record size, or every later record is read from the wrong offset.
		/// </summary>
		private void SkipIndexChangedHistoryItemCore() {
			reader.ReadInt32();
			reader.ReadInt32();
			reader.ReadInt32();
		}

		/// <summary>
		/// Same shape as the producer above, but typed over the DrawingML change-action type. A
		/// target that implements only the other generic interface resolves to null here.
		/// </summary>
		private HistoryItem ProduceIndexChangedHistoryItemDrawingML(int documentPartId, int targetObjectId) {
			return new IndexChangedHistoryItem<CYMENEX.Office.DrawingML.DocumentModelChangeActions>(
				GetDocumentModelPart(documentPartId),
				reader.GetObject(targetObjectId) as IIndexBasedObject<CYMENEX.Office.DrawingML.DocumentModelChangeActions>
			);
		}

		private HistoryItem ProduceDataComponentInfoAddHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		private HistoryItem ProduceSelectDataSourceHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		private HistoryItem ProduceManageQueriesHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		private HistoryItem ProduceManageRelationsHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		private HistoryItem ProduceManageDataSourcesHistoryItem(int documentPartId, int targetObjectId) {
			return null;
		}

		/// <summary>
		/// Both flags are read old then new. The item is attached to the calculation options of the
		/// model's properties, so targetObjectId is not consulted.
		/// </summary>
		private HistoryItem ProduceCalculationIterationsEnabledHistoryItem(int documentPartId, int targetObjectId) {
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new CalculationIterationsEnabledHistoryItem(model.Properties.CalculationOptions, oldValue, newValue);
		}

		/// <summary>
		/// Unlike the iterations item, this one is bound to the model itself, while the stream
		/// layout is the same two booleans.
		/// </summary>
		private HistoryItem ProduceCalculationPrecisionAsDisplayedHistoryItem(int documentPartId, int targetObjectId) {
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new CalculationPrecisionAsDisplayedHistoryItem(model, oldValue, newValue);
		}

		/// <summary>
		/// The range is read first, decoded against the model, and then the flag; swapping these
		/// reads would shift the stream.
		/// </summary>
		private HistoryItem ProduceMarkupDependentsForRecalculationHistoryItem(int documentPartId, int targetObjectId) {
			CellRangeBase range = reader.ReadCellRangeBase(model);
			bool markupTables = reader.ReadBoolean();
			return new MarkupDependentsForRecalculationHistoryItem(model, range, markupTables);
		}

		/// <summary>
		/// This item carries no payload, so nothing is read.
		/// </summary>
		private HistoryItem ProduceEmptyOperationHistoryItem(int documentPartId, int targetObjectId) {
			return new EmptyOperationHistoryItem(model);
		}

		/// <summary>
		/// The old name precedes the new name in the stream. The target must resolve to a
		/// DefinedName, or the item receives null.
		/// </summary>
		private HistoryItem ProduceDefinedNameChangeNameHistoryItem(int documentPartId, int targetObjectId) {
			string oldValue = reader.ReadString();
			string newValue = reader.ReadString();
			return new DefinedNameChangeNameHistoryItem(reader.GetObject(targetObjectId) as DefinedName, oldValue, newValue);
		}

		private HistoryItem ProduceDefinedNameChangeCommentHistoryItem(int documentPartId, int targetObjectId) {
			string oldValue = reader.ReadString();
			string newValue = reader.ReadString();
			return new DefinedNameChangeCommentHistoryItem(reader.GetObject(targetObjectId) as DefinedName, oldValue, newValue);
		}

		/// <summary>
		/// Same two-boolean layout as the calculation flags, but bound to the defined name resolved
		/// from the target id.
		/// </summary>
		private HistoryItem ProduceDefinedIsHiddenChangeIsHiddenHistoryItem(int documentPartId, int targetObjectId) {
			bool oldValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new DefinedIsHiddenChangeIsHiddenHistoryItem(reader.GetObject(targetObjectId) as DefinedName, oldValue, newValue);
		}

		/// <summary>
		/// Both expressions are decoded with the model as current workbook and cell (0,0) as
		/// current cell, pushed onto the shared data context before either read.
		/// </summary>
		private HistoryItem ProduceDefinedNameExpressionChangedHistoryItem(int documentPartId, int targetObjectId) {
			WorkbookDataContext context = model.DataContext;
			context.PushCurrentWorkbook(model);
			context.PushCurrentCell(0, 0);
			ParsedExpression oldValue;
			ParsedExpression newValue;
			try {
				oldValue = reader.ReadExpressionBinary(context);
				newValue = reader.ReadExpressionBinary(context);
			} finally {
				// The finally block pops in reverse push order, so the shared data context is
				// restored even when decoding throws. Without it, later formula work would still
				// see this workbook and cell on top of the context.
				context.PopCurrentCell();
				context.PopCurrentWorkbook();
			}
			return new DefinedNameExpressionChangedHistoryItem(reader.GetObject(targetObjectId) as DefinedName, oldValue, newValue);
		}

		/// <summary>
		/// The stored old value is read and dropped only to keep the stream aligned; the item is
		/// built from the new value alone.
		/// </summary>
		private HistoryItem ProduceDefinedNameIsInnerChangedHistoryItem(int documentPartId, int targetObjectId) {
			reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new DefinedNameIsInnerChangedHistoryItem(reader.GetObject(targetObjectId) as DefinedName, newValue);
		}

		/// <summary>
		/// Reads two defined-name references by object id, then a 32-bit count and that many 64-bit
		/// cell keys. A count of 0 gives an empty list, and a negative count makes the List
		/// constructor throw ArgumentOutOfRangeException. The target here is cast to DocumentModel,
		/// not to DefinedName.
		/// </summary>
		private HistoryItem ProduceDefinedNameReallocateDependentCellsHistoryItem(int documentPartId, int targetObjectId) {
			DefinedName oldValue = reader.GetObject(reader.ReadInt32()) as DefinedName;
			DefinedName newValue = reader.GetObject(reader.ReadInt32()) as DefinedName;
			List<CellKey> changedCells = null;
			int count = reader.ReadInt32();
			changedCells = new List<CellKey>(count);
			for (int i = 0; i < count; i++)
				changedCells.Add(new CellKey(reader.ReadInt64()));
			return new DefinedNameReallocateDependentCellsHistoryItem(reader.GetObject(targetObjectId) as DocumentModel, oldValue, newValue, changedCells);
		}

		/// <summary>
		/// Stream order for this record is the link object id, the position, then two flags; the
		/// target id is not used.
		/// </summary>
		private HistoryItem ProduceExternalLinkInsertHistoryItem(int documentPartId, int targetObjectId) {
			ExternalLink externalLink = reader.GetObject(reader.ReadInt32()) as ExternalLink;
			int position = reader.ReadInt32();
			bool addCelledr = reader.ReadBoolean();
			bool firstExternalLink = reader.ReadBoolean();
			return new ExternalLinkInsertHistoryItem(model, externalLink, position, addCelledr, firstExternalLink);
		}

		/// <summary>
		/// The removed link is identified only by its former index and a flag, with no object
		/// reference read.
		/// </summary>
		private HistoryItem ProduceExternalLinkRemovedHistoryItem(int documentPartId, int targetObjectId) {
			int oldIndex = reader.ReadInt32();
			bool lastExternalLink = reader.ReadBoolean();
			return new ExternalLinkRemovedHistoryItem(model, oldIndex, lastExternalLink);
		}

		/// <summary>
		/// The boolean run-length producers share one pattern: the target id names the collection,
		/// and the fields that follow are read in the order index, then length where present, then
		/// value.
		/// </summary>
		private HistoryItem ProduceUndoableRleCollectionSetValueHistoryItemBool(int documentPartId, int targetObjectId) {
			UndoableRleCollection<bool> collection = reader.GetObject(targetObjectId) as UndoableRleCollection<bool>;
			int index = reader.ReadInt32();
			bool newValue = reader.ReadBoolean();
			return new UndoableRleCollectionSetValueHistoryItem<bool>(model, collection, index, newValue);
		}

		/// <summary>
		/// Reads the index, then the length, then a single boolean value, in that order.
		/// </summary>
		private HistoryItem ProduceUndoableRleCollectionSetRangeValueHistoryItemBool(int documentPartId, int targetObjectId) {
			UndoableRleCollection<bool> collection = reader.GetObject(targetObjectId) as UndoableRleCollection<bool>;
			int index = reader.ReadInt32();
			int length = reader.ReadInt32();
			bool newValue = reader.ReadBoolean();
			return new UndoableRleCollectionSetRangeValueHistoryItem<bool>(model, collection, index, length, newValue);
		}

		/// <summary>
		/// The stream holds the start index before the serialized items. The items are deserialized
		/// by a helper that is handed the target collection.
		/// </summary>
		private HistoryItem ProduceUndoableRleCollectionSetRangeHistoryItemBool(int documentPartId, int targetObjectId) {
			UndoableRleCollection<bool> collection = reader.GetObject(targetObjectId) as UndoableRleCollection<bool>;
			int index = reader.ReadInt32();
			IRleCollection<bool> items = RleCollectionSerializeHelper<bool>.Deserialize(reader, collection);
			return new UndoableRleCollectionSetRangeHistoryItem<bool>(model, collection, index, items, null);
		}

		/// <summary>
		/// Same index, length, value layout as the set-range-value record above, but it produces an
		/// insert item.
		/// </summary>
		private HistoryItem ProduceUndoableRleCollectionInsertValueHistoryItemBool(int documentPartId, int targetObjectId) {
			UndoableRleCollection<bool> collection = reader.GetObject(targetObjectId) as UndoableRleCollection<bool>;
			int index = reader.ReadInt32();
			int length = reader.ReadInt32();
			bool newValue = reader.ReadBoolean();
			return new UndoableRleCollectionInsertValueHistoryItem<bool>(model, collection, index, length, newValue);
		}

		private HistoryItem ProduceUndoableRleCollectionInsertRangeHistoryItemBool(int documentPartId, int targetObjectId) {
			UndoableRleCollection<bool> collection = reader.GetObject(targetObjectId) as UndoableRleCollection<bool>;
			int index = reader.ReadInt32();
			IRleCollection<bool> items = RleCollectionSerializeHelper<bool>.Deserialize(reader, collection);
			return new UndoableRleCollectionInsertRangeHistoryItem<bool>(model, collection, index, items, null);
		}

		/// <summary>
		/// Removal needs only the start index and a length, with no values.
		/// </summary>
		private HistoryItem ProduceUndoableRleCollectionRemoveRangeHistoryItemBool(int documentPartId, int targetObjectId) {
			UndoableRleCollection<bool> collection = reader.GetObject(targetObjectId) as UndoableRleCollection<bool>;
			int index = reader.ReadInt32();
			int length = reader.ReadInt32();
			return new UndoableRleCollectionRemoveRangeHistoryItem<bool>(model, collection, index, length);
		}

		/// <summary>
		/// A set-item record stores the item's object id first, then the index it is placed at.
		/// </summary>
		private HistoryItem ProduceShiftableCollectionSetItemHistoryItemICell(int documentPartId, int targetObjectId) {
			UndoableShiftableCollection<ICell> collection = reader.GetObject(targetObjectId) as UndoableShiftableCollection<ICell>;
			ICell item = reader.GetObject(reader.ReadInt32()) as ICell;
			int newIndex = reader.ReadInt32();
			return new ShiftableCollectionSetItemHistoryItem<ICell>(model, item, newIndex, collection);
		}

		private HistoryItem ProduceShiftableCollectionRemoveHistoryItemICell(int documentPartId, int targetObjectId) {
			UndoableShiftableCollection<ICell> collection = reader.GetObject(targetObjectId) as UndoableShiftableCollection<ICell>;
			ICell item = reader.GetObject(reader.ReadInt32()) as ICell;
			int oldIndex = reader.ReadInt32();
			return new ShiftableCollectionRemoveHistoryItem<ICell>(model, item, oldIndex, collection);
		}

		/// <summary>
		/// Shift records carry two 32-bit values, an item index and a position count, and no item
		/// reference.
		/// </summary>
		private HistoryItem ProduceShiftableCollectionShiftDownHistoryItemICell(int documentPartId, int targetObjectId) {
			UndoableShiftableCollection<ICell> collection = reader.GetObject(targetObjectId) as UndoableShiftableCollection<ICell>;
			int itemIndex = reader.ReadInt32();
			int positions = reader.ReadInt32();
			return new ShiftableCollectionShiftDownHistoryItem<ICell>(model, itemIndex, positions, collection);
		}

		private HistoryItem ProduceShiftableCollectionShiftUpHistoryItemICell(int documentPartId, int targetObjectId) {
			UndoableShiftableCollection<ICell> collection = reader.GetObject(targetObjectId) as UndoableShiftableCollection<ICell>;
			int itemIndex = reader.ReadInt32();
			int positions = reader.ReadInt32();
			return new ShiftableCollectionShiftUpHistoryItem<ICell>(model, itemIndex, positions, collection);
		}

		/// <summary>
		/// The Row producers with indexed access use the same stream layouts as the ICell producers
		/// above; only the collection type and item type differ.
		/// </summary>
		private HistoryItem ProduceShiftableCollectionIndexedAccessSetItemHistoryItemRow(int documentPartId, int targetObjectId) {
			UndoableShiftableCollectionIndexedAccess<Row> collection = reader.GetObject(targetObjectId) as UndoableShiftableCollectionIndexedAccess<Row>;
			Row item = reader.GetObject(reader.ReadInt32()) as Row;
			int newIndex = reader.ReadInt32();
			return new ShiftableCollectionIndexedAccessSetItemHistoryItem<Row>(model, item, newIndex, collection, false);
		}

		private HistoryItem ProduceShiftableCollectionIndexedAccessRemoveHistoryItemRow(int documentPartId, int targetObjectId) {
			UndoableShiftableCollectionIndexedAccess<Row> collection = reader.GetObject(targetObjectId) as UndoableShiftableCollectionIndexedAccess<Row>;
			Row item = reader.GetObject(reader.ReadInt32()) as Row;
			int oldIndex = reader.ReadInt32();
			return new ShiftableCollectionIndexedAccessRemoveHistoryItem<Row>(model, item, oldIndex, collection);
		}

		private HistoryItem ProduceShiftableCollectionIndexedAccessShiftDownHistoryItemRow(int documentPartId, int targetObjectId) {
			UndoableShiftableCollectionIndexedAccess<Row> collection = reader.GetObject(targetObjectId) as UndoableShiftableCollectionIndexedAccess<Row>;
			int itemIndex = reader.ReadInt32();
			int positions = reader.ReadInt32();
			return new ShiftableCollectionIndexedAccessShiftDownHistoryItem<Row>(model, itemIndex, positions, collection);
		}

		private HistoryItem ProduceShiftableCollectionIndexedAccessShiftUpHistoryItemRow(int documentPartId, int targetObjectId) {
			UndoableShiftableCollectionIndexedAccess<Row> collection = reader.GetObject(targetObjectId) as UndoableShiftableCollectionIndexedAccess<Row>;
			int itemIndex = reader.ReadInt32();
			int positions = reader.ReadInt32();
			return new ShiftableCollectionIndexedAccessShiftUpHistoryItem<Row>(model, itemIndex, positions, collection);
		}

		/// <summary>
		/// Registers six producers for one item type on consecutive codes. With baseTypeCode 100:
		/// set-item 100, add 101, insert 102, remove-at 103, clear 104, move 105. A base used for
		/// another type must therefore lie at least six away from this one.
		/// </summary>
		private void RegisterUndoableCollectionProducers<T>(int baseTypeCode) {
			producers.Add(baseTypeCode, ProduceUndoableCollectionSetItemHistoryItem<T>);
			producers.Add(baseTypeCode + 1, ProduceUndoableCollectionAddHistoryItem<T>);
			producers.Add(baseTypeCode + 2, ProduceUndoableCollectionInsertHistoryItem<T>);
			producers.Add(baseTypeCode + 3, ProduceUndoableCollectionRemoveAtHistoryItem<T>);
			producers.Add(baseTypeCode + 4, ProduceUndoableCollectionClearHistoryItem<T>);
			producers.Add(baseTypeCode + 5, ProduceUndoableCollectionMoveHistoryItem<T>);
		}

		/// <summary>
		/// Values of T are read by the collection itself through DeserializeItem, so the producer
		/// needs no knowledge of T's layout. If the target is not an UndoableCollection&lt;T&gt;,
		/// the cast yields null and the DeserializeItem call throws NullReferenceException.
		/// </summary>
		private HistoryItem ProduceUndoableCollectionSetItemHistoryItem<T>(int documentPartId, int targetObjectId) {
			UndoableCollection<T> collection = reader.GetObject(targetObjectId) as UndoableCollection<T>;
			int index = reader.ReadInt32();
			T value = collection.DeserializeItem(reader);
			return new UndoableCollectionSetItemHistoryItem<T>(model, collection, index, value);
		}

		private HistoryItem ProduceUndoableCollectionAddHistoryItem<T>(int documentPartId, int targetObjectId) {
			UndoableCollection<T> collection = reader.GetObject(targetObjectId) as UndoableCollection<T>;
			T value = collection.DeserializeItem(reader);
			return new UndoableCollectionAddHistoryItem<T>(model, collection, value);
		}

		private HistoryItem ProduceUndoableCollectionInsertHistoryItem<T>(int documentPartId, int targetObjectId) {
			UndoableCollection<T> collection = reader.GetObject(targetObjectId) as UndoableCollection<T>;
			int index = reader.ReadInt32();
			T value = collection.DeserializeItem(reader);
			return new UndoableCollectionInsertHistoryItem<T>(model, collection, index, value);
		}

		private HistoryItem ProduceUndoableCollectionRemoveAtHistoryItem<T>(int documentPartId, int targetObjectId) {
			UndoableCollection<T> collection = reader.GetObject(targetObjectId) as UndoableCollection<T>;
			int index = reader.ReadInt32();
			return new UndoableCollectionRemoveAtHistoryItem<T>(model, collection, index);
		}

		/// <summary>
		/// Clear carries no payload beyond the target collection.
		/// </summary>
		private HistoryItem ProduceUndoableCollectionClearHistoryItem<T>(int documentPartId, int targetObjectId) {
			UndoableCollection<T> collection = reader.GetObject(targetObjectId) as UndoableCollection<T>;
			return new UndoableCollectionClearHistoryItem<T>(model, collection);
		}

		/// <summary>
		/// The source index is read before the destination index.
		/// </summary>
		private HistoryItem ProduceUndoableCollectionMoveHistoryItem<T>(int documentPartId, int targetObjectId) {
			UndoableCollection<T> collection = reader.GetObject(targetObjectId) as UndoableCollection<T>;
			int from = reader.ReadInt32();
			int to = reader.ReadInt32();
			return new UndoableCollectionMoveHistoryItem<T>(model, collection, from, to);
		}

		/// <summary>
		/// Reads a method name and looks it up on the runtime type of the target object, among
		/// public and non-public instance methods with exactly one parameter of type T. It throws
		/// ArgumentException if no such method exists, if the method does not return void, or if
		/// its declaring type's namespace is missing or lacks the prefix tested below (ordinal
		/// comparison). Because the name is read first, every Action record stores the name before
		/// its values, and a null target makes GetType throw.
		/// </summary>
		private Action<T> ReadAction<T>(int targetObjectId) {
			string methodName = reader.ReadString();
			object targetObject = reader.GetObject(targetObjectId);
			Type targetObjectType = targetObject.GetType();
			MethodInfo methodInfo = targetObjectType.GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(T) }, null);
			if (methodInfo == null || methodInfo.ReturnType != typeof(void) || methodInfo.DeclaringType == null || methodInfo.DeclaringType.Namespace == null || !methodInfo.DeclaringType.Namespace.StartsWith("CYMENEX.", StringComparison.Ordinal))
				throw new ArgumentException("Unsupported history action method.");
			// The delegate is bound to targetObject, so invoking it calls the method on that same
			// instance.
			return (Action<T>)Delegate.CreateDelegate(typeof(Action<T>), targetObject, methodInfo);
		}

		/// <summary>
		/// Every Action producer uses the same layout: the method name, then the current value,
		/// then the new value, each value in its type's own encoding.
		/// </summary>
		private HistoryItem ProduceActionIntHistoryItem(int documentPartId, int targetObjectId) {
			Action<int> action = this.ReadAction<int>(targetObjectId);
			int currentValue = reader.ReadInt32();
			int newValue = reader.ReadInt32();
			return new ActionIntHistoryItem(model, currentValue, newValue, action);
		}

		/// <summary>
		/// The uint values are stored as 64-bit integers and narrowed here, so the full range 0 to
		/// 4294967295 fits in the stored form.
		/// </summary>
		private HistoryItem ProduceActionUIntHistoryItem(int documentPartId, int targetObjectId) {
			Action<uint> action = this.ReadAction<uint>(targetObjectId);
			uint currentValue = (uint)reader.ReadInt64();
			uint newValue = (uint)reader.ReadInt64();
			return new ActionUIntHistoryItem(model, currentValue, newValue, action);
		}

		/// <summary>
		/// Nullable values use the reader's dedicated nullable reads rather than a separate flag
		/// read here.
		/// </summary>
		private HistoryItem ProduceActionNullableIntHistoryItem(int documentPartId, int targetObjectId) {
			Action<int?> action = this.ReadAction<int?>(targetObjectId);
			int? currentValue = reader.ReadNullableInt();
			int? newValue = reader.ReadNullableInt();
			return new ActionNullableIntHistoryItem(model, currentValue, newValue, action);
		}

		private HistoryItem ProduceActionLongHistoryItem(int documentPartId, int targetObjectId) {
			Action<long> action = this.ReadAction<long>(targetObjectId);
			long currentValue = reader.ReadInt64();
			long newValue = reader.ReadInt64();
			return new ActionLongHistoryItem(model, currentValue, newValue, action);
		}

		private HistoryItem ProduceActionNullableLongHistoryItem(int documentPartId, int targetObjectId) {
			Action<long?> action = this.ReadAction<long?>(targetObjectId);
			long? currentValue = reader.ReadNullableLong();
			long? newValue = reader.ReadNullableLong();
			return new ActionNullableLongHistoryItem(model, currentValue, newValue, action);
		}

		/// <summary>
		/// Strings are read with the same ReadString used for the method name, current value before
		/// new.
		/// </summary>
		private HistoryItem ProduceActionStringHistoryItem(int documentPartId, int targetObjectId) {
			Action<string> action = this.ReadAction<string>(targetObjectId);
			string currentValue = reader.ReadString();
			string newValue = reader.ReadString();
			return new ActionStringHistoryItem(model, currentValue, newValue, action);
		}

		private HistoryItem ProduceActionBooleanHistoryItem(int documentPartId, int targetObjectId) {
			Action<bool> action = this.ReadAction<bool>(targetObjectId);
			bool currentValue = reader.ReadBoolean();
			bool newValue = reader.ReadBoolean();
			return new ActionBooleanHistoryItem(model, currentValue, newValue, action);
		}

		private HistoryItem ProduceActionNullableBooleanHistoryItem(int documentPartId, int targetObjectId) {
			Action<bool?> action = this.ReadAction<bool?>(targetObjectId);
			bool? currentValue = reader.ReadNullableBoolean();
			bool? newValue = reader.ReadNullableBoolean();
			return new ActionNullableBooleanHistoryItem(model, currentValue, newValue, action);
		}

		private HistoryItem ProduceActionByteHistoryItem(int documentPartId, int targetObjectId) {
			Action<byte> action = this.ReadAction<byte>(targetObjectId);
			byte currentValue = reader.ReadByte();
			byte newValue = reader.ReadByte();
			return new ActionByteHistoryItem(model, currentValue, newValue, action);
		}

		/// <summary>
		/// Floats are stored as 4-byte singles, not as doubles.
		/// </summary>
		private HistoryItem ProduceActionFloatHistoryItem(int documentPartId, int targetObjectId) {
			Action<float> action = this.ReadAction<float>(targetObjectId);
			float currentValue = reader.ReadSingle();
			float newValue = reader.ReadSingle();
			return new ActionFloatHistoryItem(model, currentValue, newValue, action);
		}

		private HistoryItem ProduceActionDoubleHistoryItem(int documentPartId, int targetObjectId) {
			Action<double> action = this.ReadAction<double>(targetObjectId);
			double currentValue = reader.ReadDouble();
			double newValue = reader.ReadDouble();
			return new ActionDoubleHistoryItem(model, currentValue, newValue, action);
		}

		/// <summary>
		/// Each coordinate consumes a double followed by a string, so the current and new values
		/// together take two such pairs.
		/// </summary>
		private HistoryItem ProduceActionAdjustableCoordinateHistoryItem(int documentPartId, int targetObjectId) {
			Action<AdjustableCoordinate> action = this.ReadAction<AdjustableCoordinate>(targetObjectId);
			AdjustableCoordinate currentValue = ReadAdjustableCoordinate();
			AdjustableCoordinate newValue = ReadAdjustableCoordinate();
			return new ActionAdjustableCoordinateHistoryItem(model, currentValue, newValue, action);
		}

		/// <summary>
		/// C# evaluates constructor arguments left to right, which keeps the double read ahead of
		/// the string read as the stream requires.
		/// </summary>
		AdjustableCoordinate ReadAdjustableCoordinate() {
			return new AdjustableCoordinate(reader.ReadDouble(), reader.ReadString());
		}

		private HistoryItem ProduceActionAdjustableAngleHistoryItem(int documentPartId, int targetObjectId) {
			Action<AdjustableAngle> action = this.ReadAction<AdjustableAngle>(targetObjectId);
			AdjustableAngle currentValue = ReadAdjustableAngle();
			AdjustableAngle newValue = ReadAdjustableAngle();
			return new ActionAdjustableAngleHistoryItem(model, currentValue, newValue, action);
		}

		/// <summary>
		/// Same layout as a coordinate: a double, then a string.
		/// </summary>
		AdjustableAngle ReadAdjustableAngle() {
			return new AdjustableAngle(reader.ReadDouble(), reader.ReadString());
		}

		private HistoryItem ProduceActionAdjustablePointHistoryItem(int documentPartId, int targetObjectId) {
			Action<AdjustablePoint> action = this.ReadAction<AdjustablePoint>(targetObjectId);
			AdjustablePoint currentValue = ReadAdjustablePoint();
			AdjustablePoint newValue = ReadAdjustablePoint();
			return new ActionAdjustablePointHistoryItem(model, currentValue, newValue, action);
		}

		/// <summary>
		/// A point is two coordinates read in argument order, so it occupies double, string,
		/// double, string in the stream.
		/// </summary>
		AdjustablePoint ReadAdjustablePoint() {
			return new AdjustablePoint(ReadAdjustableCoordinate(), ReadAdjustableCoordinate());
		}

		/// <summary>
		/// Pivot caches are stored as object ids resolved through GetObject, not inline. An id for
		/// a non-PivotCache object yields null.
		/// </summary>
		private HistoryItem ProduceActionPivotCacheHistoryItem(int documentPartId, int targetObjectId) {
			Action<PivotCache> action = this.ReadAction<PivotCache>(targetObjectId);
			PivotCache currentValue = reader.GetObject(reader.ReadInt32()) as PivotCache;
			PivotCache newValue = reader.GetObject(reader.ReadInt32()) as PivotCache;
			return new ActionPivotCacheHistoryItem(model, currentValue, newValue, action);
		}

		/// <summary>
		/// Both ranges are decoded against the model, current before new.
		/// </summary>
		private HistoryItem ProduceActionCellRangeHistoryItem(int documentPartId, int targetObjectId) {
			Action<CellRange> action = this.ReadAction<CellRange>(targetObjectId);
			CellRange currentValue = reader.ReadCellRange(model);
			CellRange newValue = reader.ReadCellRange(model);
			return new ActionCellRangeHistoryItem(model, currentValue, newValue, action);
		}
	}
}
