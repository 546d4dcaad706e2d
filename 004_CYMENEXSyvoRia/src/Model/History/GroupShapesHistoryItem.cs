/*
 * Undoable grouping of several worksheet drawing objects into a new group shape. CreateGroupShape
 * must be called first: it measures the selected objects, saves their z-orders and builds the
 * group. RedoCore then fills the group by moving those objects out of the worksheet into it.
 * UndoCore takes the group out of its container and puts each child back at its saved index and
 * z-order.
 */
using System;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;

namespace CYMENEX.SyvoRia.Model.History {
	public class GroupShapesHistoryItem : SpreadsheetHistoryItem {
		GroupShape groupShape;
		readonly int[] drawingObjectsIndexes;
		int[] zOrders;
		int groupZOrder;
		public GroupShapesHistoryItem(Worksheet worksheet, int[] drawingObjectsIndexes)
			: base(worksheet) {
			this.drawingObjectsIndexes = drawingObjectsIndexes;
		}
		public GroupShape CreateGroupShape() {
			groupZOrder = 0;
			// The bounds start inverted so the first object sets them, and the group ends up
			// covering the union of all boxes. Example: boxes (10,20,30x40) and (50,5,10x10) give
			// minX 10, minY 5, maxX 60 and maxY 60, so the group sits at (10,5) with size 50x55.
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			zOrders = new int[drawingObjectsIndexes.Length];
			for (int i = 0; i < drawingObjectsIndexes.Length; i++) {
				IDrawingObject drawingObject = Worksheet.DrawingObjects[drawingObjectsIndexes[i]];
				RectangleF drawingBounds = GetDrawingBounds(drawingObject);
				minX = Math.Min(minX, drawingBounds.Left);
				minY = Math.Min(minY, drawingBounds.Top);
				maxX = Math.Max(maxX, drawingBounds.Right);
				maxY = Math.Max(maxY, drawingBounds.Bottom);
				zOrders[i] = drawingObject.ZOrder;
				// The group takes the highest child z-order, floored at 0 by the starting value.
				groupZOrder = Math.Max(groupZOrder, zOrders[i]);
			}
			float x = minX;
			float y = minY;
			float width = maxX - minX;
			float height = maxY - minY;
			groupShape = new GroupShape(Worksheet);
			AnchorData anchorData = groupShape.DrawingObject.GetAnchorData();
			anchorData.SetCoordinateXCore(x);
			anchorData.SetCoordinateYCore(y);
			anchorData.SetIndependentWidthCore(width);
			anchorData.SetIndependentHeightCore(height);
			int maxId = Worksheet.DrawingObjects.GetMaxDrawingId();
			groupShape.DrawingObject.Properties.Id = maxId + 1;
			groupShape.DrawingObject.Properties.Name = string.Format("{0} {1}", "Group", maxId);
			// The offset and extent of the child space are set to the group's own position and
			// size computed above.
			Transform2D transform2D = groupShape.GroupShapeProperties.ChildTransform2D;
			transform2D.SetOffsetXCore(x);
			transform2D.SetOffsetYCore(y);
			transform2D.SetCxCore(width);
			transform2D.SetCyCore(height);
			return groupShape;
		}
		protected override void UndoCore() {
			IDrawingObjectsContainer container = groupShape.DrawingObject.ParentContainer;
			container.DrawingObjects.Remove(groupShape);
			// Children sit in the group in the same order as drawingObjectsIndexes, so child i
			// goes back to index i of that array; inserting in ascending order restores each
			// original position.
			for (int drawingIndex = 0; drawingIndex < groupShape.DrawingObjects.Count; drawingIndex++) {
				IDrawingObject drawing = groupShape.DrawingObjects[drawingIndex];
				container.DrawingObjects.Insert(drawingObjectsIndexes[drawingIndex], drawing, zOrders[drawingIndex]);
				groupShape.Container.ApplyToDrawingObject(drawing.DrawingObject);
			}
			groupShape.DrawingObjects.Clear();
		}
		protected override void RedoCore() {
			int removedObjectsCount = 0;
			foreach (int index in drawingObjectsIndexes) {
				// Each removal shifts later objects down one place, so the index is reduced by the
				// number already removed. This lands on the intended objects only if the indexes
				// are ascending. Example: indexes 2, 5 and 7 are removed at 2, 4 and 5.
				int correctedIndex = index - removedObjectsCount++;
				IDrawingObject drawingObject = Worksheet.DrawingObjects[correctedIndex];
				Worksheet.DrawingObjects.RemoveAt(correctedIndex);
				groupShape.DrawingObjects.Add(drawingObject);
				groupShape.ApplyToDrawingObject(drawingObject.DrawingObject);
			}
			Worksheet.DrawingObjects.Add(groupShape);
			Worksheet.DrawingObjectsByZOrderCollections.SetZOrder(groupShape, groupZOrder);
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(groupShape);
		}
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			if (undone)
				writer.WriteObject(groupShape);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(drawingObjectsIndexes);
			writer.Write(zOrders);
			writer.Write(writer.GetObjectId(groupShape));
			writer.Write(groupZOrder);
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			zOrders = reader.ReadIntArray();
			groupShape = reader.GetObject(reader.ReadInt32()) as GroupShape;
			groupZOrder = reader.ReadInt32();
		}
		RectangleF GetDrawingBounds(IDrawingObject drawingObject) {
			RectangleF bounds = new RectangleF(drawingObject.CoordinateX, drawingObject.CoordinateY, drawingObject.Width, drawingObject.Height);
			// For rotations where NeedToSwap holds, width and height are exchanged before the box
			// joins the union.
			if (AnchorData.NeedToSwap(drawingObject.GetRotationAngleInDegrees()))
				bounds = RectangleUtils.SwapWidthAndHeight(bounds);
			return bounds;
		}
	}
}
