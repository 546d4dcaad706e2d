/*
 * Holds a sheet's VML drawing: shapes keyed by integer id, a shape layout and a collection of
 * shape types. Adding and removing shapes go through history items added to the workbook history
 * and executed, and these move shapes in and out of the id dictionary. Range insert and remove
 * notifications pass from the drawing to every shape. Resetting clears the shapes and layout and
 * trims the shape types back to the single comment type created first.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region VmlShapeCollection
	public class VmlShapeCollection : IEnumerable<VmlShape> {
		#region Fields
		/// <summary>
		/// Highest id handed out by an add; starts at -1 so the first shape gets 0. Removals do not
		/// lower it.
		/// </summary>
		int lastIndex;
		readonly Dictionary<int, VmlShape> innerCollection;
		readonly InternalSheetBase sheet;
		#endregion
		public VmlShapeCollection(InternalSheetBase sheet) {
			this.sheet = sheet;
			this.innerCollection = new Dictionary<int, VmlShape>();
			this.lastIndex = -1;
		}
		#region Properties
		public int Count { get { return innerCollection.Count; } }
		/// <summary>
		/// Looks up by id key, not by position; Dictionary throws KeyNotFoundException for a
		/// missing id.
		/// </summary>
		public VmlShape this[int id] { get { return innerCollection[id]; } }
		public Dictionary<int, VmlShape> InnerCollection { get { return innerCollection; } }
		protected internal int LastIndex { get { return lastIndex; } set { lastIndex = value; } }
		#endregion
		/// <summary>
		/// Returns lastIndex as it stands after Execute; RedoCore of the add item is what advances
		/// it to the new shape's id.
		/// </summary>
		public int AddItem(VmlShape item) {
			VmlShapeCollectionAddHistoryItem historyItem = new VmlShapeCollectionAddHistoryItem(this.sheet, this, item);
			this.sheet.Workbook.History.Add(historyItem);
			historyItem.Execute();
			return lastIndex;
		}
		/// <summary>
		/// Bypasses history and resets lastIndex, so the next added shape gets id 0 again.
		/// </summary>
		public void Clear() {
			lastIndex = -1;
			this.innerCollection.Clear();
		}
		/// <summary>
		/// The argument is an id key, not a position.
		/// </summary>
		public void RemomeAt(int index) {
			VmlShapeCollectionRemoveHistoryItem historyItem = new VmlShapeCollectionRemoveHistoryItem(this.sheet, this, index);
			this.sheet.Workbook.History.Add(historyItem);
			historyItem.Execute();
		}
		#region IEnumerable<VmlShape> Members
		/// <summary>
		/// Dictionary enumeration order is not guaranteed to follow id order.
		/// </summary>
		public IEnumerator<VmlShape> GetEnumerator() {
			return this.innerCollection.Values.GetEnumerator();
		}
		#endregion
		#region IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		#endregion
		protected internal void OnRangeInserting(InsertRangeNotificationContext context) {
			foreach (VmlShape shape in this.innerCollection.Values)
				shape.OnRangeInserting(context);
		}
		protected internal void OnRangeRemoving(RemoveRangeNotificationContext context) {
			foreach (VmlShape shape in this.innerCollection.Values)
				shape.OnRangeRemoving(context);
		}
	}
	#endregion
	#region VmlShapeCollectionAdd
	/// <summary>
	/// Undo assumes this add holds the highest id. Example: LastIndex 2, undo removes key 2 and
	/// leaves 1; redo raises it to 2 and adds the same shape back. Undo re-reads the shape so redo
	/// restores the same object.
	/// </summary>
	public class VmlShapeCollectionAddHistoryItem : SpreadsheetHistoryItem {
		readonly VmlShapeCollection collection;
		VmlShape vmlShape;
		public VmlShapeCollectionAddHistoryItem(CYMENEX.Office.IDocumentModelPart documentModelPart, VmlShapeCollection collection, VmlShape vmlShape) : base(documentModelPart) {
			this.collection = collection;
			this.vmlShape = vmlShape;
		}
		protected override void UndoCore() {
			this.vmlShape = collection.InnerCollection[collection.LastIndex];
			this.collection.InnerCollection.Remove(collection.LastIndex);
			collection.LastIndex--;
		}
		protected override void RedoCore() {
			collection.LastIndex++;
			this.collection.InnerCollection.Add(collection.LastIndex, vmlShape);
		}
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(vmlShape);
		}
		/// <summary>
		/// Writes the shape only when undone is true; the remove item does the opposite.
		/// </summary>
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			if (!undone) return;
			writer.WriteObject(vmlShape);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(vmlShape));
		}
	}
	#endregion
	#region VmlShapeCollectionRemove
	/// <summary>
	/// RedoCore captures the shape before removing it so UndoCore can put it back under the same
	/// id; Dictionary.Add throws if that id is in use by then.
	/// </summary>
	public class VmlShapeCollectionRemoveHistoryItem : SpreadsheetHistoryItem {
		readonly VmlShapeCollection collection;
		VmlShape vmlShape;
		readonly int index;
		public VmlShapeCollectionRemoveHistoryItem(CYMENEX.Office.IDocumentModelPart documentModelPart, VmlShapeCollection collection, int index) : base(documentModelPart) {
			this.collection = collection;
			this.index = index;
		}
		protected override void UndoCore() {
			this.collection.InnerCollection.Add(index, vmlShape);
		}
		protected override void RedoCore() {
			this.vmlShape = collection.InnerCollection[index];
			this.collection.InnerCollection.Remove(index);
		}
		public override void Register(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(vmlShape);
		}
		public override void WriteObjects(CYMENEX.Office.History.IHistoryWriter writer, bool undone) {
			if (undone) return;
			writer.WriteObject(vmlShape);
		}
		public override void Write(CYMENEX.Office.History.IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(index);
		}
	}
	#endregion
	#region VmlShapeTypeCollection
	/// <summary>
	/// Item 0 is the comment shape type created in the constructor; DefaultItem and Reset rely on
	/// it staying first.
	/// </summary>
	public class VmlShapeTypeCollection : SimpleCollection<CYMENEX.Office.Drawing.VmlShapeType> {
		public VmlShapeTypeCollection(DocumentModel documentModel) {
			Add(CYMENEX.Office.Drawing.VmlShapeType.CreateCommentShapeType(documentModel));
		}
		public CYMENEX.Office.Drawing.VmlShapeType DefaultItem { get { return this[0]; } }
		/// <summary>
		/// Culture-sensitive, case-sensitive comparison; returns null when no item matches.
		/// </summary>
		public CYMENEX.Office.Drawing.VmlShapeType GetByID(string id) {
			foreach (CYMENEX.Office.Drawing.VmlShapeType item in this)
				if (String.Compare(item.Id, id) == 0) return item;
			return null;
		}
		/// <summary>
		/// Removes position 1 once for each item after the first, leaving only the default type.
		/// Example: 4 items give 3 removals.
		/// </summary>
		public void Reset() {
			int count = this.Count;
			for (int i = 1; i < count; i++) {
				this.RemoveAt(1);
			}
		}
		public bool IsDefault() {
			return this.Count == 1;
		}
	}
	#endregion
	#region VmlDrawing
	public class VmlDrawing : ISupportsResetState {
		readonly InternalSheetBase sheet;
		readonly VmlShapeCollection shapes;
		readonly VmlShapeLayout shapeLayout;
		readonly VmlShapeTypeCollection shapeTypes;
		public VmlDrawing(InternalSheetBase sheet) {
			Guard.ArgumentNotNull(sheet, "sheet");
			this.sheet = sheet;
			this.shapes = new VmlShapeCollection(sheet);
			this.shapeLayout = new VmlShapeLayout();
			this.shapeTypes = new VmlShapeTypeCollection(sheet.Workbook);
		}
		#region Properties
		protected internal InternalSheetBase Sheet { [System.Diagnostics.DebuggerStepThrough] get { return sheet; } }
		public VmlShapeLayout ShapeLayout { get { return shapeLayout; } }
		public VmlShapeTypeCollection ShapeTypes { get { return shapeTypes; } }
		public VmlShapeCollection Shapes { get { return shapes; } }
		#endregion
		protected internal void OnRangeInserting(InsertRangeNotificationContext context) {
			Shapes.OnRangeInserting(context);
		}
		protected internal void OnRangeRemoving(RemoveRangeNotificationContext context) {
			Shapes.OnRangeRemoving(context);
		}
		#region ISupportsResetState Members
		/// <summary>
		/// Counts as default when there are no shapes and only the default shape type; the layout
		/// is not checked.
		/// </summary>
		bool ISupportsResetState.IsDefaultState() {
			return Shapes.Count == 0 && shapeTypes.IsDefault();
		}
		void ISupportsResetState.Reset() {
			shapes.Clear();
			shapeLayout.Reset();
			shapeTypes.Reset();
		}
		#endregion
	}
	#endregion
}
