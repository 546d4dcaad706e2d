/*
 * Base for group drawing objects. It owns non-visual properties, non-visual group properties and
 * group shape properties, and the group shape properties' Transform2D serves as the group's
 * transform. Children sit in a child coordinate space described by ChildTransform2D. The Get and
 * Calculate methods map a child's offset and size into group space, scaling by group size divided
 * by child extent. Changes to group shape properties become drawing object changes. Items go in
 * and out through the abstract Core methods, and Ungroup removes all children with their offsets
 * and sizes scaled.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region ModelGroupBase
	public abstract class ModelGroupBase : ContainerDrawingObject {
		readonly NonVisualDrawingObjectProperties nonVisualDrawingProperties;
		readonly NonVisualGroupDrawingShapeProperties nonVisualGroupShapeProperties;
		readonly Office.Drawing.GroupShapeProperties groupShapeProperties;
		protected ModelGroupBase(PieceTable pieceTable) : base (pieceTable) {
			this.nonVisualDrawingProperties = new NonVisualDrawingObjectProperties(PieceTable);
			this.nonVisualGroupShapeProperties = new NonVisualGroupDrawingShapeProperties(PieceTable);
			this.groupShapeProperties = new Office.Drawing.GroupShapeProperties(PieceTable.DocumentModel);
			// Without this subscription, edits to the group shape properties would not reach
			// OnPropertyChanged.
			this.groupShapeProperties.PropertyChanged += OnGroupShapePropertiesChanged;
		}
		protected internal override Office.Drawing.Transform2D Transform2D { get { return GroupShapeProperties.Transform2D; } }
		/// <summary>
		/// Recomputed on each read from the current Size, so it follows resizes of the group.
		/// </summary>
		internal float ChildScaleX { get { return CalculateChildScaleX(Size.Width); } }
		internal float ChildScaleY { get { return CalculateChildScaleY(Size.Height); } }
		public override NonVisualDrawingObjectProperties NonVisualDrawingProperties { get { return nonVisualDrawingProperties; } }
		public NonVisualGroupDrawingShapeProperties NonVisualGroupShapeProperties { get { return nonVisualGroupShapeProperties; } }
		public Office.Drawing.GroupShapeProperties GroupShapeProperties { get { return groupShapeProperties; } } 
		public override bool HasEffects { get { return false; } }
		public override Office.Drawing.ICommonDrawingLocks Locks { get { return NonVisualGroupShapeProperties.Locks; } }
		#region Scale
		protected internal float CalculateChildScaleX(float width) {
			// Example: a width of 200 with a Cx of 100 gives 2. A Cx of 0 gives infinity, and 0
			// over 0 gives NaN; both are replaced by 1 so coordinates pass through unscaled.
			float scale = width / GroupShapeProperties.ChildTransform2D.Cx;
			if (float.IsNaN(scale) || float.IsInfinity(scale))
				scale = 1;
			return scale;
		}
		protected internal float CalculateChildScaleY(float height) {
			float scale = height / GroupShapeProperties.ChildTransform2D.Cy;
			if (float.IsNaN(scale) || float.IsInfinity(scale))
				scale = 1;
			return scale;
		}
		#endregion
		public override IDrawingObject Clone(DocumentModelCopyManager copyManager) {
			ModelGroupBase result = CreateInstance(copyManager.TargetPieceTable);
			// Copies all three property sets and adds a clone of each child, made with the same
			// copy manager so nested groups are cloned recursively.
			result.DoSilentChanges(delegate() {
				result.NonVisualDrawingProperties.CopyFrom(NonVisualDrawingProperties);
				result.NonVisualGroupShapeProperties.CopyFrom(NonVisualGroupShapeProperties);
				result.GroupShapeProperties.CopyFrom(GroupShapeProperties);
				foreach (IDrawingObject item in Items) {
					result.AddItem(item.Clone(copyManager));
				}
			});
			// ShapeId is copied only when the copy manager asks for it.
			if (copyManager.ShouldCopyShapeId)
				result.ShapeId = ShapeId;
		    return result;
		}
		void OnGroupShapePropertiesChanged(object sender, Office.OfficePropertyChangedEventArgs e) {
			DrawingObjectChangeType changeType = CalculateGroupShapePropertyChangeType(sender, e.PropertyKey);
			OnPropertyChanged(changeType, e);
		}
		DrawingObjectChangeType CalculateGroupShapePropertyChangeType(object sender, Office.PropertyKey propertyKey) {
			// Senders are compared by reference. The group shape properties use the shape
			// calculator, both transforms use the transform calculator, and any other sender gives
			// None.
			if (sender == GroupShapeProperties)
				return ShapePropertyChangeTypeCalculator.Calculate(propertyKey);
			else if (sender == GroupShapeProperties.ChildTransform2D)
				return Transform2DPropertyChangeTypeCalculator.Calculate(propertyKey);
			else if (sender == GroupShapeProperties.Transform2D)
				return Transform2DPropertyChangeTypeCalculator.Calculate(propertyKey);
			else
				return DrawingObjectChangeType.None;
		}
		public void AddItems(IEnumerable<IDrawingObject> items) {
			Guard.ArgumentNotNull(items, "items");
			// All items are added inside one DoTransactedChanges call, each going through
			// AddItemImpl and its checks.
			DoTransactedChanges(delegate() {
				foreach (IDrawingObject item in items) {
					AddItemImpl(item);
				}
			});
		}
		protected override void AddItemImpl(IDrawingObject item) {
			Guard.ArgumentNotNull(item, "item");
			// Canvas and LockedCanvas types are refused as group children; every other type passes
			// this check.
			Guard.ArgumentMatch(item, "item", v => IsValidDrawingObject(v.Type));
			AddItemCore(item);
			item.Container = this;
		}
		protected override bool RemoveItemImpl(IDrawingObject drawingObject) {
			Guard.ArgumentNotNull(drawingObject, "drawingObject");
			// Container is cleared before RemoveItemCore runs, even when the item turns out not to
			// be in the group.
			drawingObject.Container = null;
			return RemoveItemCore(drawingObject);
		}
		protected abstract void AddItemCore(IDrawingObject item);
		protected abstract bool RemoveItemCore(IDrawingObject drawingObject);
		bool IsValidDrawingObject(DrawingObjectType type) {
			return type != DrawingObjectType.Canvas && type != DrawingObjectType.LockedCanvas;
		}
		#region GetChildX
		public float GetChildX(ModelShapeBase drawingObject) {
			// Example: a child OffsetX of 150, a child-space OffsetX of 100 and a ChildScaleX of 2
			// give 100.
			return (drawingObject.ShapeProperties.Transform2D.OffsetX - GroupShapeProperties.ChildTransform2D.OffsetX) * ChildScaleX;
		}
		#endregion
		#region GetChildY
		public float GetChildY(ModelShapeBase drawingObject) {
			return (drawingObject.ShapeProperties.Transform2D.OffsetY - GroupShapeProperties.ChildTransform2D.OffsetY) * ChildScaleY;
		}
		#endregion
		public float CalculateChildX(ModelShapeBase drawingObject, float width) {
			// Same as GetChildX, but scaled for the given width instead of the current Size.Width.
			return (drawingObject.ShapeProperties.Transform2D.OffsetX - GroupShapeProperties.ChildTransform2D.OffsetX) * CalculateChildScaleX(width);
		}
		public float CalculateChildY(ModelShapeBase drawingObject, float height) {
			return (drawingObject.ShapeProperties.Transform2D.OffsetY - GroupShapeProperties.ChildTransform2D.OffsetY) * CalculateChildScaleY(height);
		}
		public float CalculateChildWidth(ModelShapeBase drawingObject, float width) {
			// Example: a child Cx of 50 with a scale of 2 gives 100.
			return drawingObject.ShapeProperties.Transform2D.Cx * CalculateChildScaleX(width);
		}
		public float CalculateChildHeight(ModelShapeBase drawingObject, float height) {
			return drawingObject.ShapeProperties.Transform2D.Cy * CalculateChildScaleY(height);
		}
		public override void OnChildChanged(DrawingObjectChangeType changeType) {
			base.OnChildChanged(changeType);
			// Runs after the base handling, so every child change also resets the group's cached
			// image.
			ResetCachedImage();
		}
		protected override IDrawingObjectImageCache CreateImageCache() {
			return new GroupShapeCachedImageHelper (this);
		}
		protected abstract ModelGroupBase CreateInstance(PieceTable pieceTable);
		internal IEnumerable<IDrawingObject> Ungroup() {
			IDrawingObject[] drawingObjects = null;
			DoTransactedChanges(delegate() {
				// Copied to an array before removal, because removing from Items while enumerating
				// it would modify the collection being enumerated.
				drawingObjects = Items.ToArray();
				for (int i = 0; i < drawingObjects.Length; i++) { 
					IDrawingObject drawingObject = drawingObjects[i];
					// Calls RemoveItemCore directly, so unlike RemoveItemImpl, the child's
					// Container is left as it is.
					RemoveItemCore(drawingObject);
					PointF offset = drawingObject.Offset;
					// Example: an offset of (10, 20) with scales of 2 and 0.5 becomes (20, 10),
					// and the size is scaled the same way.
					offset.X *= ChildScaleX;
					offset.Y *= ChildScaleY;
					drawingObject.Offset = offset;
					SizeF size = drawingObject.Size; 
					size.Width *= ChildScaleX;
					size.Height *= ChildScaleY;
					drawingObject.Size = size;
				}
			});
			return drawingObjects;
		}
	}
	#endregion
}
