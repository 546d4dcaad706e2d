/*
 * Undoable dissolving of a group shape into its parent container. RedoCore records the group's
 * index and z-order, removes the group, appends its children to the container in z-order and
 * empties the group. UndoCore moves those children back into the group and reinserts the group at
 * the recorded index and z-order. After execution, each freed child gets a z-order counted up from
 * the group's, a copy of the group's fill where it used the group fill, and the group's rotation
 * and flips folded into its own transform.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class UngroupShapesHistoryItem : SpreadsheetHistoryItem {
		readonly GroupShape groupShape;
		int groupShapeIndex;
		int groupShapeZOrder;
		public UngroupShapesHistoryItem(Worksheet worksheet, GroupShape groupShape)
			: base(worksheet) {
			this.groupShape = groupShape;
		}
		/// <summary>
		/// Holds the freed children in z-order; it is null before the first redo and again after an
		/// undo.
		/// </summary>
		public IDrawingObject[] UngroupedObjects { get; private set; }
		protected override void ExecuteCore() {
			base.ExecuteCore();
			ApplyGroupProperties();
		}
		protected override void UndoCore() {
			IDrawingObjectsContainer container = groupShape.DrawingObject.ParentContainer;
			foreach (IDrawingObject drawingObject in UngroupedObjects) {
				container.DrawingObjects.Remove(drawingObject);
				groupShape.DrawingObjects.Add(drawingObject);
				groupShape.ApplyToDrawingObject(drawingObject.DrawingObject);
			}
			container.DrawingObjects.Insert(groupShapeIndex, groupShape, groupShapeZOrder);
			UngroupedObjects = null;
		}
		protected override void RedoCore() {
			UngroupedObjects = new IDrawingObject[groupShape.DrawingObjects.Count];
			// Saved before removal, since afterwards the group no longer has a place in the
			// container.
			groupShapeIndex = groupShape.IndexInCollection;
			groupShapeZOrder = groupShape.ZOrder;
			IDrawingObjectsContainer container = groupShape.DrawingObject.ParentContainer;
			container.DrawingObjects.Remove(groupShape);
			int index = 0;
			foreach (IDrawingObject drawingObject in groupShape.DrawingObjectsByZOrderCollections) {
				int addedDrawingIndex = container.DrawingObjects.Add(drawingObject);
				UngroupedObjects[index] = container.DrawingObjects[addedDrawingIndex];
				groupShape.Container.ApplyToDrawingObject(container.DrawingObjects[addedDrawingIndex].DrawingObject);
				index++;
			}
			groupShape.DrawingObjects.Clear();
		}
		void ApplyGroupProperties() {
			// Nothing is adjusted when RedoCore has not filled UngroupedObjects.
			if (UngroupedObjects == null)
				return;
			for (int index = 0; index < UngroupedObjects.Length; index++) {
				IDrawingObject ungroupedObject = UngroupedObjects[index];
				// Children take consecutive z-orders starting at the group's. For example, a group
				// at 4 with three children gives them 4, 5 and 6.
				ungroupedObject.ZOrder = groupShapeZOrder + index;
				ApplyGroupFill(ungroupedObject);
				ApplyTransform(ungroupedObject);
			}
		}
		void ApplyTransform(IDrawingObject drawingObject) {
			Transform2D transform = drawingObject.DrawingObject.Transform2D;
			Transform2D groupTransform2D = groupShape.GroupShapeProperties.Transform2D;
			int rotation = transform.Rotation;
			bool flipH = transform.FlipH;
			bool flipV = transform.FlipV;
			// When exactly one mirror axis is set on the group, the child's rotation is subtracted
			// from the group's; otherwise the two are added.
			if (groupTransform2D.FlipH ^ groupTransform2D.FlipV)
				rotation = groupTransform2D.Rotation - rotation;
			else
				rotation = groupTransform2D.Rotation + rotation;
			// Wraps the result into the range 0 to 21599999. Example: 21000000 plus 1200000 gives
			// 22200000, which wraps to 600000. A mirrored group at 1000000 with a child at 3000000
			// gives -2000000, which is lifted to 19600000.
			rotation = rotation % 21600000;
			if (rotation < 0)
				rotation = rotation + 21600000;
			flipH = flipH ^ groupTransform2D.FlipH;
			flipV = flipV ^ groupTransform2D.FlipV;
			transform.Rotation = rotation;
			transform.FlipH = flipH;
			transform.FlipV = flipV;
		}
		void ApplyGroupFill(IDrawingObject drawingObject) {
			IDrawingFill fill = groupShape.GroupShapeProperties.Fill;
			ShapePropertiesBase shapeProperties = null;
			if (drawingObject.DrawingType == DrawingObjectType.Shape)
				shapeProperties = (drawingObject as ModelShape).ShapeProperties;
			else if (drawingObject.DrawingType == DrawingObjectType.GroupShape)
				shapeProperties = (drawingObject as GroupShape).GroupShapeProperties;
			// Only shapes and group shapes whose fill type is Group receive a copy of the group's
			// fill, cloned into the document model; any other drawing is left as it is.
			if (shapeProperties == null || shapeProperties.Fill.FillType != DrawingFillType.Group)
				return;
			shapeProperties.Fill = fill.CloneTo(DocumentModel);
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(groupShape);
			if (UngroupedObjects != null) {
				foreach (IDrawingObject drawingObject in UngroupedObjects)
					writer.RegisterObject(drawingObject);
			}
		}
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			if (!undone)
				writer.WriteObject(groupShape);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(groupShape));
			writer.Write(groupShapeIndex);
			writer.Write(groupShapeZOrder);
			// A presence flag comes before the count and object ids so that a null list can be
			// written and read back.
			writer.Write(UngroupedObjects != null);
			if (UngroupedObjects != null) {
				writer.Write(UngroupedObjects.Length);
				foreach (IDrawingObject drawingObject in UngroupedObjects)
					writer.Write(writer.GetObjectId(drawingObject));
			}
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			groupShapeIndex = reader.ReadInt32();
			groupShapeZOrder = reader.ReadInt32();
			bool hasUngroupedObjects = reader.ReadBoolean();
			if (hasUngroupedObjects) {
				int count = reader.ReadInt32();
				UngroupedObjects = new IDrawingObject[count];
				for (int index = 0; index < count; index++)
					UngroupedObjects[index] = reader.GetObject(reader.ReadInt32()) as IDrawingObject;
			}
		}
	}
}
