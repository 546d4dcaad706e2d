/*
 * Exposes a model group, or a locked canvas, as an API shape whose children live in their own
 * coordinate space, described by the group's child transform. Child offset and size are kept in
 * model units and converted to and from API units through the document on every read and write.
 * When a child changes, the group measures the union of its children's bounds and stores it as the
 * child extent. It then resizes itself by the child scale and notifies its base. Setting a fill
 * also refreshes the group fill of every nested drawing object.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model;
using System;
using System.Drawing;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeDrawingGroup
	internal class NativeDrawingGroup : NativeDrawingObject {
		internal NativeDrawingGroup(NativeSubDocument subDocument, ModelGroupBase modelGroup, NativeShape owner)
			: base(subDocument, modelGroup, owner) {
			ModelGroup = modelGroup;
			InnerGroupItems = new NativeGroupShapeCollection(this);
		}
		#region Properties

		internal ModelGroupBase ModelGroup { get; }

		NativeGroupShapeCollection InnerGroupItems { get; }

		public override ShapeType Type { get { return ShapeType.Group; } }
		public override GroupShapeCollection GroupItems { get { return InnerGroupItems; } }

		/// <summary>
		/// Read from the model on each access, so the setters below write straight into the model
		/// transform.
		/// </summary>
		Transform2D ChildTransform { get { return ModelGroup.GroupShapeProperties.ChildTransform2D; } }

		internal SizeF ChildrenSize { get { return GetChildrenSize(); } set { SetChildrenSize(value); } }
		internal PointF ChildrenOffset { get { return GetChildrentOffset(); } set { SetChildrenOffset(value); } }

		/// <summary>
		/// Scale between the group's own size and its child extent, computed by the model from the
		/// current Size converted to model units.
		/// </summary>
		internal float ChildScaleX { get { return ModelGroup.CalculateChildScaleX(Document.UnitsToModelUnitsF(Size.Width)); } }
		internal float ChildScaleY { get { return ModelGroup.CalculateChildScaleY(Document.UnitsToModelUnitsF(Size.Height)); } }
		#endregion

		/// <summary>
		/// A group's original size is its child extent rather than a stored or default size.
		/// </summary>
		public override SizeF OriginalSize { get { return ChildrenSize; } }
		/// <summary>
		/// Groups have no line of their own, so no line wrapper is created.
		/// </summary>
		protected override NativeShapeLine CreateLine() {
			return null;
		}

		protected internal override float GetScaleX(SizeF size) {
			return ModelGroup.CalculateChildScaleX(Document.UnitsToModelUnitsF(size.Width));
		}
		/// <summary>
		/// Changes only the width, measured against the child extent. Example: a child width of 400
		/// and a value of 1.5 give a width of 600, with the height unchanged.
		/// </summary>
		protected internal override SizeF SetScaleX(SizeF size, float value) {
			return new SizeF(ChildrenSize.Width * value, size.Height);
		}
		protected internal override float GetScaleY(SizeF size) {
			return ModelGroup.CalculateChildScaleY(Document.UnitsToModelUnitsF(size.Height));
		}
		protected internal override SizeF SetScaleY(SizeF size, float value) {
			return new SizeF(size.Width, ChildrenSize.Height * value);
		}
		void SetChildrenOffset(PointF value) {
			ChildTransform.OffsetX = Document.UnitsToModelUnitsF(value.X);
			ChildTransform.OffsetY = Document.UnitsToModelUnitsF(value.Y);
		}
		PointF GetChildrentOffset() {
			float x = Document.ModelUnitsToUnitsF(ChildTransform.OffsetX);
			float y = Document.ModelUnitsToUnitsF(ChildTransform.OffsetY);
			return new PointF(x, y);
		}

		void SetChildrenSize(SizeF value) {
			ChildTransform.Cx = Document.UnitsToModelUnitsF(value.Width);
			ChildTransform.Cy = Document.UnitsToModelUnitsF(value.Height);
		}

		SizeF GetChildrenSize() {
			float x = Document.ModelUnitsToUnitsF(ChildTransform.Cx);
			float y = Document.ModelUnitsToUnitsF(ChildTransform.Cy);
			return new SizeF(x, y);
		}
		protected override int GetRotationAngle() {
			return ModelGroup.GroupShapeProperties.Transform2D.Rotation;
		}
		protected override void SetRotationAngle(int value) {
			ModelGroup.GroupShapeProperties.Transform2D.Rotation = value;
		}
		protected override bool CanRotate() {
			return !ModelGroup.NonVisualGroupShapeProperties.Locks.NoRotate;
		}
		protected internal override Outline GetOutline() {
			return GetValue((o) => o.GetOutline());
		}
		protected internal override IDrawingFill GetFill() {
			return ModelGroup.GroupShapeProperties.Fill;
		}
		protected internal override void SetFill(IDrawingFill fill) {
			ModelGroup.GroupShapeProperties.Fill = fill;
			// Runs after the model fill is stored so the nested fill wrappers see the new group
			// fill.
			foreach (NativeDrawingObject obj in NestedDrawingObjectWalker.Walk(this))
				obj.NativeShapeFill.SetGroupFill();
		}
		protected internal override ShapeStyle GetStyle() {
			return null;
		}
		protected internal override void OnChildChanged(NativeDrawingObject child) {
			RecalcGroupSize();
			// The group passes itself rather than the child, so the change is reported upward as a
			// change of this group.
			base.OnChildChanged(this);
		}
		void RecalcGroupSize() {
			RectangleF bounds = CalculateGroupBounds();
			SizeF size = bounds.Size;
			// Adding the union's origin measures the extent from the child-space origin to the far
			// corner. Example: children at (100,50) sized 200x100 and at (400,300) sized 100x100
			// union to X100 Y50 W400 H350, which gives 500x400.
			size.Width += bounds.X;
			size.Height += bounds.Y;
			// The scales are taken before ChildrenSize is overwritten. With a scale of 0.5, the
			// 500x400 extent above becomes a 250x200 group size.
			float scaleX = ChildScaleX;
			float scaleY = ChildScaleY;
			ChildrenSize = size;
			size.Width *= scaleX;
			size.Height *= scaleY;
			SetSizeFitToParent(size);
		}
		RectangleF CalculateGroupBounds() {
			// Seeding with the first child keeps the default empty rectangle at (0,0) out of the
			// union. A group with no children yields an empty rectangle and so a zero child
			// extent.
			RectangleF totalBounds = new RectangleF();
			bool hasBounds = false;
			// The loop casts each item to NativeDrawingObject, so an item of any other NestedShape
			// type throws InvalidCastException.
			foreach (NativeDrawingObject child in (System.Collections.Generic.IEnumerable<NestedShape>)InnerGroupItems) {
				RectangleF childBounds = new RectangleF(child.ActualOffset, child.ActualSize);
				if (!hasBounds) { totalBounds = childBounds; hasBounds = true; }
				else totalBounds = RectangleF.Union(totalBounds, childBounds);
			}
			return totalBounds;
		}
	}
	#endregion
}
