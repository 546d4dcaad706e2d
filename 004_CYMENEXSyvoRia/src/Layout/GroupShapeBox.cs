/*
 * Builds and caches layout boxes for the drawings inside a group shape, using the hit-test
 * processor to find and measure them. The processor works with the current offset removed:
 * GetInnerDrawingIndex subtracts that offset from the incoming point, and CreateHitTestProcessor
 * subtracts it from the bounds. Cached inner boxes are keyed by index inside the group and are
 * never returned directly. Each request gets the cached box shifted by this box's current offset.
 * Without a group hit-test processor, lookups yield InvalidIndex or null and the selection margin
 * is not applied.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Drawing;

namespace CYMENEX.SyvoRia.Layout {
	public class GroupShapeBox : ShapeBoxBase {
		/// <summary>
		/// Converted to layout units and added on every side of the selection bounds.
		/// </summary>
		internal const int SelectionMarginInPixels = 8;
		public const int InvalidIndex = -1;
		 /// <summary>
		 /// Stays null until the first inner box is requested, which lets Dispose and CreateShifted
		 /// skip their work when nothing was cached.
		 /// </summary>
		 Dictionary<int, DrawingBox> innerDrawingBoxes;
		public GroupShapeBox(GroupShape groupShape, Rectangle bounds, Rectangle clipBounds, DXMatrix backwardTransformMatrix)
			: base(groupShape, bounds, clipBounds, backwardTransformMatrix) {
		}
		public GroupShapeBox(GroupShape groupShape, Rectangle bounds, int drawingIndex, DXMatrix backwardTransformMatrix)
			: base(groupShape, bounds, drawingIndex, backwardTransformMatrix) { }
		public GroupShape GroupShape { get { return Drawing as GroupShape; } }
		Dictionary<int, DrawingBox> InnerDrawingBoxes {
			get {
				if (innerDrawingBoxes == null)
					innerDrawingBoxes = new Dictionary<int, DrawingBox>();
				return innerDrawingBoxes;
			}
		}
		/// <summary>
		/// Reads the field rather than the property, so checking does not create the dictionary.
		/// </summary>
		bool HasInnerDrawingBoxes {
			get { return innerDrawingBoxes != null; }
		}
		/// <summary>
		/// Null when the holder's processor is not the group kind, and each caller treats that as
		/// "no inner drawings".
		/// </summary>
		IGroupShapeHitTestProcessor GetGroupShapeHitTestProcessor() {
			return this.HitTestProcessorHolder.HitTestProcessor as IGroupShapeHitTestProcessor;
		}
		/// <summary>
		/// With a current offset of (100, 50), the point (130, 70) is passed to the processor as
		/// (30, 20).
		/// </summary>
		public int GetInnerDrawingIndex(Point logicalPoint) {
			int result = InvalidIndex;
			IGroupShapeHitTestProcessor service = GetGroupShapeHitTestProcessor();
			if (service != null) {
				Point modelPoint = logicalPoint;
				modelPoint.Offset(-this.CurrentOffsetX, -this.CurrentOffsetY);
				result = service.GetInnerDrawingIndex(modelPoint);
			}
			return result;
		}
		/// <summary>
		/// On a cache miss, the bounds come from the processor and the model object from the
		/// group's inner objects at the same index. A null factory result is not cached, so the
		/// next call tries again. With no processor, the variable keeps the null set by TryGetValue
		/// and the method returns null.
		/// </summary>
		public DrawingBox GetInnerDrawingBox(int index) {
			DrawingBox drawingBox;
			if (!InnerDrawingBoxes.TryGetValue(index, out drawingBox)) {
				IGroupShapeHitTestProcessor service = GetGroupShapeHitTestProcessor();
				if (service != null) {
					RectangleF drawingBounds = service.GetInnerDrawingBounds(index);
					IDrawingObject modelObject = GroupShape.GetInnerObjects()[index];
					drawingBox = (new DrawingBoxFactory()).Create(modelObject, drawingBounds, index);
					if (drawingBox != null)
						InnerDrawingBoxes.Add(index, drawingBox);
				}
			}
			return drawingBox != null ? drawingBox.CreateShifted(this.CurrentOffsetX, this.CurrentOffsetY) : null;
		}
		public override void Visit(IDrawingBoxVisitor visitor) {
			visitor.Visit(this);
		}
		/// <summary>
		/// If 8 px converted to 20 layout units, bounds 100 units wide would become 140.
		/// </summary>
		protected internal override Rectangle GetSelectionBounds() {
			Rectangle baseResult = base.GetSelectionBounds();
			IGroupShapeHitTestProcessor service = GetGroupShapeHitTestProcessor();
			if (service != null) {
				int marginValue = GroupShape.DocumentModel.LayoutUnitConverter.PixelsToLayoutUnits(SelectionMarginInPixels);
				baseResult.Inflate(marginValue, marginValue);
			}
			return baseResult;
		}
		/// <summary>
		/// Removing the offset puts these bounds in the same coordinates as the points that
		/// GetInnerDrawingIndex sends to the processor.
		/// </summary>
		protected internal override IShapeHitTestProcessor CreateHitTestProcessor(IShapeHitTestService service) {
			Rectangle bounds = this.Bounds;
			bounds.Offset(-this.CurrentOffsetX, -this.CurrentOffsetY);
			return service.CreateHitTestProcessor(this.GroupShape, bounds);
		}
		public override void Dispose() {
			base.Dispose();
			// Inner boxes are disposed only if the cache was ever created.
			if (HasInnerDrawingBoxes) {
				foreach (DrawingBox drawingBox in InnerDrawingBoxes.Values)
					drawingBox.Dispose();
			}
		}
		/// <summary>
		/// Every cached inner box is copied unshifted into the new box's own cache and the old shape
		/// boxes are disposed, so only one generation is kept.
		/// </summary>
		internal override DrawingBox CreateShifted(int offsetX, int offsetY) {
			GroupShapeBox shiftedGroupShapeBox = base.CreateShifted(offsetX, offsetY) as GroupShapeBox;
			if (HasInnerDrawingBoxes) {
				Dictionary<int, DrawingBox> oldDictionary = innerDrawingBoxes;
				// The old box starts over with an empty cache, so later requests to it rebuild
				// their entries.
				innerDrawingBoxes = new Dictionary<int, DrawingBox>();
				shiftedGroupShapeBox.innerDrawingBoxes = new Dictionary<int, DrawingBox>();
				foreach (KeyValuePair<int, DrawingBox> item in oldDictionary)
					shiftedGroupShapeBox.innerDrawingBoxes.Add(item.Key, item.Value.CreateShifted(0, 0));
				foreach (DrawingBox drawingBox in oldDictionary.Values) {
					// Only entries that are shape boxes are disposed; other drawing boxes are only
					// dropped along with the old dictionary.
					ShapeBoxBase boxBase = drawingBox as ShapeBoxBase;
					if (boxBase == null)
						continue;
					boxBase.Dispose();
				}
			}
			return shiftedGroupShapeBox;
		}
	}
}
